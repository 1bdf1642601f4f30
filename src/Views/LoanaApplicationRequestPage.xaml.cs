using drarolix.Effects;
using drarolix.Helpers;
using drarolix.Models;
using drarolix.Models.Base;
using drarolix.Services;
using drarolix.Utils;
using drarolix.Utils.Func;
using drarolix.ViewModels;
using FFImageLoading.Transformations;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using Xamarin.Essentials;
using Xamarin.Forms;
using static drarolix.Models.Requests.LoanApplicationRequests.GetLoanApplicationCreditEvaluationRequest;
using static drarolix.Models.Requests.LoanApplicationRequests.GetLoanApplicationRequest.Response;
using static drarolix.Models.Requests.LoanApplicationRequests.SaveLoanApplicationRequest;
using static drarolix.Models.Requests.LoanApplicationRequests.UploadLoanApplicationCustomerDocumentByteArrayRequest;
using static drarolix.Utils.Enumaration;
using static drarolix.Utils.Types;
using static drarolix.ViewModels.LoanaApplicationRequestPageViewModel;
namespace drarolix.Views
{
    public partial class LoanaApplicationRequestPage 
    {
        /// <summary>
        /// Builds the row template for one credit rule evaluation: rule name, non-compliance
        /// message and the action to take, stacked top to bottom in that order.
        /// </summary>
        private static DataTemplate CreateCreditRuleEvaluationTemplate()
        {
            // The factory runs once per row the list creates, so each row gets its own labels;
            // sharing one set would put a view under several parents.
            return new DataTemplate(() =>
            {
                var nameLabel = new Label();
                // Bindings use nameof so renaming a model property breaks the build instead of
                // silently leaving a label blank.
                nameLabel.SetBinding(Label.TextProperty, nameof(LoanApplicationCreditRuleEvaluation.LoanApplicationCreditRuleEvaluation_Name));

                var nonComplianceMessageLabel = new Label();
                nonComplianceMessageLabel.SetBinding(Label.TextProperty, nameof(LoanApplicationCreditRuleEvaluation.LoanApplicationCreditRuleEvaluation_NonComplianceMessage));

                var nonComplianceActionLabel = new Label();
                // Binds to the formatted string of the action, so this label shows whatever text
                // the model gives for it.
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
