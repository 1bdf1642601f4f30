// Stands in for the server's enum namespace Fenvaza.ERP.Services.APP.Models.App.Enums, which the
// beneficiary screens import. BeneficiaryAction travels as a number (Json.NET's default) in
// CustomerBeneficiaryAppRequest.Action, so the values are fixed at 1..4.
namespace Fenvaza.ERP.Services.APP.Models.App.Enums
{
    public enum BeneficiaryAction
    {
        GetBeneficiaryList = 1,
        GetBeneficiaryInformation = 2,
        CreateBeneficiary = 3,
        UpdateBeneficiary = 4
    }
}
