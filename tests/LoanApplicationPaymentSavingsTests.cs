/*
 * Drives the app end to end through a simulated phone and its server. Each test signs in, opens a
 * view model's page, taps commands and sets bound properties on the UI thread, then checks alerts,
 * navigation and the server's stored records. Three helpers at the end carry the shared steps.
 * SignedIn starts and signs in a phone, ViewModel waits for a page and then for its binding
 * context, and Choose runs the saving-account picker and returns once the transfer form is back.
 * Each test owns its phone through await using, so the phone is disposed when the test ends.
 */
using drarolix.Models;
using drarolix.Models.Base;
using drarolix.ViewModels;
using drarolix.Views;
using drarolix.Views.CustomControls;
using FormsPlatform;
using Xamarin.Forms;

namespace drarolix.Tests
{
    /// <summary>
    /// Loan application request and confirmation, multiple service payment, savings
    /// transfer and its confirmation, savings withdrawal confirmation.
    /// </summary>
    public class LoanApplicationPaymentSavingsTests
    {
        /// <summary>
        /// Choosing a bank account and a refundable loan before evaluating makes the confirmation
        /// use transfer mode and deduct the refund.
        /// </summary>
        [Fact]
        public async Task LoanApplication_EvaluatesWithAccountAndRefundThenConfirmationApproves()
        {
            await using var phone = await SignedIn();
            await Phone.Open<LoanaApplicationRequestViewModel>();
            var request = await ViewModel<LoanaApplicationRequestPage, LoanaApplicationRequestViewModel>(phone);
            // The request loads its seeded application id and the three loans open to refund
            // before any tap.
            Assert.Equal((9001, 3), (request.LOANA_LoanApplicationId, request.LoanAvailableForRefund.Count));

            await Phone.Tap(request.BankingAccountSelectionTapCommand);
            var banks = await ViewModel<BankingAccountSelectionPage, BankingAccountSelectionViewModel>(phone);
            // Picking an account here later makes the confirmation choose mode TRF with the bank
            // section visible. The second test picks none and gets AHO instead.
            await Phone.Tap(banks.TapCommand, banks.BankingAccounts[0]);
            await Phone.Tap(request.LoanRefundSelectionTapCommand);
            var refunds = await ViewModel<LoanRefundSelectionPage, LoanRefundSelectionViewModel>(phone);
            // The row is checked on the UI thread, as a real toggle would be. The request sees
            // nothing until UpdateCommand runs.
            await Device.InvokeOnMainThreadAsync(() => refunds.LoanRefundList[0].IsChecked = true);
            await Phone.Tap(refunds.UpdateCommand);
            // The refund total reaches the request asynchronously, so it is polled rather than
            // read at once. 800 is the checked loan's amount.
            await Phone.WaitFor(() => request.LoanRefundAmount == 800m, "the refund amount");

            // Setting Principal on the UI thread lets its change handlers run as they would after
            // typing.
            await Device.InvokeOnMainThreadAsync(() => request.Principal = 3000m);
            await Phone.Tap(request.EvaluateLoanApplicationTapCommand);
            var confirmation = await ViewModel<LoanaApplicationConfirmationPage, LoanaApplicationConfirmationViewModel>(phone);
            // The chosen refund produces exactly one credit rule evaluation, and that evaluation
            // does not stop navigation to the confirmation.
            Assert.Equal("Refundición de créditos", request.CreditRuleEvaluations.Single().LoanApplicationCreditRuleEvaluation_Name);
            // The net disbursement is the principal minus anticipated interest, charges and
            // refunded loans: 3000 − 22.50 − 45 − 800 = 2132.50.
            Assert.Equal((3000m, 22.50m, 45m, 800m, 2132.50m, 36), (confirmation.Principal, confirmation.AnticipatedInterestAmount, confirmation.Charges,
                confirmation.LoanRefundAmount, confirmation.DisbursmentNetAmount, confirmation.Term.Value));
            Assert.Equal(("Crédito Personal en Línea", "TRF", true, "Banco Nacional - 4066"), (confirmation.DefAvailability.LoanType_Name,
                confirmation.PaymentModeSelected.PaymentMode_Code, confirmation.IsBankingAccountSectionVisible, confirmation.BankingAccountSelected.BankingAccount_CustomerDisplayAccount));
            // Only a lower bound is checked for the quota, since its exact value depends on rates
            // this test does not fix.
            Assert.True(confirmation.Quota.Value > 100m);

            await Phone.Tap(confirmation.SaveLoanApplicationTapCommand);
            await Phone.Alert("fue aprobada");
            // Approval is confirmed on the server's stored application, not only through the alert
            // text.
            Assert.Equal("Aprobada", phone.Server.LoanApplications.Single().LoanApplication_Status);
        }

