/*
 * Builds the app's navigation service. Load creates a NavService over the supplied TinyIoC
 * container, gives it the Xamarin.Forms navigation passed to the constructor, pairs each view
 * model type with the page type shown for it, and then registers that one configured instance as
 * INavService. The module must be constructed and Load called before anything resolves INavService
 * from the container. Pairings are grouped by feature area and written out explicitly, so renaming
 * a page or view model means updating its pair here.
 */
using drarolix.Services;
using drarolix.ViewModels;
using drarolix.Views;
using TinyIoC;
using Xamarin.Forms;

namespace drarolix.Modules
{
    /// <summary>
    /// Keeps no state besides the navigation object; all of its work happens in Load.
    /// </summary>
    public class draroLixNavModule
    {
        /// <summary>
        /// Set only by the one-argument constructor and read only in Load; it stays null when the
        /// parameterless constructor is used.
        /// </summary>
        private readonly Xamarin.Forms.INavigation _xfNav;

        /// <summary>
        /// Stores the argument without a null check, so passing null has the same result as using
        /// the parameterless constructor.
        /// </summary>
        public draroLixNavModule(Xamarin.Forms.INavigation xamarinFormsNavigation)
        {
            _xfNav = xamarinFormsNavigation;
        }
        /// <summary>
        /// Leaves _xfNav null, so Load assigns null to NavService.XamarinFormsNav.
        /// </summary>
        public draroLixNavModule()
        {
        }
        /// <summary>
        /// Each call builds a new NavService with its own mapping set; no mappings carry over
        /// between calls.
        /// </summary>
        public void Load(TinyIoCContainer tinyIoCContainer)
        {
            // The same container is handed to the service here and, at the end of this method,
            // used to register that service.
            var navService = new NavService(tinyIoCContainer);
            // Both properties are set before the instance goes into the container, so anything
            // that resolves INavService receives them already configured.
            navService.CanNavigate = true;
            navService.XamarinFormsNav = _xfNav;

            // Registrar todas las rutas
            // Deben de ir agrupadas por módulos fucnionales

            // Dashboard
            navService.RegisterViewMapping(typeof(MainMasterDetailViewModel), typeof(MainMasterDetailPage));

            // News screens: the carousel, the item detail and the list. DetailNewsViewModel pairs
            // with NewsItemDetailPage, so page and view model names do not mirror each other here.
            navService.RegisterViewMapping(typeof(NewsCarouselViewModel), typeof(NewsCarouselPage));
            navService.RegisterViewMapping(typeof(DetailNewsViewModel), typeof(NewsItemDetailPage));
            navService.RegisterViewMapping(typeof(NewsViewModel), typeof(NewsPage));

            // Logon
            navService.RegisterViewMapping(typeof(LoginViewModel), typeof(LoginPage));
            // The logout pair sits beside login in the logon group.
            navService.RegisterViewMapping(typeof(LogOutViewModel), typeof(LogOutPage));

            // Customer Statement
            navService.RegisterViewMapping(typeof(CustomerStatementViewModel), typeof(CustomerStatementPage));
            navService.RegisterViewMapping(typeof(CustomerStatementFeesViewModel), typeof(CustomerStatementFeesPage));
            // The notification screen is registered inside the customer statement group, next to
            // the statement and fees pairs.
            navService.RegisterViewMapping(typeof(NotificationViewModel), typeof(NotificationPage));

            // Home Page routes

            navService.RegisterViewMapping(typeof(HomeViewModel), typeof(HomePage));
            // Each home area has its own view model and page pair for savings, loans, deductions,
            // dividends and tickets.
            navService.RegisterViewMapping(typeof(SavingsHomeViewModel), typeof(SavingsHomePage));
            navService.RegisterViewMapping(typeof(LoansHomeViewModel), typeof(LoansHomePage));
            navService.RegisterViewMapping(typeof(DeductionsHomeViewModel), typeof(DeductionsHomePage));
            // DividensHomeViewModel pairs with DividendsHomePage. The link comes only from these
            // typeof arguments, so the two names must be kept exactly as written.
            navService.RegisterViewMapping(typeof(DividensHomeViewModel), typeof(DividendsHomePage));
            navService.RegisterViewMapping(typeof(TicketsHomeViewModel), typeof(TicketsHomePage));

            // Loans
            navService.RegisterViewMapping(typeof(LoanOperationViewModel), typeof(LoanOperationsPage));
            // The loan group pairs operations, operation detail, available amounts and the
            // application request; its operations page name is plural while the view model name is
            // singular.
            navService.RegisterViewMapping(typeof(LoanOperationDetailViewModel), typeof(LoanOperationDetailPage));
            navService.RegisterViewMapping(typeof(LoanaAvailableAmountsViewModel), typeof(LoanaAvailableAmountsPage));
            navService.RegisterViewMapping(typeof(LoanaApplicationRequestViewModel), typeof(LoanaApplicationRequestPage));
            // Selection pages such as this one live in Views.CustomControls, a namespace not
            // covered by the using directives, which is why the type is qualified. The same
            // pattern repeats for the country, savings account, service payment and banking
            // account selections.
            navService.RegisterViewMapping(typeof(LoanRefundSelectionViewModel), typeof(Views.CustomControls.LoanRefundSelectionPage));
            // Loan Confirmation
            navService.RegisterViewMapping(typeof(LoanaApplicationConfirmationViewModel), typeof(LoanaApplicationConfirmationPage));
            //Loan Calculator
            navService.RegisterViewMapping(typeof(LoanCalculatorViewModel), typeof(LoanCalculatorPage));
            // loan Payment
            navService.RegisterViewMapping(typeof(LoanPaymentViewModel), typeof(LoanPaymentPage));
            navService.RegisterViewMapping(typeof(LoanOperationForPaymentViewModel), typeof(LoanOperationForPaymentPage));
            // LoanOperationRevolvingViewModel pairs with the plural LoanOperationsRevolvingPage,
            // following the same naming as the plain loan operations pair.
            navService.RegisterViewMapping(typeof(LoanOperationRevolvingViewModel), typeof(LoanOperationsRevolvingPage));

            // Deductions
            navService.RegisterViewMapping(typeof(DeductionsViewModel), typeof(DeductionsProcessPage));
            // Deductions use DeductionsViewModel for the process page and DeductionDetailViewModel
            // for the detail page.
            navService.RegisterViewMapping(typeof(DeductionDetailViewModel), typeof(DeductionsDetailPage));

            // Dividends
            navService.RegisterViewMapping(typeof(DividendsProcessViewModel), typeof(DividendsProcessPage));
            navService.RegisterViewMapping(typeof(DividendsDetailViewModel), typeof(DividendsDetailPage));
            // A second dividends detail pair, with its own view model and page, is registered
            // beside the generic one. Each entry is keyed by its own view model type.
            navService.RegisterViewMapping(typeof(DividendsDetailViewModelZALLABEX), typeof(DividendsDetailPageZALLABEX));

            // Profile
            navService.RegisterViewMapping(typeof(ProfileViewModel), typeof(ProfilePage));
            // The profile group also carries the country selection control page.
            navService.RegisterViewMapping(typeof(CountrySelectionViewModel), typeof(Views.CustomControls.CountrySelectionPage));

            // SavingsAccounts
            navService.RegisterViewMapping(typeof(SavingsAccountsViewModel), typeof(SavingsAccountsPage));
            // The savings group covers the account list, detail, opening a new account and
            // changing an account.
            navService.RegisterViewMapping(typeof(SavingsAccountDetailViewModel), typeof(SavingsAccountDetailPage));
            navService.RegisterViewMapping(typeof(NewSavingsAccountsViewModel), typeof(NewSavingsAccountPage));
            navService.RegisterViewMapping(typeof(ChangeSavingsAccountsViewModel), typeof(ChangeSavingsAccountPage));
            // Transfer and withdrawal each have a form page and a confirmation page, registered as
            // separate pairs.
            navService.RegisterViewMapping(typeof(TransferSavingsAccountsViewModel), typeof(TransferSavingsAccountPage));
            navService.RegisterViewMapping(typeof(TransferSavingsAccountsConfirmationViewModel), typeof(TransferSavingsAccountConfirmationPage));
            navService.RegisterViewMapping(typeof(SavingAccountSelectionViewModel), typeof(Views.CustomControls.SavingAccountSelectionPage));
            navService.RegisterViewMapping(typeof(WithdrawalSavingsAccountsViewModel), typeof(WithdrawalSavingsAccountPage));
            navService.RegisterViewMapping(typeof(WithdrawalSavingsAccountsConfirmationViewModel), typeof(WithdrawalSavingsAccountConfirmationPage));

            // GiftCard
            navService.RegisterViewMapping(typeof(ReadGiftCardViewModel), typeof(Views.ReadGiftCardPage));
            // The gift card pages are written as Views.X even though drarolix.Views is imported;
            // inside drarolix.Modules the qualifier resolves to that same namespace.
            navService.RegisterViewMapping(typeof(ReadGiftCardScannerXFViewModel), typeof(Views.ReadGiftCardScannerXFPage));
            navService.RegisterViewMapping(typeof(RedeemGiftCardViewModel), typeof(Views.RedeemGiftCardPage));
            navService.RegisterViewMapping(typeof(GiftCardsViewModel), typeof(Views.GiftCardsPage));


            // Tickets
            navService.RegisterViewMapping(typeof(TicketsViewModel), typeof(TicketsPage));
            // New ticket and ticket comments screens complete the tickets group.
            navService.RegisterViewMapping(typeof(NewCustomerServiceTicketViewModel), typeof(NewCustomerServiceTicketPage));
            navService.RegisterViewMapping(typeof(TicketsCommentsViewModel), typeof(TicketsCommentsPage));

            // ECommerce
            navService.RegisterViewMapping(typeof(ECommerceHomeViewModel), typeof(ECommerceHomePage));
            // The ECommerce group covers the home screen, the transaction list, transaction detail
            // and suppliers.
            navService.RegisterViewMapping(typeof(ECommerceTransactionsViewModel), typeof(ECommerceTransactionsPage));
            navService.RegisterViewMapping(typeof(ECommerceTransactionDetailViewModel), typeof(ECommerceTransactionDetailPage));
            navService.RegisterViewMapping(typeof(ECommerceSuppliersViewModel), typeof(ECommerceSuppliersPage));

            //Service Payment
            navService.RegisterViewMapping(typeof(ServicePaymentHomeViewModel), typeof(ServicePaymentHomePage));
            // Service payment includes single and favorite payments plus two selection control
            // pages.
            navService.RegisterViewMapping(typeof(ServicePaymentViewModel), typeof(ServicePaymentPage));
            navService.RegisterViewMapping(typeof(ServicePaymentDefinitionSelectionViewModel), typeof(Views.CustomControls.ServicePaymentDefinitionSelectionPage));
            navService.RegisterViewMapping(typeof(ServiceFavoritePaymentViewModel), typeof(ServiceFavoritePaymentPage));
            navService.RegisterViewMapping(typeof(ServicePaymentFavoriteSelectionViewModel), typeof(Views.CustomControls.ServicePaymentFavoriteSelectionPage));

            //Multiple Service Payment
            navService.RegisterViewMapping(typeof(ServiceMultipleFavoritePaymentViewModel), typeof(ServiceMultipleFavoritePaymentPage));
            // Multiple favorite payments use a list, a detail, a payment screen and a
            // multi-selection control page.
            navService.RegisterViewMapping(typeof(ServiceMultipleDetailFavoritePaymentViewModel), typeof(ServiceMultipleDetailFavoritePaymentPage));
            navService.RegisterViewMapping(typeof(ServiceMultiplePaymentFavoritePaymentViewModel), typeof(ServiceMultiplePaymentFavoritePaymentPage));
            navService.RegisterViewMapping(typeof(ServicePaymentFavoriteMultipleSelectionViewModel), typeof(Views.CustomControls.ServicePaymentFavoriteMultipleSelectionPage));

            //Survey  
            navService.RegisterViewMapping(typeof(SurveyHomeViewModel), typeof(SurveyHomePage));
            // Survey application screen, paired with the survey home screen.
            navService.RegisterViewMapping(typeof(SurveyApplicationViewModel), typeof(SurveyApplicationPage));

            //Banking account 
            navService.RegisterViewMapping(typeof(BankingAccountSelectionViewModel), typeof(Views.CustomControls.BankingAccountSelectionPage));
            // Banking accounts have a list and an edition page besides the selection control.
            navService.RegisterViewMapping(typeof(BankingAccountsViewModel), typeof(BankingAccountsPage));
            navService.RegisterViewMapping(typeof(BankingAccountEditionViewModel), typeof(BankingAccountEditionPage));

            //Terms and conditions
            navService.RegisterViewMapping(typeof(TermAndConditionsViewModel), typeof(TermAndConditionsPage));
            //Change Password
            navService.RegisterViewMapping(typeof(ChangePasswordViewModel), typeof(ChangePasswordPage));
            //About
            navService.RegisterViewMapping(typeof(AboutViewModel), typeof(AboutPage));

            //Search
            navService.RegisterViewMapping(typeof(SearchCompanyViewModel), typeof(SearchCompanyPage));

            //Loading
            navService.RegisterViewMapping(typeof(LoadingParametersViewModel), typeof(LoadingParametersPage));
            
            //Token
            navService.RegisterViewMapping(typeof(TokenActivationViewModel), typeof(TokenActivationPage));

            //Address update 
            navService.RegisterViewMapping(typeof(AddressViewModel), typeof(AddressPage));

            //Management fee 
            navService.RegisterViewMapping(typeof(ManagementFeeViewModel), typeof(ManagementFeePage));

            //Voting
            navService.RegisterViewMapping(typeof(VotingHomeViewModel), typeof(VotingHomePage));
            // Voting runs through home, process and validation screens, each with its own pair.
            navService.RegisterViewMapping(typeof(VotingProcessViewModel), typeof(VotingProcessPage));
            navService.RegisterViewMapping(typeof(VotingValidationViewModel), typeof(VotingValidationPage));

            //Agenda
            navService.RegisterViewMapping(typeof(AgendaViewModel), typeof(AgendaPage));
            // The agenda group covers home, reservation, list and cancellation screens.
            navService.RegisterViewMapping(typeof(AgendaHomeViewModel), typeof(AgendaHomePage));
            navService.RegisterViewMapping(typeof(AgendaReservationViewModel), typeof(AgendaReservationPage));
            navService.RegisterViewMapping(typeof(ListAgendaViewModel), typeof(ListAgendaPage));
            navService.RegisterViewMapping(typeof(AgendaCancellationViewModel), typeof(AgendaCancellationPage));

            //BusinessNewsDetail
            navService.RegisterViewMapping(typeof(BusinessNewsDetailViewModel), typeof(BusinessNewsDetailPage));
            //ExternalLinkDetail
            navService.RegisterViewMapping(typeof(ExternalLinkViewModel), typeof(ExternalLinkPage));


            //Person
            navService.RegisterViewMapping(typeof(PersonHomeViewModel), typeof(PersonHomePage));
            //PersonChilden
            navService.RegisterViewMapping(typeof(PersonChildrenViewModel), typeof(PersonChildrensPage));
            // PersonChildrenViewModel pairs with PersonChildrensPage, and the edition view model
            // pairs with PersonChildrenEditPage.
            navService.RegisterViewMapping(typeof(PersonChildrenEditionViewModel), typeof(PersonChildrenEditPage));

            //Sale Invoice
            navService.RegisterViewMapping(typeof(SaleInvoiceViewModel), typeof(SaleInvoicePage));

            //Beneficiary
            navService.RegisterViewMapping(typeof(CustomerBeneficiaryEditionViewModel), typeof(CustomerBeneficiaryEditPage));
            // Beneficiary edition and list pairs.
            navService.RegisterViewMapping(typeof(CustomerBeneficiaryViewModel), typeof(CustomerBeneficiaryPage));

            //Commercial Agreement
            navService.RegisterViewMapping(typeof(CommercialAgreementCategoryViewModel), typeof(CommercialAgreementCategoryPage));
            // Commercial agreements are reached through a category screen and an agreement screen.
            navService.RegisterViewMapping(typeof(CommercialAgreementViewModel), typeof(CommercialAgreementPage));

            //Files
            navService.RegisterViewMapping(typeof(FilesViewModel), typeof(FilesPage));

            //TabbedPage for Savings
            navService.RegisterViewMapping(typeof(TabbedFormInformationViewModel), typeof(TabbedFormInformationPage));
            // The savings tabbed flow has a form information page and an end page.
            navService.RegisterViewMapping(typeof(TabbedEndViewModel), typeof(TabbedEndPage));

            // The configured instance itself is registered, so TinyIoC does not construct its own
            // NavService and every resolution of INavService returns this object with all of its
            // mappings. The registration comes last, after every mapping has been added.
            tinyIoCContainer.Register<INavService, NavService>(navService);
        }
    }
}
