/*
 * Builds the confirmation page's interface in code by creating labels and buttons and binding each
 * one, by path string, to a property of the loan confirmation view model that is the page's
 * binding context. The bindings read the view model whenever its properties change, so this method
 * only wires the controls and sets no values itself. nameof checks only the first segment of each
 * path at compile time. Suffixes such as ".LoanType_Name" are plain strings that are resolved at
 * run time.
 */
using drarolix.Helpers;
using drarolix.ViewModels;
using drarolix.Views.Renderers;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace drarolix.Views
{
    public partial class LoanaApplicationConfirmationPage : GradientContentPage
    {
        private void BuildLayout ()
        {
            var loanTypeLabel = new Label ();
            // The dotted path reads DefAvailability first and then its LoanType_Name. If
            // DefAvailability is null, the label falls back to the default text.
            loanTypeLabel.SetBinding (Label.TextProperty, nameof (LoanaApplicationConfirmationViewModel.DefAvailability) + ".LoanType_Name");

            var principalLabel = new Label ();
            principalLabel.SetBinding (Label.TextProperty, nameof (LoanaApplicationConfirmationViewModel.Principal));

            var interestLabel = new Label ();
            interestLabel.SetBinding (Label.TextProperty, nameof (LoanaApplicationConfirmationViewModel.AnticipatedInterestAmount));

            var refundLabel = new Label ();
            refundLabel.SetBinding (Label.TextProperty, nameof (LoanaApplicationConfirmationViewModel.LoanRefundAmount));

            var chargesLabel = new Label ();
            chargesLabel.SetBinding (Label.TextProperty, nameof (LoanaApplicationConfirmationViewModel.Charges));

            var netAmountLabel = new Label ();
            netAmountLabel.SetBinding (Label.TextProperty, nameof (LoanaApplicationConfirmationViewModel.DisbursmentNetAmount));

            var termLabel = new Label ();
            // Term and Quota are shown through their Value member rather than the objects
            // themselves, so a null Term or Quota also leaves its label empty.
            termLabel.SetBinding (Label.TextProperty, nameof (LoanaApplicationConfirmationViewModel.Term) + ".Value");

            var quotaLabel = new Label ();
            quotaLabel.SetBinding (Label.TextProperty, nameof (LoanaApplicationConfirmationViewModel.Quota) + ".Value");

            var paymentModeLabel = new Label ();
            paymentModeLabel.SetBinding (Label.TextProperty, nameof (LoanaApplicationConfirmationViewModel.PaymentModeSelected) + ".PaymentMode_Name");

            var bankingAccountLabel = new Label ();
            bankingAccountLabel.SetBinding (Label.TextProperty, nameof (LoanaApplicationConfirmationViewModel.BankingAccountSelected) + ".BankingAccount_CustomerDisplayAccount");

            var bankingAccountSection = new StackLayout
            {
                Children = { bankingAccountLabel }
            };
            // The account label sits in its own StackLayout so that one flag can hide it. A hidden
            // child takes no space in the parent stack.
            bankingAccountSection.SetBinding (VisualElement.IsVisibleProperty, nameof (LoanaApplicationConfirmationViewModel.IsBankingAccountSectionVisible));

            var saveButton = new Button ();
            saveButton.SetBinding (Button.CommandProperty, nameof (LoanaApplicationConfirmationViewModel.SaveLoanApplicationTapCommand));
            // The button's caption comes from the view model. Because the button is bound to a
            // command, it is enabled only while the command's CanExecute returns true.
            saveButton.SetBinding (Button.TextProperty, nameof (LoanaApplicationConfirmationViewModel.ProcessButtonName));

            var cancelButton = new Button ();
            cancelButton.SetBinding (Button.CommandProperty, nameof (LoanaApplicationConfirmationViewModel.CancelLoanApplicationTapCommand));

            // The order of Children sets the top-to-bottom display order. The ScrollView lets the
            // column scroll when it is taller than the screen.
            Content = new ScrollView
            {
                Content = new StackLayout
                {
                    Children =
                    {
                        loanTypeLabel,
                        principalLabel,
                        interestLabel,
                        refundLabel,
                        chargesLabel,
                        netAmountLabel,
                        termLabel,
                        quotaLabel,
                        paymentModeLabel,
                        bankingAccountSection,
                        saveButton,
                        cancelButton
                    }
                }
            };
        }
    }
}