        [Fact]
        public async Task LoanApplication_RequiresAmountStopsOnRejectingRuleAndIsApprovedOnce()
        {
            await using var phone = await SignedIn();
            await Phone.Open<LoanaApplicationRequestViewModel>();
            var request = await ViewModel<LoanaApplicationRequestPage, LoanaApplicationRequestViewModel>(phone);
            // Evaluating with no principal is stopped by an alert asking for the amount.
            await Phone.Tap(request.EvaluateLoanApplicationTapCommand);
            await Phone.Alert("Indique el monto solicitado");

            await Device.InvokeOnMainThreadAsync(() => request.Principal = 6000m);
            await Phone.Tap(request.EvaluateLoanApplicationTapCommand);
            // The expression yields null while the list is null or empty, so polling continues
            // until the single rejecting rule appears.
            var rule = await Phone.WaitFor(() => request.CreditRuleEvaluations?.SingleOrDefault(), "the rejecting rule");
            Assert.Equal(("Monto máximo disponible", "Rechaza la solicitud"), (rule.LoanApplicationCreditRuleEvaluation_Name, rule.NonComplianceActionToString));
            // A rejecting rule keeps the user on the request page.
            Assert.IsType<LoanaApplicationRequestPage>(phone.Current);

            // 1000 stays under the maximum-amount rule that 6000 broke.
            await Device.InvokeOnMainThreadAsync(() => request.Principal = 1000m);
            await Phone.Tap(request.EvaluateLoanApplicationTapCommand);
            var confirmation = await ViewModel<LoanaApplicationConfirmationPage, LoanaApplicationConfirmationViewModel>(phone);
            // With no bank account picked, the payment mode is AHO and the bank section stays
            // hidden.
            Assert.Equal(("AHO", false), (confirmation.PaymentModeSelected.PaymentMode_Code, confirmation.IsBankingAccountSectionVisible));
            await Phone.Tap(confirmation.SaveLoanApplicationTapCommand);
            await Phone.Alert("fue aprobada");
            // Waiting for IsBusy to clear means the second tap reaches the command after the first
            // save has finished.
            await Phone.WaitFor(() => !confirmation.IsBusy, "the approval");
            await Phone.Tap(confirmation.SaveLoanApplicationTapCommand);
            // Saving the same confirmation again is refused, so one application is approved only
            // once.
            await Phone.Alert("ya fue procesada");
            await Phone.Tap(confirmation.CancelLoanApplicationTapCommand);
            await phone.Shows<LoanaApplicationRequestPage>();
        }

        [Fact]
        public async Task ServicePayment_PaysThePendingVouchersFromASavingsAccount()
        {
            await using var phone = await SignedIn();
            await Phone.Open<ServiceMultiplePaymentFavoritePaymentViewModel>();
            var payment = await ViewModel<ServiceMultiplePaymentFavoritePaymentPage, ServiceMultiplePaymentFavoritePaymentViewModel>(phone);
            // The vouchers load after the page appears, so the test waits for them before reading
            // the list.
            await Phone.WaitFor(() => payment.HasPendingVouchers, "the vouchers");
            // The three pending vouchers add up to 93.75.
            Assert.Equal((3, 93.75m), (payment.ItemsList.Count, payment.Amount.Value));

            await Device.InvokeOnMainThreadAsync(() => payment.IsSavChecked = true);
            await Phone.Tap(payment.FromSavingSelectionCommand);
            var modal = await ViewModel<SavingAccountSelectionPage, SavingAccountSelectionViewModel>(phone);
            await Phone.Tap(modal.TapCommand, modal.SavingsAccounts.Single(a => a.SAV_SavingsAccount_Id == 502));
            // The picked account's balance is copied into the form after the picker closes.
            await Phone.WaitFor(() => payment.CapitalBalanceAmount == 1200m, "the chosen account's balance");

            await Phone.Tap(payment.ProcessPaymentTapCommand);
            await Phone.Alert("Se pagaron 3 recibos");
            await Phone.WaitFor(() => !payment.HasPendingVouchers, "the paid vouchers gone");
            // Paying debits the voucher total from the chosen account: 1200 − 93.75 = 1106.25.
            Assert.Equal(1106.25m, phone.Server.SavingsAccounts.Single(a => a.SAV_SavingsAccount_Id == 502).SavingsAccount_AvailableBalance);
        }

