/*
 * Pairs a nullable beneficiary type id with its display name.
 */
namespace drarolix.Models.Base
{
    public class CUST_BeneficiaryType
    {
        public int? CUST_BeneficiaryType_Id { get; set; }
        public string BeneficiaryType_Name { get; set; }
    }
}
