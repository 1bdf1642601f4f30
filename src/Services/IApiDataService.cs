/*
 * Declares the app's asynchronous calls to a remote service, grouped by area: news, login,
 * savings, deductions, loans, customer data, transactions, tickets, payments, surveys, dividends,
 * agenda and more. Each method takes one request object, or none, and returns a Task of a typed
 * response. Many calls accept only the shared BaseRequest type, and several areas reuse a single
 * request or response type across all of their calls. BaseUri can be both read and set, so the
 * service address can change at run time. No member takes a cancellation token, so a caller cannot
 * abort a call through this contract.
 */
using drarolix.Models.Base;
using drarolix.Models.Request;
using drarolix.Models.Response;
using System;
using System.Net.Http;
using System.Threading.Tasks;
using static System.Net.Mime.MediaTypeNames;

namespace drarolix.Services
{
	public interface IApiDataService
	{
		Uri BaseUri { set; get; }

		#region News

		/// <summary>
		/// This is one of only three calls with no parameter at all. GetNewsAsync and
		/// GetCarouselNewsAsync take just a plain integer app version id rather than a request
		/// object.
		/// </summary>
		Task<AppInfoResponse> GetAppParametersAsync();
		Task<NewsResponse> GetNewsAsync(int AppVersionID);
		Task<NewsResponse> GetCarouselNewsAsync(int AppVersionID);

		/// <summary>
		/// Unlike the two list calls above, the detail call carries a NewsAppRequest and has no
		/// Async suffix, though it still returns a Task.
		/// </summary>
		Task<NewsResponse> GetNewsDetail(NewsAppRequest request);
		#endregion

		#region Login
		/// <summary>
		/// DoLogin gets its own LoginAppResponse. RecoverPassword takes the same LoginAppRequest
		/// but returns only a BaseAppResponse.
		/// </summary>
		Task<LoginAppResponse> DoLogin(LoginAppRequest request);
		Task<BaseAppResponse> RecoverPassword(LoginAppRequest request);
		Task<SaleAppResponse> SaleInvoice(SaleAppRequest request);
		Task<BaseAppResponse> ChangePassword(ChangePasswordAppRequest request);
		Task<PasswordPolicyAppResponse> GetPasswordPolicy(BaseRequest request);

		Task<MenuAppCategoriesResponse> GetMenuCategoriesAvailable(BaseRequest request);
		Task<MenuAppCategoriesResponse> GetMenuCategoryItems(MenuAppRequest request);

        /// <summary>
        /// Token generation and activation share TokenActivationAppRequest. Only generation returns
        /// its own response type, while activation returns a BaseAppResponse.
        /// </summary>
        Task<TokenActivationAppResponse> GenerateGartelinToken(TokenActivationAppRequest request);
        Task<BaseAppResponse> GartelinTokenActivation(TokenActivationAppRequest request);
        #endregion

        #region Savings
        Task<SavingsAccountAppResponse> GetCustomerSavings(BaseRequest request);
		Task<SavingHistoryAppResponse> GetCustomerSavingHistory(SavingHistoryAppRequest request);
		Task<CustomerPeriodicityAppResponse> GetCustomerPeriodicity(BaseRequest request);

		Task<SavingsAccountTypeAppResponse> GetSavingsAccountTypeList(BaseRequest request);


		Task<CreateAccountAppResponse> CreateSavingAccountPlan(CreateAccountAppRequest request);
		Task<BaseAppResponse> UpdateSavingsAccount(UpdateAccountAppRequest request);

		/// <summary>
		/// Gift card search and listing, and GiftCardRedeem below, all use GiftCardRedeemAppRequest
		/// and GiftCardRedeemAppResponse.
		/// </summary>
		Task<GiftCardRedeemAppResponse> SearchGiftCard(GiftCardRedeemAppRequest request);
		Task<GiftCardRedeemAppResponse> GetCustomerGiftCards(GiftCardRedeemAppRequest request);
		Task<BaseAppResponse> TransferSavingsAccountAmount(TransferAccountAppRequest request);

		Task<DataPaymentModeAppResponse> LoadPaymentModes(DataPaymentModeAppRequest request);
	
