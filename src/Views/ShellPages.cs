/*
 * Declares page types with empty bodies in two namespaces. Each one is built by ContentPage's
 * default constructor and has no title, content or view model of its own, so it shows a blank page
 * unless whoever creates it sets Content or BindingContext afterwards.
 */
using Xamarin.Forms;

namespace drarolix.Views
{
    // The plain pages the navigation module maps to the view models in ShellViewModels.cs.

    public class CustomerStatementPage : ContentPage { }
    /// <summary>
    /// None of these classes is partial or calls InitializeComponent, so giving one a XAML layout
    /// means making it partial and adding a constructor that calls InitializeComponent, as the
    /// other page files here do.
    /// </summary>
    public class CustomerStatementFeesPage : ContentPage { }
    /// <summary>
    /// These derive from ContentPage, not GradientContentPage, so they lack the StartColor and
    /// EndColor gradient properties and the shared helpers such as FixKeyboardBug and
    /// ShowConnectionError.
    /// </summary>
    public class NotificationPage : ContentPage { }
    public class HomePage : ContentPage { }
    public class SavingsHomePage : ContentPage { }
    public class DeductionsHomePage : ContentPage { }
    public class DividendsHomePage : ContentPage { }
    public class TicketsHomePage : ContentPage { }
    public class LoanOperationsPage : ContentPage { }
    public class LoanOperationDetailPage : ContentPage { }
    public class LoanaAvailableAmountsPage : ContentPage { }
    public class LoanCalculatorPage : ContentPage { }
    public class LoanOperationForPaymentPage : ContentPage { }
    public class LoanOperationsRevolvingPage : ContentPage { }
    public class DeductionsProcessPage : ContentPage { }
    public class DeductionsDetailPage : ContentPage { }
    public class DividendsProcessPage : ContentPage { }
    public class DividendsDetailPageZALLABEX : ContentPage { }
    public class SavingsAccountsPage : ContentPage { }
    public class SavingsAccountDetailPage : ContentPage { }
    public class NewSavingsAccountPage : ContentPage { }
    public class ChangeSavingsAccountPage : ContentPage { }
    public class WithdrawalSavingsAccountPage : ContentPage { }
    public class ReadGiftCardPage : ContentPage { }
    public class ReadGiftCardScannerXFPage : ContentPage { }
    public class RedeemGiftCardPage : ContentPage { }
    public class GiftCardsPage : ContentPage { }
    public class TicketsPage : ContentPage { }
    public class NewCustomerServiceTicketPage : ContentPage { }
    public class TicketsCommentsPage : ContentPage { }
    public class ECommerceHomePage : ContentPage { }
    public class ECommerceTransactionsPage : ContentPage { }
    public class ECommerceTransactionDetailPage : ContentPage { }
    public class ECommerceSuppliersPage : ContentPage { }
    public class ServicePaymentHomePage : ContentPage { }
    public class ServicePaymentPage : ContentPage { }
    public class ServiceFavoritePaymentPage : ContentPage { }
    public class ServiceMultipleFavoritePaymentPage : ContentPage { }
    public class ServiceMultipleDetailFavoritePaymentPage : ContentPage { }
    public class SurveyHomePage : ContentPage { }
    public class SurveyApplicationPage : ContentPage { }
    public class TermAndConditionsPage : ContentPage { }
    public class ChangePasswordPage : ContentPage { }
    public class TokenActivationPage : ContentPage { }
    public class ManagementFeePage : ContentPage { }
    public class VotingHomePage : ContentPage { }
    public class VotingProcessPage : ContentPage { }
    public class VotingValidationPage : ContentPage { }
    public class AgendaPage : ContentPage { }
    public class AgendaHomePage : ContentPage { }
    public class ListAgendaPage : ContentPage { }
    public class BusinessNewsDetailPage : ContentPage { }
    public class ExternalLinkPage : ContentPage { }
    public class PersonHomePage : ContentPage { }
    public class PersonChildrensPage : ContentPage { }
    public class PersonChildrenEditPage : ContentPage { }
    public class SaleInvoicePage : ContentPage { }
    public class CommercialAgreementCategoryPage : ContentPage { }
    public class FilesPage : ContentPage { }
    public class TabbedFormInformationPage : ContentPage { }
    public class TabbedEndPage : ContentPage { }
}

namespace drarolix.Views.CustomControls
{
    /// <summary>
    /// These three selection pages share a namespace with the XAML-backed selection modals such as
    /// BankingAccountSelectionPage, but unlike those they have no constructor that loads a layout,
    /// so as they stand they open as an empty page.
    /// </summary>
    public class ServicePaymentDefinitionSelectionPage : ContentPage { }
    public class ServicePaymentFavoriteSelectionPage : ContentPage { }
    public class ServicePaymentFavoriteMultipleSelectionPage : ContentPage { }
}
