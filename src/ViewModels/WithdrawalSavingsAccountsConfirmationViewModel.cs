/*
 * Confirms a savings withdrawal by reusing the transfer confirmation view model and replacing only
 * the step that sends the request. That step posts the selected source account, amount, commission
 * and detail from Calculations as a withdrawal and returns the response's session tag.
 */
using Acr.UserDialogs;
using drarolix.DataBase;
using drarolix.Models.Base;
using drarolix.Models.Request;
using drarolix.Services;
using System.Threading.Tasks;

namespace drarolix.ViewModels
{
    /// <summary>
    /// The figures of a savings withdrawal before the member confirms it; confirming withdraws the
    /// amount and its commission.
    /// </summary>
    public class WithdrawalSavingsAccountsConfirmationViewModel : TransferSavingsAccountsConfirmationViewModel
    {
        public WithdrawalSavingsAccountsConfirmationViewModel(INavService navService, IApiDataService apiDataService, IAnalyticsService analyticsService, IUserDialogs dialogs, IPathService dbPathService, AppData data)
            : base(navService, apiDataService, analyticsService, dialogs, dbPathService, data)
        {
            Title = "Confirmar Retiro";
        }

        protected override async Task<BaseCallInfo> ProcessAsync()
        {
            // Calculations.FromSavingSelected must be set before this runs; if it is null, reading
            // its id throws before any request is sent.
            var response = await _ApiDataService.WithdrawalSavingsAccountAmountV2(new WithdrawalAccountAppRequest
            {
                SAV_SavingsAccount_Id = Calculations.FromSavingSelected.SAV_SavingsAccount_Id,
                Amount = Calculations.TransactionAmount,
                CommissionAmount = Calculations.CommissionAmount,
                Detail = Calculations.TransferDetail
            });
            // A null response gives a null result instead of throwing.
            return response?.SessionTag;
        }
    }
}
