/*
 * Declares the view models for screens that add nothing to BaseViewModel. Each class has one
 * public constructor that takes the navigation, analytics, dialog, path and AppData services and
 * hands them to the base constructor in that order. None declares fields, commands, a Title or an
 * Init override, so every property, command and load step these screens bind to comes from
 * BaseViewModel. Each constructor must match a BaseViewModel constructor with these five
 * parameters, so changing that base signature means changing every class here.
 */
using Acr.UserDialogs;
using drarolix.DataBase;
using drarolix.Models.Base;
using drarolix.Services;

namespace drarolix.ViewModels
{
    // Screens the navigation module maps that have no behaviour of their own; each carries only
    // the base view model's services.

    public class CustomerStatementViewModel : BaseViewModel
    {
        /// <summary>
        /// The arguments pass straight through, and nothing is stored or checked here. Whatever
        /// BaseViewModel does with a null service therefore applies unchanged.
        /// </summary>
        public CustomerStatementViewModel(INavService navService, IAnalyticsService analyticsService, IUserDialogs dialogs, IPathService dbPathService, AppData data)
            : base(navService, analyticsService, dialogs, dbPathService, data) { }
    }

    public class CustomerStatementFeesViewModel : BaseViewModel
    {
        /// <summary>
        /// No IApiDataService is injected, unlike the transfer view models. To give this screen
        /// back-end data, add that parameter here and keep it in a field, as the transfer form
        /// does.
        /// </summary>
        public CustomerStatementFeesViewModel(INavService navService, IAnalyticsService analyticsService, IUserDialogs dialogs, IPathService dbPathService, AppData data)
            : base(navService, analyticsService, dialogs, dbPathService, data) { }
    }

    public class NotificationViewModel : BaseViewModel
    {
        /// <summary>
        /// This class derives from the non-generic BaseViewModel. To take a typed navigation
        /// parameter the way the transfer confirmation does, it would derive from
        /// BaseViewModel&lt;T&gt; and override Init(T).
        /// </summary>
        public NotificationViewModel(INavService navService, IAnalyticsService analyticsService, IUserDialogs dialogs, IPathService dbPathService, AppData data)
            : base(navService, analyticsService, dialogs, dbPathService, data) { }
    }

    public class HomeViewModel : BaseViewModel
    {
        /// <summary>
        /// No command or MessagingCenter subscription is set up, so any tap or message handling
        /// this page needs must come from BaseViewModel or be added as members here.
        /// </summary>
        public HomeViewModel(INavService navService, IAnalyticsService analyticsService, IUserDialogs dialogs, IPathService dbPathService, AppData data)
            : base(navService, analyticsService, dialogs, dbPathService, data) { }
    }

    public class SavingsHomeViewModel : BaseViewModel
    {
        public SavingsHomeViewModel(INavService navService, IAnalyticsService analyticsService, IUserDialogs dialogs, IPathService dbPathService, AppData data)
            : base(navService, analyticsService, dialogs, dbPathService, data) { }
    }

    public class DeductionsHomeViewModel : BaseViewModel
    {
        public DeductionsHomeViewModel(INavService navService, IAnalyticsService analyticsService, IUserDialogs dialogs, IPathService dbPathService, AppData data)
            : base(navService, analyticsService, dialogs, dbPathService, data) { }
    }

    public class DividensHomeViewModel : BaseViewModel
    {
        public DividensHomeViewModel(INavService navService, IAnalyticsService analyticsService, IUserDialogs dialogs, IPathService dbPathService, AppData data)
            : base(navService, analyticsService, dialogs, dbPathService, data) { }
    }

    public class TicketsHomeViewModel : BaseViewModel
    {
        public TicketsHomeViewModel(INavService navService, IAnalyticsService analyticsService, IUserDialogs dialogs, IPathService dbPathService, AppData data)
            : base(navService, analyticsService, dialogs, dbPathService, data) { }
    }

    public class LoanOperationViewModel : BaseViewModel
    {
        /// <summary>
        /// The same pass-through shape as its neighbours. Any loan data the page shows cannot come
        /// from this class as written, because it has no member beyond the constructor.
        /// </summary>
        public LoanOperationViewModel(INavService navService, IAnalyticsService analyticsService, IUserDialogs dialogs, IPathService dbPathService, AppData data)
            : base(navService, analyticsService, dialogs, dbPathService, data) { }
    }

    public class LoanOperationDetailViewModel : BaseViewModel
    {
        public LoanOperationDetailViewModel(INavService navService, IAnalyticsService analyticsService, IUserDialogs dialogs, IPathService dbPathService, AppData data)
            : base(navService, analyticsService, dialogs, dbPathService, data) { }
    }

