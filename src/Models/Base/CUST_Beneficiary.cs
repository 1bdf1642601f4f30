/*
 * Holds one beneficiary record of a customer: the person's identity and contact data, a percentage
 * share, an active flag, an authorization document as raw bytes, administrator details, and audit
 * fields. The ids are nullable ints, so each can be left unset. CustomerBeneficiaryAppRequest
 * sends this record as its Data.
 */
using System;

namespace drarolix.Models.Base
{
    public class CUST_Beneficiary
    {
        public int? CUST_Beneficiary_Id { get; set; }
        public int? CUST_Customer_Id { get; set; }
        public int? CUST_BeneficiaryType_Id { get; set; }
        public int? Beneficiary_Relationship { get; set; }
        public string Person_FullName { get; set; }
        public string Person_IdNumber { get; set; }
        public string Person_Address { get; set; }
        public string Person_PhoneNumber { get; set; }
        /// <summary>
        /// Stored as a float, unlike the decimal amounts used elsewhere in these models.
        /// </summary>
        public float Beneficiary_Percentaje { get; set; }
        public string Beneficiary_Detail { get; set; }
        /// <summary>
        /// An int rather than a bool, so any integer code can be stored here.
        /// </summary>
        public int Beneficiary_Active { get; set; }
        public byte[] Beneficiary_AuthorizationDocument { get; set; }
        public string Beneficiary_AdministratorId { get; set; }
        public string Beneficiary_AdministratorName { get; set; }
        public string Beneficiary_AdministratorAddress { get; set; }
        public string Beneficiary_AdministratorPhone { get; set; }
        public byte[] RowVersionId { get; set; }
        public DateTime? Audit_Date { get; set; }
        public int? Audit_User { get; set; }
    }
}