		/// <summary>
		/// Loading accounts and CreateUpdateBankingAccount share BankingAccountAppRequest and
		/// BankingAccountAppResponse, so one request type serves both reading and writing.
		/// </summary>
		Task<BankingAccountAppResponse> LoadBankingAccounts(BankingAccountAppRequest request);

		/// <summary>
		/// Both savings calculations take SavingsCalculationAppRequest and return
		/// CalculateSavingsAppResponse, so one request object can feed either call.
		/// </summary>
		Task<CalculateSavingsAppResponse> CalculateAvailableAmountAndTaxes(SavingsCalculationAppRequest request);
		Task<CalculateSavingsAppResponse> CalculateSavingsWithdrawalPolicies(SavingsCalculationAppRequest request);

		/// <summary>
		/// This is the only savings withdrawal call, and its parameter is named after its request
		/// type rather than the usual request.
		/// </summary>
		Task<WithdrawalAccountAppResponse> WithdrawalSavingsAccountAmountV2(WithdrawalAccountAppRequest withdrawalAccountAppRequest);
        Task<BankingAccountAppResponse> CreateUpdateBankingAccount(BankingAccountAppRequest request);

        Task<GiftCardRedeemAppResponse> GiftCardRedeem(GiftCardRedeemAppRequest request);

        #endregion

        #region Deductions
        Task<DeductionsAppResponse> GetProcessDeductions(BaseRequest request);
		Task<DeductionsDetailAppResponse> GetProcessDeductionDetail(ProcessDeductionAppRequest request);

		Task<TermAndConditionsAppResponse> CheckTermAndConditionsLastVersionAccomplish(BaseRequest request);
		Task<BaseAppResponse> ProcessTermAndConditionAccomplish(TermAndConditionsAppRequest request);
		#endregion

		#region Loanas
		Task<LoansAppResponse> GetLoanOperations(LoanOperationsAppRequest request);
		Task<LoanTransactionAppResponse> GetLoanOperationHistory(LoanTransactionAppRequest request);

		/// <summary>
		/// Takes the history request type LoanTransactionAppRequest, yet returns LoansAppResponse,
		/// the same type as GetLoanOperations.
		/// </summary>
		Task<LoansAppResponse> LoanOperationActions(LoanTransactionAppRequest request);

		Task<LoanaAvailableAmountAppResponse> GetLoanaAvailableAmount(BaseRequest request);
		Task<BaseAppResponse> UpdateLoanaRefund(UpdateLoanPaymentAppRequest request);

		Task<CreateLoanApplicationAppResponse> CreateLoanaApplication(CreateLoanApplicationAppRequest request);
		/// <summary>
		/// Evaluating and approving a loan application both use LoanApplicationAppRequest and
		/// LoanApplicationAppResponse.
		/// </summary>
		Task<LoanApplicationAppResponse> EvaluateLoanApplicationCreditRules(LoanApplicationAppRequest request);
		Task<LoanaCalculateTermAppResponse> CalculateLoanTerm(LoanaCalculateTermAppRequest vloLoanaCalculateTermAppRequest);
		Task<LoanApplicationPaymentModeAppResponse> SaveLoanApplicationPaymentMode(LoanApplicationPaymentModeAppRequest request);
		Task<LoanApplicationAppResponse> ApproveLoanApplication(LoanApplicationAppRequest request);
		#endregion

		#region Customer Information
		Task<PersonInformationAppResponse> GetCustomerPersonInfo(BaseRequest request);
		Task<BaseAppResponse> UpdateCustomerPersonInfo(UpdateCustomerInformationAppRequest request);
		Task<PersonInformationAppResponse> GetCustomerPhoto(BaseRequest request);
		/// <summary>
		/// Customer children use a dedicated request and response pair, while the personal info and
		/// photo calls above need only a BaseRequest.
		/// </summary>
		Task<PersonChildrenAppResponse> CustomerChildrens(PersonChildrenAppRequest request);
		Task<CustomerUpdateCampaignAppResponse> GetCustomerLastDateUpdate(CustomerUpdateCampaignAppRequest request);
		Task<CustomerUpdateCampaignAppResponse> InsertDataForCustomerUpdateCampaignDetail(CustomerUpdateCampaignAppRequest request);
       
		#endregion

