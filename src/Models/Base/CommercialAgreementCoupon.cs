/*
 * Describes one coupon of a commercial agreement: name, detail, terms, limitations, an optional
 * discount percentage, an image URL and contacts. DRAROLIX_CommercialAgreement_Id and the
 * CommercialAgreement property both point to the owning agreement, which lists its coupons in
 * turn.
 */
namespace drarolix.Models.Base
{
    public class CommercialAgreementCoupon
    {
        public int DRAROLIX_CommercialAgreementCoupon_Id { get; set; }
        public int DRAROLIX_CommercialAgreement_Id { get; set; }
        public string CommercialAgreementCoupon_Name { get; set; }
        public string CommercialAgreementCoupon_Detail { get; set; }
        public string CommercialAgreementCoupon_TemsAndConditions { get; set; }
        public string CommercialAgreementCoupon_Limitations { get; set; }
        /// <summary>
        /// Nullable, so a coupon can have no discount; IsVisibleDiscountPercentage is set
        /// separately and is never derived from this value.
        /// </summary>
        public decimal? CommercialAgreementCoupon_DiscountPercentage { get; set; }
        public bool IsVisibleDiscountPercentage { get; set; }
        public string CouponImageUrl { get; set; }
        public string Whatsapp { get; set; }
        public string Email { get; set; }
        public string Phone { get; set; }
        public CommercialAgreement CommercialAgreement { get; set; }
    }
}