        [Fact]
        public async Task ServicePayment_NeedsModeAccountOrCalculatedQuotaAndPaysWithALoan()
        {
            await using var phone = await SignedIn();
            await Phone.Open<ServiceMultiplePaymentFavoritePaymentViewModel>();
            var payment = await ViewModel<ServiceMultiplePaymentFavoritePaymentPage, ServiceMultiplePaymentFavoritePaymentViewModel>(phone);
            await Phone.WaitFor(() => payment.HasPendingVouchers, "the vouchers");
            // The loan option's type name, maximum amount and term label come from the seeded
            // service-payment loan type.
            Assert.Equal(("Crédito Pago de Servicios", 1000m, "Plazo (Mensual, máximo 24)"), (payment.LOANTypeName, payment.LoanMaximumAvailableAmount, payment.TermPeriodicityLabel));
            await Phone.Tap(payment.ProcessPaymentTapCommand);
            // With neither savings nor loan chosen, processing stops at the payment-mode alert.
            await Phone.Alert("Seleccione la forma de pago");
            await Device.InvokeOnMainThreadAsync(() => payment.IsSavChecked = true);
            await Phone.Tap(payment.ProcessPaymentTapCommand);
            // If savings is chosen but no account is picked, the result is a field error on the
            // account rather than an alert.
            Assert.Equal("Cuenta Requerida", payment.FromSelectedAccountID.Errors.Single());

            // The switch to a loan and the 30-month term are set together in one UI-thread call.
            await Device.InvokeOnMainThreadAsync(() => { payment.IsSavChecked = false; payment.IsLoanChecked = true; payment.LoanTermPeriodicity.Value = 30; });
            await Phone.Tap(payment.CalculateLoanMonthlyPaymentCommand);
            // 30 lies outside the 1 to 24 range shown in the term label, so the calculation stops
            // with a term error.
            Assert.Equal("El plazo debe estar entre 1 y 24", payment.LoanTermPeriodicity.Errors.Single());
            await Device.InvokeOnMainThreadAsync(() => payment.LoanTermPeriodicity.Value = 12);
            await Phone.Tap(payment.ProcessPaymentTapCommand);
            // A valid term is not enough on its own. The quota must be calculated before paying.
            await Phone.Alert("Calcule la cuota");
            await Phone.Tap(payment.CalculateLoanMonthlyPaymentCommand);
            await Phone.WaitFor(() => payment.LoanPaymentPeriodicity > 0, "the quota");
            // These charges are added to the 93.75 voucher total, which gives the 95.63 principal
            // checked at the end.
            Assert.Equal(1.88m, payment.TotalCharges);
            await Device.InvokeOnMainThreadAsync(() => payment.LoanTermPeriodicity.Value = 3);
            // Changing the term clears the calculated quota, so the earlier 12-month quota cannot
            // be paid with a 3-month term.
            Assert.Equal(0m, payment.LoanPaymentPeriodicity);
            await Phone.Tap(payment.CalculateLoanMonthlyPaymentCommand);
            await Phone.WaitFor(() => payment.LoanPaymentPeriodicity > 0, "the quota for 3 months");

            await Phone.Tap(payment.ProcessPaymentTapCommand);
            await Phone.Alert("Se pagaron 3 recibos");
            var loan = phone.Server.ServicePaymentLoans.Single();
            // The loan is stored with principal 93.75 + 1.88 = 95.63, the 3-month term and the
            // quota shown when payment was made.
            Assert.Equal((95.63m, 3, payment.LoanPaymentPeriodicity), (loan.Principal, loan.Term, loan.Quota));
            Assert.Empty(phone.Server.PendingVouchers);
        }

