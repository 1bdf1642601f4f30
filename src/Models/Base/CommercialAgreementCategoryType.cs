/*
 * Holds only a nullable commercial agreement category type id.
 */
namespace drarolix.Models.Base
{
    public class CommercialAgreementCategoryType
    {
        public int? DRAROLIX_CommercialAgreementCategoryType_Id { get; set; }
    }
}