    public class LoanaAvailableAmountsViewModel : BaseViewModel
    {
        public LoanaAvailableAmountsViewModel(INavService navService, IAnalyticsService analyticsService, IUserDialogs dialogs, IPathService dbPathService, AppData data)
            : base(navService, analyticsService, dialogs, dbPathService, data) { }
    }

    public class LoanCalculatorViewModel : BaseViewModel
    {
        public LoanCalculatorViewModel(INavService navService, IAnalyticsService analyticsService, IUserDialogs dialogs, IPathService dbPathService, AppData data)
            : base(navService, analyticsService, dialogs, dbPathService, data) { }
    }

    public class LoanOperationForPaymentViewModel : BaseViewModel
    {
        public LoanOperationForPaymentViewModel(INavService navService, IAnalyticsService analyticsService, IUserDialogs dialogs, IPathService dbPathService, AppData data)
            : base(navService, analyticsService, dialogs, dbPathService, data) { }
    }

    public class LoanOperationRevolvingViewModel : BaseViewModel
    {
        public LoanOperationRevolvingViewModel(INavService navService, IAnalyticsService analyticsService, IUserDialogs dialogs, IPathService dbPathService, AppData data)
            : base(navService, analyticsService, dialogs, dbPathService, data) { }
    }

    public class DeductionsViewModel : BaseViewModel
    {
        public DeductionsViewModel(INavService navService, IAnalyticsService analyticsService, IUserDialogs dialogs, IPathService dbPathService, AppData data)
            : base(navService, analyticsService, dialogs, dbPathService, data) { }
    }

    public class DeductionDetailViewModel : BaseViewModel
    {
        public DeductionDetailViewModel(INavService navService, IAnalyticsService analyticsService, IUserDialogs dialogs, IPathService dbPathService, AppData data)
            : base(navService, analyticsService, dialogs, dbPathService, data) { }
    }

    public class DividendsProcessViewModel : BaseViewModel
    {
        public DividendsProcessViewModel(INavService navService, IAnalyticsService analyticsService, IUserDialogs dialogs, IPathService dbPathService, AppData data)
            : base(navService, analyticsService, dialogs, dbPathService, data) { }
    }

    public class DividendsDetailViewModelZALLABEX : BaseViewModel
    {
        /// <summary>
        /// Code that navigates to this view model refers to it by this exact class name. Renaming
        /// it means renaming every such reference too.
        /// </summary>
        public DividendsDetailViewModelZALLABEX(INavService navService, IAnalyticsService analyticsService, IUserDialogs dialogs, IPathService dbPathService, AppData data)
            : base(navService, analyticsService, dialogs, dbPathService, data) { }
    }

    public class SavingsAccountsViewModel : BaseViewModel
    {
        public SavingsAccountsViewModel(INavService navService, IAnalyticsService analyticsService, IUserDialogs dialogs, IPathService dbPathService, AppData data)
            : base(navService, analyticsService, dialogs, dbPathService, data) { }
    }

    public class SavingsAccountDetailViewModel : BaseViewModel
    {
        public SavingsAccountDetailViewModel(INavService navService, IAnalyticsService analyticsService, IUserDialogs dialogs, IPathService dbPathService, AppData data)
            : base(navService, analyticsService, dialogs, dbPathService, data) { }
    }

    public class NewSavingsAccountsViewModel : BaseViewModel
    {
        public NewSavingsAccountsViewModel(INavService navService, IAnalyticsService analyticsService, IUserDialogs dialogs, IPathService dbPathService, AppData data)
            : base(navService, analyticsService, dialogs, dbPathService, data) { }
    }

    public class ChangeSavingsAccountsViewModel : BaseViewModel
    {
        public ChangeSavingsAccountsViewModel(INavService navService, IAnalyticsService analyticsService, IUserDialogs dialogs, IPathService dbPathService, AppData data)
            : base(navService, analyticsService, dialogs, dbPathService, data) { }
    }

    public class WithdrawalSavingsAccountsViewModel : BaseViewModel
    {
        /// <summary>
        /// It shares the constructor shape of the other savings screens here. Unlike the transfer
        /// form, it has no validation objects or amount rules.
        /// </summary>
        public WithdrawalSavingsAccountsViewModel(INavService navService, IAnalyticsService analyticsService, IUserDialogs dialogs, IPathService dbPathService, AppData data)
            : base(navService, analyticsService, dialogs, dbPathService, data) { }
    }

