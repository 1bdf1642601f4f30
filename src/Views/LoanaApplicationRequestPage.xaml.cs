/*
 * Builds the loan application request screen entirely in code, with no XAML markup. Every control
 * binds by property name to LoanaApplicationRequestViewModel, so the bindings only resolve once a
 * BindingContext exposing those names is assigned, and the constructor assigns none. Taps are
 * routed to view model commands. The credit rule evaluations list draws each item through the
 * template built by the static factory below.
 */
using drarolix.Converters;
using drarolix.Helpers;
using drarolix.Models;
using drarolix.Models.Base;
using drarolix.Services;
using drarolix.ViewModels;
using drarolix.Views.Renderers;
using FFImageLoading.Transformations;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using Xamarin.Essentials;
using Xamarin.Forms;
namespace drarolix.Views
{
    public partial class LoanaApplicationRequestPage : GradientContentPage
    {
        /// <summary>
        /// The request in code: amount, the banking account and the loans to refund chosen in
        /// their modals, the credit rule evaluations, and the buttons that evaluate and go on or
        /// leave.
        /// </summary>
        public LoanaApplicationRequestPage()
        {
            Title = "Solicitud de Crédito";
            // Dynamic resources keep the gradient colours tied to the keys, so a later change to
            // those resource values repaints the page.
            SetDynamicResource(StartColorProperty, "StartColor");
            SetDynamicResource(EndColorProperty, "EndColor");

            var principalEntry = new Entry { Placeholder = "Monto Solicitado", Keyboard = Keyboard.Numeric };
            // Two-way binding sends typed text back through the converter into Principal, so the
            // entry both shows and edits the amount.
            principalEntry.SetBinding(Entry.TextProperty, nameof(LoanaApplicationRequestViewModel.Principal), BindingMode.TwoWay, new CurrencyConverter());

            var bankingAccountButton = new Button();
            bankingAccountButton.SetBinding(Button.CommandProperty, nameof(LoanaApplicationRequestViewModel.BankingAccountSelectionTapCommand));
            // The path walks through BankingAccountSelected. Both the fallback and the null value
            // show the same placeholder, so either an unresolvable path or a null result still
            // labels the button.
            bankingAccountButton.SetBinding(Button.TextProperty, new Binding(nameof(LoanaApplicationRequestViewModel.BankingAccountSelected) + ".BankingAccount_CustomerDisplayAccount") { FallbackValue = "Cuenta Bancaria", TargetNullValue = "Cuenta Bancaria" });

            var loanRefundButton = new Button { Text = "Préstamos a Refundir" };
            loanRefundButton.SetBinding(Button.CommandProperty, nameof(LoanaApplicationRequestViewModel.LoanRefundSelectionTapCommand));
            var loanRefundLabel = new Label();
            // N2 uses the current culture, so 1234.5 shows as 1,234.50 where comma grouping
            // applies.
            loanRefundLabel.SetBinding(Label.TextProperty, nameof(LoanaApplicationRequestViewModel.LoanRefundAmount), stringFormat: "{0:N2}");

            var evaluations = new StackLayout();
            // BindableLayout adds one child per item in CreditRuleEvaluations, each built by this
            // template.
            BindableLayout.SetItemTemplate(evaluations, CreateCreditRuleEvaluationTemplate());
            evaluations.SetBinding(BindableLayout.ItemsSourceProperty, nameof(LoanaApplicationRequestViewModel.CreditRuleEvaluations));

            var continueButton = new Button { Text = "Continuar" };
            continueButton.SetBinding(Button.CommandProperty, nameof(LoanaApplicationRequestViewModel.EvaluateLoanApplicationTapCommand));
            var cancelButton = new Button { Text = "Regresar" };
            cancelButton.SetBinding(Button.CommandProperty, nameof(LoanaApplicationRequestViewModel.CancelLoanApplicationTapCommand));

            // The ScrollView lets the evaluation list grow past the screen height; the children
            // order is the top-to-bottom display order.
            Content = new ScrollView
            {
                Content = new StackLayout
                {
                    Padding = new Thickness(10),
                    Children = { principalEntry, bankingAccountButton, loanRefundButton, loanRefundLabel, evaluations, continueButton, cancelButton }
                }
            };
        }

        private static DataTemplate CreateCreditRuleEvaluationTemplate()
        {
            // The factory runs once per item, so each item gets its own labels, bound against that
            // item rather than the page's view model.
            return new DataTemplate(() =>
            {
                var nameLabel = new Label();
                nameLabel.SetBinding(Label.TextProperty, nameof(LoanApplicationCreditRuleEvaluation.LoanApplicationCreditRuleEvaluation_Name));

                var nonComplianceMessageLabel = new Label();
                nonComplianceMessageLabel.SetBinding(Label.TextProperty, nameof(LoanApplicationCreditRuleEvaluation.LoanApplicationCreditRuleEvaluation_NonComplianceMessage));

                var nonComplianceActionLabel = new Label();
                nonComplianceActionLabel.SetBinding(Label.TextProperty, nameof(LoanApplicationCreditRuleEvaluation.NonComplianceActionToString));

                return new StackLayout
                {
                    Children =
                    {
                        nameLabel,
                        nonComplianceMessageLabel,
                        nonComplianceActionLabel
                    }
                };
            });
        }
    }
}