        [Fact]
        public async Task SavingsTransfer_ChoosesAccountsConfirmsMovesTheMoneyAndShowsTheNewBalances()
        {
            await using var phone = await SignedIn();
            await Phone.Open<TransferSavingsAccountsViewModel>();
            var page = await phone.Shows<TransferSavingsAccountPage>();
            // The binding context is read from the page variable because the page itself is also
            // checked, for its background color.
            var transfer = await Phone.WaitFor(() => page.BindingContext as TransferSavingsAccountsViewModel, "the transfer");
            // The save button becomes enabled only after the accounts have loaded.
            await Phone.WaitFor(() => transfer.IsButtonEnabled, "the accounts");
            Assert.Equal(Color.FromHex("#720054"), page.BackgroundColor);

            await Choose(phone, transfer.FromSavingSelectionCommand, 502);
            await Choose(phone, transfer.ToSavingSelectionCommand, 501);
            // With both accounts picked, the interest amount field is enabled.
            Assert.Equal((502, 501, true), (transfer.FromSelectedAccountID.Value, transfer.ToSelectedAccountID.Value, transfer.IsInterestAmountEnabled));
            await Device.InvokeOnMainThreadAsync(() => { transfer.Description.Value = "Ahorro navideño"; transfer.Amount.Value = 200m; transfer.InterestAmount.Value = 5m; });
            await Phone.Tap(transfer.SaveSavingTapCommand);
            var confirmation = await ViewModel<TransferSavingsAccountConfirmationPage, TransferSavingsAccountsConfirmationViewModel>(phone);
            // The source's new balance is its 1200 available minus the 200 transferred, giving
            // 1000. The confirmation computes this before anything is saved.
            Assert.Equal((1000m, 500m, 5m), (confirmation.Calculations.FromNewCapitalBalance, confirmation.Calculations.ToNewCapitalBalance, confirmation.Calculations.InterestAmountTransaction));

            await Phone.Tap(confirmation.ConfirmTapCommand);
            await Phone.Alert("Traslado de");
            await phone.Shows<TransferSavingsAccountPage>();
            // In the seeded server list, index 1 holds account 502 and index 0 holds account 501.
            var (from, to) = (phone.Server.SavingsAccounts[1], phone.Server.SavingsAccounts[0]);
            // The server's capital and interest balances on both sides reflect the 200 of capital
            // and the 5 of interest moved.
            Assert.Equal((1000m, 10.75m, 500m, 9.10m), (from.SavingsAccount_CapitalBalance, from.SavingsAccount_InterestBalance, to.SavingsAccount_CapitalBalance, to.SavingsAccount_InterestBalance));
            // Returning to the form reloads the accounts, and the source's available balance drops
            // from 1200 to 1000.
            await Phone.WaitFor(() => transfer.FromSavingSelected.SavingsAccount_AvailableBalance == 1000m, "the balances loaded again");
            // The target's available balance rises from 250, its seeded value checked in the next
            // test, to 250 + 200 = 450.
            Assert.Equal(450m, transfer.ToSavingSelected.SavingsAccount_AvailableBalance);

            await Choose(phone, transfer.FromSavingSelectionCommand, 501);
            await Choose(phone, transfer.ToSavingSelectionCommand, 502);
            // Picking again in the reverse direction must leave no popup open on the stack.
            Assert.Empty(Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopupStack);
            await Device.InvokeOnMainThreadAsync(() => { transfer.Amount.Value = 300m; transfer.InterestAmount.Value = 0m; });
            await Phone.Tap(transfer.SaveSavingTapCommand);
            confirmation = await ViewModel<TransferSavingsAccountConfirmationPage, TransferSavingsAccountsConfirmationViewModel>(phone);
            // The new source balance is based on the available balance: 450 − 300 = 150.
            Assert.Equal(150m, confirmation.Calculations.FromNewCapitalBalance);
            await Phone.Tap(confirmation.ConfirmTapCommand);
            await Phone.Alert("Traslado de 300");
            // After the second move, account 501 has 450 − 300 = 150 available and account 502 has
            // 1000 + 300 = 1300.
            Assert.Equal((150m, 1300m), (to.SavingsAccount_AvailableBalance, from.SavingsAccount_AvailableBalance));
        }

        [Fact]
        public async Task SavingsTransfer_ValidatesFieldsAndAmountsAndShowsTheRefusal()
        {
            await using var phone = await SignedIn();
            await Phone.Open<TransferSavingsAccountsViewModel>();
            var transfer = await ViewModel<TransferSavingsAccountPage, TransferSavingsAccountsViewModel>(phone);
            await Phone.WaitFor(() => transfer.IsButtonEnabled, "the accounts");
            await Phone.Tap(transfer.SaveSavingTapCommand);
            // Saving an empty form gives required-field errors in this order: source account,
            // target account, description.
            Assert.Equal(new[] { "Cuenta Requerida", "Cuenta Requerida", "Descripción Requerida" },
                new[] { transfer.FromSelectedAccountID, transfer.ToSelectedAccountID }.SelectMany(x => x.Errors).Concat(transfer.Description.Errors));

            await Choose(phone, transfer.FromSavingSelectionCommand, 501);
            // Using the same account on both sides passes the form checks. It is refused only by
            // the server, on confirm.
            await Choose(phone, transfer.ToSavingSelectionCommand, 501);
            await Device.InvokeOnMainThreadAsync(() => { transfer.Description.Value = "Prueba"; transfer.Amount.Value = 300m; transfer.InterestAmount.Value = 5m; });
            await Phone.Tap(transfer.SaveSavingTapCommand);
            // 300 exceeds the 250 available in account 501, and the amount error quotes that
            // limit. The interest error quotes 4.
            Assert.Contains("250", transfer.Amount.Errors.Single());
            Assert.Contains("4", transfer.InterestAmount.Errors.Single());
            // Field errors keep the user on the form, with no navigation to the confirmation.
            Assert.IsType<TransferSavingsAccountPage>(phone.Current);

            await Device.InvokeOnMainThreadAsync(() => { transfer.Amount.Value = 100m; transfer.InterestAmount.Value = 0m; });
            await Phone.Tap(transfer.SaveSavingTapCommand);
            var confirmation = await ViewModel<TransferSavingsAccountConfirmationPage, TransferSavingsAccountsConfirmationViewModel>(phone);
            await Phone.Tap(confirmation.ConfirmTapCommand);
            await Phone.Alert("deben ser distintas");
            await Phone.Tap(confirmation.CancelTapCommand);
            await phone.Shows<TransferSavingsAccountPage>();
            // The refused transfer leaves account 501's 250 untouched.
            Assert.Equal(250m, phone.Server.SavingsAccounts[0].SavingsAccount_AvailableBalance);
        }