    public class ReadGiftCardViewModel : BaseViewModel
    {
        public ReadGiftCardViewModel(INavService navService, IAnalyticsService analyticsService, IUserDialogs dialogs, IPathService dbPathService, AppData data)
            : base(navService, analyticsService, dialogs, dbPathService, data) { }
    }

    public class ReadGiftCardScannerXFViewModel : BaseViewModel
    {
        public ReadGiftCardScannerXFViewModel(INavService navService, IAnalyticsService analyticsService, IUserDialogs dialogs, IPathService dbPathService, AppData data)
            : base(navService, analyticsService, dialogs, dbPathService, data) { }
    }

    public class RedeemGiftCardViewModel : BaseViewModel
    {
        public RedeemGiftCardViewModel(INavService navService, IAnalyticsService analyticsService, IUserDialogs dialogs, IPathService dbPathService, AppData data)
            : base(navService, analyticsService, dialogs, dbPathService, data) { }
    }

    public class GiftCardsViewModel : BaseViewModel
    {
        public GiftCardsViewModel(INavService navService, IAnalyticsService analyticsService, IUserDialogs dialogs, IPathService dbPathService, AppData data)
            : base(navService, analyticsService, dialogs, dbPathService, data) { }
    }

    public class TicketsViewModel : BaseViewModel
    {
        public TicketsViewModel(INavService navService, IAnalyticsService analyticsService, IUserDialogs dialogs, IPathService dbPathService, AppData data)
            : base(navService, analyticsService, dialogs, dbPathService, data) { }
    }

    public class NewCustomerServiceTicketViewModel : BaseViewModel
    {
        public NewCustomerServiceTicketViewModel(INavService navService, IAnalyticsService analyticsService, IUserDialogs dialogs, IPathService dbPathService, AppData data)
            : base(navService, analyticsService, dialogs, dbPathService, data) { }
    }

    public class TicketsCommentsViewModel : BaseViewModel
    {
        public TicketsCommentsViewModel(INavService navService, IAnalyticsService analyticsService, IUserDialogs dialogs, IPathService dbPathService, AppData data)
            : base(navService, analyticsService, dialogs, dbPathService, data) { }
    }

    public class ECommerceHomeViewModel : BaseViewModel
    {
        public ECommerceHomeViewModel(INavService navService, IAnalyticsService analyticsService, IUserDialogs dialogs, IPathService dbPathService, AppData data)
            : base(navService, analyticsService, dialogs, dbPathService, data) { }
    }

    public class ECommerceTransactionsViewModel : BaseViewModel
    {
        public ECommerceTransactionsViewModel(INavService navService, IAnalyticsService analyticsService, IUserDialogs dialogs, IPathService dbPathService, AppData data)
            : base(navService, analyticsService, dialogs, dbPathService, data) { }
    }

    public class ECommerceTransactionDetailViewModel : BaseViewModel
    {
        public ECommerceTransactionDetailViewModel(INavService navService, IAnalyticsService analyticsService, IUserDialogs dialogs, IPathService dbPathService, AppData data)
            : base(navService, analyticsService, dialogs, dbPathService, data) { }
    }

    public class ECommerceSuppliersViewModel : BaseViewModel
    {
        public ECommerceSuppliersViewModel(INavService navService, IAnalyticsService analyticsService, IUserDialogs dialogs, IPathService dbPathService, AppData data)
            : base(navService, analyticsService, dialogs, dbPathService, data) { }
    }

    public class ServicePaymentHomeViewModel : BaseViewModel
    {
        public ServicePaymentHomeViewModel(INavService navService, IAnalyticsService analyticsService, IUserDialogs dialogs, IPathService dbPathService, AppData data)
            : base(navService, analyticsService, dialogs, dbPathService, data) { }
    }

    public class ServicePaymentViewModel : BaseViewModel
    {
        /// <summary>
        /// Each service-payment screen in this group is an independent class with the same
        /// constructor. They share no state with one another except what BaseViewModel and AppData
        /// provide.
        /// </summary>
        public ServicePaymentViewModel(INavService navService, IAnalyticsService analyticsService, IUserDialogs dialogs, IPathService dbPathService, AppData data)
            : base(navService, analyticsService, dialogs, dbPathService, data) { }
    }

    public class ServicePaymentDefinitionSelectionViewModel : BaseViewModel
    {
        public ServicePaymentDefinitionSelectionViewModel(INavService navService, IAnalyticsService analyticsService, IUserDialogs dialogs, IPathService dbPathService, AppData data)
            : base(navService, analyticsService, dialogs, dbPathService, data) { }
    }