		#region Transactions
		/// <summary>
		/// The regular and PDF statements take and return the same types, so the result type does
		/// not tell the two apart.
		/// </summary>
		Task<CustomerStatementAppResponse> GetCustomerStatement(CustomerStatementAppRequest request);
		Task<CustomerStatementAppResponse> GetCustomerPDFStatement(CustomerStatementAppRequest request);
		Task<GeneralCustomerTransactionsAppResponse> GetGeneralTransactions(BaseRequest request);

		
		/// <summary>
		/// Fetching, authorizing and rejecting B2B transactions all use
		/// CustomerTransactionsB2BAppRequest and CustomerTransactionsB2BAppResponse.
		/// </summary>
		Task<CustomerTransactionsB2BAppResponse> GetB2BCustomerTransactions(CustomerTransactionsB2BAppRequest request);
		Task<CustomerTransactionsB2BAppResponse> AuthorizeB2BCustomerTransactions(CustomerTransactionsB2BAppRequest request);
		Task<CustomerTransactionsB2BAppResponse> RejectB2BCustomerTransactions(CustomerTransactionsB2BAppRequest request);
		#endregion

		#region Service Tickets
		/// <summary>
		/// Every ticket call except creation returns CustomerServiceTicketAppResponse. The two
		/// listing calls take only a BaseRequest, while closing and the comment calls take
		/// CustomerServiceTicketAppRequest.
		/// </summary>
		Task<CustomerServiceTicketAppResponse> GetCustomerServiceTypes(BaseRequest request);
		Task<CustomerServiceTicketAppResponse> GetCustomerServiceTickets(BaseRequest request);

		Task<CustomerServiceTicketAppResponse> CloseCustomerServiceTicket(CustomerServiceTicketAppRequest request);
		Task<CustomerServiceTicketAppResponse> AddCustomerServiceTickerComment(CustomerServiceTicketAppRequest request);
		Task<CustomerServiceTicketAppResponse> GetCustomerServiceTicketComments(CustomerServiceTicketAppRequest request);

		Task<BaseAppResponse> CreateCustomerServiceTicket(CreateServiceTicketAppRequest request);
		#endregion

		#region Generic
		Task<AppInfoResponse> SearchGenericApp(AppInfoRequest request);
		/// <summary>
		/// Takes no request, so the status can be checked without building any request object.
		/// </summary>
		Task<AppStatusResponse> CheckOnlineStatus();

		#endregion

		#region Notifications
		Task<CustomerNotificationResponse> GetCustomerNotification(BaseRequest request);
		Task<BaseAppResponse> UpdateCustomerNotification(UpdateNotificationAppRequest request);
		#endregion

		#region Public Service Payment
		Task<PublicServicePaymentAppResponse> GetServicePaymentDefinitions(BaseRequest request);
		Task<PublicServicePaymentAppResponse> GetPendingVouchers(PublicServicePaymentAppRequest request);
		/// <summary>
		/// This CalculateLoanPayment belongs to public service payments. It takes a
		/// PublicServicePaymentAppRequest and is separate from the LoanAction value of the same
		/// name.
		/// </summary>
		Task<PublicServicePaymentAppResponse> CalculateLoanPayment(PublicServicePaymentAppRequest request);
		Task<PublicServicePaymentAppResponse> ProcessPayment(PublicServicePaymentAppRequest request);
		Task<PublicServicePaymentAppResponse> GetServicePaymentAdditionalData(PublicServicePaymentAppRequest request);
		#endregion

		#region Survey
		Task<SurveyAppResponse> GetSurveyDefinition(SurveyAppRequest request);
		Task<SurveyAppResponse> GetSurveyQuestions(SurveyAppRequest request);
		Task<SurveyAppResponse> ProcessSurvey(SurveyAppRequest request);

		#endregion

		/// <summary>
		/// Sits outside the Notifications region, yet returns the same CustomerNotificationResponse
		/// as GetCustomerNotification and takes only a BaseRequest.
		/// </summary>
		Task<CustomerNotificationResponse> GetCustomerNotificationUnreadedCount(BaseRequest request);