        [Fact]
        public async Task WithdrawalConfirmation_WithdrawsAmountAndCommissionOrShowsTheRefusal()
        {
            await using var phone = await SignedIn();
            // Index 1 is account 502, with 1200 available.
            var account = phone.Server.SavingsAccounts[1];
            // The withdrawal confirmation is opened directly with prepared calculations, so no
            // form runs before it.
            await Phone.Open<WithdrawalSavingsAccountsConfirmationViewModel, SavingsTransferCalculations>(
                new SavingsTransferCalculations { FromSavingSelected = account, TransactionAmount = 100m, CommissionAmount = 2.5m, TransferDetail = "Retiro" });
            var confirmation = await ViewModel<WithdrawalSavingsAccountConfirmationPage, WithdrawalSavingsAccountsConfirmationViewModel>(phone);
            await Phone.Tap(confirmation.ConfirmTapCommand);
            await Phone.Alert("Retiro de");
            await phone.Shows<HomePage>();
            // The commission is debited together with the amount: 1200 − 100 − 2.5 = 1097.50.
            Assert.Equal(1097.50m, account.SavingsAccount_AvailableBalance);

            // Withdrawing the whole 1097.50 plus a 2.5 commission exceeds the available balance,
            // so this withdrawal is refused.
            await Phone.Open<WithdrawalSavingsAccountsConfirmationViewModel, SavingsTransferCalculations>(
                new SavingsTransferCalculations { FromSavingSelected = account, TransactionAmount = 1097.50m, CommissionAmount = 2.5m });
            confirmation = await ViewModel<WithdrawalSavingsAccountConfirmationPage, WithdrawalSavingsAccountsConfirmationViewModel>(phone);
            await Phone.Tap(confirmation.ConfirmTapCommand);
            await Phone.Alert("no superar el saldo disponible");
            await Phone.Tap(confirmation.CancelTapCommand);
            await phone.Shows<HomePage>();
            // After the refusal and cancel, the balance is unchanged.
            Assert.Equal(1097.50m, account.SavingsAccount_AvailableBalance);
        }

        /// <summary>Opens the saving selection from the transfer form and picks the account.</summary>
        private static async Task Choose(Phone phone, System.Windows.Input.ICommand open, int accountId)
        {
            await Phone.Tap(open);
            var modal = await ViewModel<SavingAccountSelectionPage, SavingAccountSelectionViewModel>(phone);
            await Phone.Tap(modal.TapCommand, modal.SavingsAccounts.Single(a => a.SAV_SavingsAccount_Id == accountId));
            // Waiting for the transfer page again makes sure the caller's next pick or edit acts
            // on the form and not on the closing popup.
            await phone.Shows<TransferSavingsAccountPage>();
        }

        /// <summary>
        /// Every test in this class starts here. The caller owns and disposes the returned phone.
        /// </summary>
        private static async Task<Phone> SignedIn()
        {
            var phone = await Phone.StartAsync();
            await phone.SignInAsync();
            return phone;
        }

        private static async Task<TViewModel> ViewModel<TPage, TViewModel>(Phone phone) where TPage : Page where TViewModel : class
        {
            var page = await phone.Shows<TPage>();
            // The binding context can be set after the page is shown, so it is polled until it has
            // the expected type. The view model's name labels the wait.
            return await Phone.WaitFor(() => page.BindingContext as TViewModel, typeof(TViewModel).Name);
        }
    }
}