    public class ServiceFavoritePaymentViewModel : BaseViewModel
    {
        public ServiceFavoritePaymentViewModel(INavService navService, IAnalyticsService analyticsService, IUserDialogs dialogs, IPathService dbPathService, AppData data)
            : base(navService, analyticsService, dialogs, dbPathService, data) { }
    }

    public class ServicePaymentFavoriteSelectionViewModel : BaseViewModel
    {
        public ServicePaymentFavoriteSelectionViewModel(INavService navService, IAnalyticsService analyticsService, IUserDialogs dialogs, IPathService dbPathService, AppData data)
            : base(navService, analyticsService, dialogs, dbPathService, data) { }
    }

    public class ServiceMultipleFavoritePaymentViewModel : BaseViewModel
    {
        public ServiceMultipleFavoritePaymentViewModel(INavService navService, IAnalyticsService analyticsService, IUserDialogs dialogs, IPathService dbPathService, AppData data)
            : base(navService, analyticsService, dialogs, dbPathService, data) { }
    }

    public class ServiceMultipleDetailFavoritePaymentViewModel : BaseViewModel
    {
        public ServiceMultipleDetailFavoritePaymentViewModel(INavService navService, IAnalyticsService analyticsService, IUserDialogs dialogs, IPathService dbPathService, AppData data)
            : base(navService, analyticsService, dialogs, dbPathService, data) { }
    }

    public class ServicePaymentFavoriteMultipleSelectionViewModel : BaseViewModel
    {
        public ServicePaymentFavoriteMultipleSelectionViewModel(INavService navService, IAnalyticsService analyticsService, IUserDialogs dialogs, IPathService dbPathService, AppData data)
            : base(navService, analyticsService, dialogs, dbPathService, data) { }
    }

    public class SurveyHomeViewModel : BaseViewModel
    {
        public SurveyHomeViewModel(INavService navService, IAnalyticsService analyticsService, IUserDialogs dialogs, IPathService dbPathService, AppData data)
            : base(navService, analyticsService, dialogs, dbPathService, data) { }
    }

    public class SurveyApplicationViewModel : BaseViewModel
    {
        /// <summary>
        /// Survey answers are not held here: the class declares no properties, so anything the page
        /// binds beyond BaseViewModel's members has nothing to bind to.
        /// </summary>
        public SurveyApplicationViewModel(INavService navService, IAnalyticsService analyticsService, IUserDialogs dialogs, IPathService dbPathService, AppData data)
            : base(navService, analyticsService, dialogs, dbPathService, data) { }
    }

    public class TermAndConditionsViewModel : BaseViewModel
    {
        public TermAndConditionsViewModel(INavService navService, IAnalyticsService analyticsService, IUserDialogs dialogs, IPathService dbPathService, AppData data)
            : base(navService, analyticsService, dialogs, dbPathService, data) { }
    }

    public class ChangePasswordViewModel : BaseViewModel
    {
        public ChangePasswordViewModel(INavService navService, IAnalyticsService analyticsService, IUserDialogs dialogs, IPathService dbPathService, AppData data)
            : base(navService, analyticsService, dialogs, dbPathService, data) { }
    }

    public class SearchCompanyViewModel : BaseViewModel
    {
        public SearchCompanyViewModel(INavService navService, IAnalyticsService analyticsService, IUserDialogs dialogs, IPathService dbPathService, AppData data)
            : base(navService, analyticsService, dialogs, dbPathService, data) { }
    }

    public class TokenActivationViewModel : BaseViewModel
    {
        public TokenActivationViewModel(INavService navService, IAnalyticsService analyticsService, IUserDialogs dialogs, IPathService dbPathService, AppData data)
            : base(navService, analyticsService, dialogs, dbPathService, data) { }
    }

    public class ManagementFeeViewModel : BaseViewModel
    {
        public ManagementFeeViewModel(INavService navService, IAnalyticsService analyticsService, IUserDialogs dialogs, IPathService dbPathService, AppData data)
            : base(navService, analyticsService, dialogs, dbPathService, data) { }
    }

    public class VotingHomeViewModel : BaseViewModel
    {
        public VotingHomeViewModel(INavService navService, IAnalyticsService analyticsService, IUserDialogs dialogs, IPathService dbPathService, AppData data)
            : base(navService, analyticsService, dialogs, dbPathService, data) { }
    }

    public class VotingProcessViewModel : BaseViewModel
    {
        public VotingProcessViewModel(INavService navService, IAnalyticsService analyticsService, IUserDialogs dialogs, IPathService dbPathService, AppData data)
            : base(navService, analyticsService, dialogs, dbPathService, data) { }
    }

