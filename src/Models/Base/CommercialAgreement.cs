/*
 * Holds a commercial agreement's name, WhatsApp, phone and email contacts, an image URL and its
 * coupons. Each CommercialAgreementCoupon refers back to its agreement, so the two types reference
 * each other.
 */
using System.Collections.Generic;

namespace drarolix.Models.Base
{
    public class CommercialAgreement
    {
        public int DRAROLIX_CommercialAgreement_Id { get; set; }
        public string CommercialAgreement_Name { get; set; }
        public string CommercialAgreement_WhatsAppNumber { get; set; }
        public string CommercialAgreement_ContactPhoneNumber { get; set; }
        public string CommercialAgreement_Email { get; set; }
        public string AgreementImageUrl { get; set; }
        public List<CommercialAgreementCoupon> Coupons { get; set; }
    }
}