		#region Dividends
		/// <summary>
		/// All dividend calls return DividendsAppResponse. The customer list needs only a
		/// BaseRequest, while the detail and general info calls take DividendsAppRequest.
		/// </summary>
		Task<DividendsAppResponse> GetCustomerDividends(BaseRequest request);
		Task<DividendsAppResponse> GetCustomerDividendsDetailInfo(DividendsAppRequest request);
		Task<DividendsAppResponse> GetDividendsGeneralInfo(DividendsAppRequest request);
        #endregion



        #region B2B
        Task<SupplierRelationshipAppResponse> B2BSupplierRelationship(BaseRequest request);
        #endregion
        Task<CustomerBenefitHistoryAppResponse> BenefitHistory(BaseRequest request);
        /// <summary>
        /// A single method serves the whole fee area through FeeManagementAppRequest, with no
        /// separate call for each operation.
        /// </summary>
        Task<FeeManagementAppResponse> FeeManagement(FeeManagementAppRequest request);

        #region CommercialAgreements
        Task<CommercialAgreementAppResponse> GetCommercialAgreementCoupons(BaseRequest request);
        Task<CommercialAgreementAppResponse> GetCommercialAgreementCategories(BaseRequest request);
        #endregion

        #region Committees
        Task<CommitteesAppResponse> GetCustomerCommittee(CommitteesAppRequest request);
        #endregion

        #region Voting
        /// <summary>
        /// A single method serves the whole voting area through VotingAppRequest and
        /// VotingAppResponse.
        /// </summary>
        Task<VotingAppResponse> Voting(VotingAppRequest request);
        #endregion

        #region Files
        Task<FilesAppResponse> GetFiles(BaseRequest request);
        #endregion

        #region Address
        /// <summary>
        /// A single method serves the whole address area through AddressAppRequest and
        /// AddressAppResponse.
        /// </summary>
        Task<AddressAppResponse> AddressOperations(AddressAppRequest request);

        #endregion

        #region Agenda
        /// <summary>
        /// Most agenda calls take AgendaAppRequest. The template lookup uses
        /// TemplateAgendaAppRequest, and the three calls that insert or update a customer use
        /// AgendaCustomerRequest.
        /// </summary>
        Task<AgendaTemplateResponse> GetAgendaTemplate(TemplateAgendaAppRequest request);

        Task<AgendaResponse> GetAgenda(AgendaAppRequest request);

        Task<AgendaSiteResponse> GetSite(AgendaAppRequest request);

        Task<AgendaServiceTypeResponse> GetServiceType(AgendaAppRequest request);

		Task<AgendaProfessionalResponse> GetProfessional(AgendaAppRequest request);

		Task<AgendaCancellationReasonResponse> GetCancellationReason(AgendaAppRequest request);

		/// <summary>
		/// Booking, wait-listing and updating a customer all return AgendaResponse, the same type
		/// as GetAgenda and GetAgendasByCustomer.
		/// </summary>
		Task<AgendaResponse> InsertCustomerOnAgenda(AgendaCustomerRequest request);

		Task<AgendaResponse> InsertCustomerOnWaitingList(AgendaCustomerRequest request);

		Task<AgendaResponse> GetAgendasByCustomer(AgendaAppRequest request);

		Task<AgendaResponse> UpdateCustomerOnAgenda(AgendaCustomerRequest request);

        #endregion

        #region Business News

        /// <summary>
        /// The list and detail calls share BusinessNewsRequest and BusinessNewsResponse.
        /// </summary>
        Task<BusinessNewsResponse> GetBusinessNews(BusinessNewsRequest request);

        Task<BusinessNewsResponse> GetBusinessNewsDetail(BusinessNewsRequest request);

        #endregion
        #region External Link
		Task<ExternalLinkResponse> GetExternalLinks(ExternalLinkRequest request);
        #endregion
        #region Customer Beneficiaries
        Task<CustomerBeneficiaryAppResponse> CustomerBeneficiaries(CustomerBeneficiaryAppRequest request);
        #endregion

        #region Promotions
        Task<PromotionAppResponse> GetCustomerPromotions(PromotionAppRequest request);
        #endregion

        #region Currency Exchange
        /// <summary>
        /// Takes no request at all, like GetAppParametersAsync and CheckOnlineStatus.
        /// </summary>
        Task<CurrencyExchangeResponse> GetCurrencyExchange();
		#endregion
	}
}