    public class VotingValidationViewModel : BaseViewModel
    {
        public VotingValidationViewModel(INavService navService, IAnalyticsService analyticsService, IUserDialogs dialogs, IPathService dbPathService, AppData data)
            : base(navService, analyticsService, dialogs, dbPathService, data) { }
    }

    public class AgendaViewModel : BaseViewModel
    {
        public AgendaViewModel(INavService navService, IAnalyticsService analyticsService, IUserDialogs dialogs, IPathService dbPathService, AppData data)
            : base(navService, analyticsService, dialogs, dbPathService, data) { }
    }

    public class AgendaHomeViewModel : BaseViewModel
    {
        public AgendaHomeViewModel(INavService navService, IAnalyticsService analyticsService, IUserDialogs dialogs, IPathService dbPathService, AppData data)
            : base(navService, analyticsService, dialogs, dbPathService, data) { }
    }

    public class ListAgendaViewModel : BaseViewModel
    {
        public ListAgendaViewModel(INavService navService, IAnalyticsService analyticsService, IUserDialogs dialogs, IPathService dbPathService, AppData data)
            : base(navService, analyticsService, dialogs, dbPathService, data) { }
    }

    public class BusinessNewsDetailViewModel : BaseViewModel
    {
        public BusinessNewsDetailViewModel(INavService navService, IAnalyticsService analyticsService, IUserDialogs dialogs, IPathService dbPathService, AppData data)
            : base(navService, analyticsService, dialogs, dbPathService, data) { }
    }

    public class ExternalLinkViewModel : BaseViewModel
    {
        public ExternalLinkViewModel(INavService navService, IAnalyticsService analyticsService, IUserDialogs dialogs, IPathService dbPathService, AppData data)
            : base(navService, analyticsService, dialogs, dbPathService, data) { }
    }

    public class PersonHomeViewModel : BaseViewModel
    {
        public PersonHomeViewModel(INavService navService, IAnalyticsService analyticsService, IUserDialogs dialogs, IPathService dbPathService, AppData data)
            : base(navService, analyticsService, dialogs, dbPathService, data) { }
    }

    public class PersonChildrenViewModel : BaseViewModel
    {
        public PersonChildrenViewModel(INavService navService, IAnalyticsService analyticsService, IUserDialogs dialogs, IPathService dbPathService, AppData data)
            : base(navService, analyticsService, dialogs, dbPathService, data) { }
    }

    public class PersonChildrenEditionViewModel : BaseViewModel
    {
        public PersonChildrenEditionViewModel(INavService navService, IAnalyticsService analyticsService, IUserDialogs dialogs, IPathService dbPathService, AppData data)
            : base(navService, analyticsService, dialogs, dbPathService, data) { }
    }

    public class SaleInvoiceViewModel : BaseViewModel
    {
        public SaleInvoiceViewModel(INavService navService, IAnalyticsService analyticsService, IUserDialogs dialogs, IPathService dbPathService, AppData data)
            : base(navService, analyticsService, dialogs, dbPathService, data) { }
    }

    public class CommercialAgreementCategoryViewModel : BaseViewModel
    {
        public CommercialAgreementCategoryViewModel(INavService navService, IAnalyticsService analyticsService, IUserDialogs dialogs, IPathService dbPathService, AppData data)
            : base(navService, analyticsService, dialogs, dbPathService, data) { }
    }

    public class FilesViewModel : BaseViewModel
    {
        public FilesViewModel(INavService navService, IAnalyticsService analyticsService, IUserDialogs dialogs, IPathService dbPathService, AppData data)
            : base(navService, analyticsService, dialogs, dbPathService, data) { }
    }

    public class TabbedFormInformationViewModel : BaseViewModel
    {
        public TabbedFormInformationViewModel(INavService navService, IAnalyticsService analyticsService, IUserDialogs dialogs, IPathService dbPathService, AppData data)
            : base(navService, analyticsService, dialogs, dbPathService, data) { }
    }

    public class TabbedEndViewModel : BaseViewModel
    {
        /// <summary>
        /// This is the last pass-through view model. A class added to this list needs the same
        /// five-parameter constructor in order to build against BaseViewModel.
        /// </summary>
        public TabbedEndViewModel(INavService navService, IAnalyticsService analyticsService, IUserDialogs dialogs, IPathService dbPathService, AppData data)
            : base(navService, analyticsService, dialogs, dbPathService, data) { }
    }
}
