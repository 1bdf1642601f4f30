/*
 * Turns each typed service call into an HTTP POST: every public method names an area and a
 * response type and hands its request to Post, which stamps the session tag with the app version,
 * customer and user, derives the endpoint from the calling method's own name, and passes the
 * result to the requests service resolved at construction. Because the endpoint comes from the C#
 * method name, renaming a method changes the URL it posts to. Several methods share request and
 * response types and differ only in that name.
 */
using System;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using drarolix.Helpers;
using drarolix.Models.Base;
using drarolix.Models.Request;
using drarolix.Models.Response;

namespace drarolix.Services
{
    /// <summary>
    /// Posts each call's request to api/{Area}/{Method} under BaseUri (Method is the interface
    /// method's name without "Async") after filling its session tag, and reads the typed answer.
    /// </summary>
    public class ApiDataService : IApiDataService
    {
        /// <summary>
        /// Sender for every call; resolved once in the constructor, so the container must supply
        /// IRequestsService before this service is built.
        /// </summary>
        private readonly IRequestsService _RequestsService;

        /// <summary>
        /// Takes the base address as given; when endpoints are joined, a base ending in "/" keeps
        /// its last path segment, while one without it loses that segment.
        /// </summary>
        public ApiDataService(Uri baseUri)
        {
            BaseUri = baseUri;
            _RequestsService = App.Container.Resolve<IRequestsService>();
        }

        /// <summary>
        /// Read on every call, so setting it redirects all later requests without rebuilding the
        /// service.
        /// </summary>
        public Uri BaseUri { get; set; }

        /// <summary>
        /// Callers leave the method argument out so the compiler fills it with the calling member's
        /// name; passing it by hand, or calling from a differently named wrapper, changes the
        /// endpoint.
        /// </summary>
        private Task<TResponse> Post<TResponse>(string area, BaseRequest request = null, [CallerMemberName] string method = null)
        {
            // Calls without a request, such as CheckOnlineStatus, still send an empty BaseRequest
            // with a filled session tag.
            request = request ?? new BaseRequest();
            // This changes the caller's own object: the request passed in comes back carrying the
            // session tag values set below.
            request.SessionTag = request.SessionTag ?? new BaseCallInfo();
            // Resolved on each call, so the version and user in force at send time are used; the
            // null-conditional chain leaves values at 0 when the app data or its parts are
            // missing.
            var data = App.Container.Resolve<AppData>();
            // A caller's nonzero version wins and only 0 is replaced: GetNewsAsync(7) keeps 7,
            // while a request left at 0 takes APP_ServerApplicationVersion_Id, or stays 0 without
            // version info.
            if (request.SessionTag.AppVersionID == 0)
                request.SessionTag.AppVersionID = data?.AppVersionInfo?.APP_ServerApplicationVersion_Id ?? 0;
            // Set on every call, unlike the version: any customer ID the caller put in is replaced
            // by the configured one.
            request.SessionTag.CustomerID = Settings.ApiCustomerID;
            // Also set every time: before login, or with no user info, the call goes out with
            // UserID 0.
            request.SessionTag.UserID = data?.UserInfo?.UserID ?? 0;
            // Only the suffix is cut: GetNewsAsync becomes GetNews, while names without it, such
            // as DoLogin or GetNewsDetail, are used whole.
            if (method.EndsWith("Async"))
                method = method.Substring(0, method.Length - "Async".Length);
            // Joins with the base by relative resolution, so a base of .../svc/ gives
            // .../svc/api/News/GetNews. The request is typed as BaseRequest here, but Json.NET
            // serializes the object's runtime type, so the fields of derived request types are
            // still sent.
            return _RequestsService.PostAsync<BaseRequest, TResponse>(new Uri(BaseUri, $"api/{area}/{method}").ToString(), request);
        }

        #region News
        /// <summary>
        /// Sends a fresh empty request to api/News/GetAppParameters.
        /// </summary>
        public Task<AppInfoResponse> GetAppParametersAsync() => Post<AppInfoResponse>("News");
        /// <summary>
        /// The nested initializer sets AppVersionID on the SessionTag the new BaseRequest already
        /// holds instead of assigning a new tag; the version goes in both ID and the tag, and Post
        /// keeps it because it is nonzero.
        /// </summary>
        public Task<NewsResponse> GetNewsAsync(int AppVersionID) => Post<NewsResponse>("News", new BaseRequest { ID = AppVersionID, SessionTag = { AppVersionID = AppVersionID } });
        /// <summary>
        /// Same request as GetNewsAsync; only the endpoint name, GetCarouselNews, differs.
        /// </summary>
        public Task<NewsResponse> GetCarouselNewsAsync(int AppVersionID) => Post<NewsResponse>("News", new BaseRequest { ID = AppVersionID, SessionTag = { AppVersionID = AppVersionID } });
        /// <summary>
        /// No Async suffix, so the endpoint is GetNewsDetail; the caller's request is stamped in
        /// place.
        /// </summary>
        public Task<NewsResponse> GetNewsDetail(NewsAppRequest request) => Post<NewsResponse>("News", request);
        #endregion

        #region Login
        /// <summary>
        /// Login calls post to api/Login/{name}; at this point the UserID stamped into the tag is
        /// whatever user the app data still holds, or 0 if none.
        /// </summary>
        public Task<LoginAppResponse> DoLogin(LoginAppRequest request) => Post<LoginAppResponse>("Login", request);
        /// <summary>
        /// Same request type as DoLogin; only the endpoint name RecoverPassword sets it apart.
        /// </summary>
        public Task<BaseAppResponse> RecoverPassword(LoginAppRequest request) => Post<BaseAppResponse>("Login", request);
        /// <summary>
        /// Posted under the Login area, so the path is api/Login/SaleInvoice.
        /// </summary>
        public Task<SaleAppResponse> SaleInvoice(SaleAppRequest request) => Post<SaleAppResponse>("Login", request);
        public Task<BaseAppResponse> ChangePassword(ChangePasswordAppRequest request) => Post<BaseAppResponse>("Login", request);
        /// <summary>
        /// The password policy call and the two menu calls below also live under Login, so their
        /// paths start with api/Login/.
        /// </summary>
        public Task<PasswordPolicyAppResponse> GetPasswordPolicy(BaseRequest request) => Post<PasswordPolicyAppResponse>("Login", request);
        public Task<MenuAppCategoriesResponse> GetMenuCategoriesAvailable(BaseRequest request) => Post<MenuAppCategoriesResponse>("Login", request);
        public Task<MenuAppCategoriesResponse> GetMenuCategoryItems(MenuAppRequest request) => Post<MenuAppCategoriesResponse>("Login", request);
        /// <summary>
        /// Generation and activation share one request type and differ only by endpoint; generation
        /// returns its own response type, activation a BaseAppResponse.
        /// </summary>
        public Task<TokenActivationAppResponse> GenerateGartelinToken(TokenActivationAppRequest request) => Post<TokenActivationAppResponse>("Login", request);
        public Task<BaseAppResponse> GartelinTokenActivation(TokenActivationAppRequest request) => Post<BaseAppResponse>("Login", request);
        #endregion

        #region Savings
        /// <summary>
        /// Every call in this region posts under api/Savings/, named after the method itself.
        /// </summary>
        public Task<SavingsAccountAppResponse> GetCustomerSavings(BaseRequest request) => Post<SavingsAccountAppResponse>("Savings", request);
        public Task<SavingHistoryAppResponse> GetCustomerSavingHistory(SavingHistoryAppRequest request) => Post<SavingHistoryAppResponse>("Savings", request);
        public Task<CustomerPeriodicityAppResponse> GetCustomerPeriodicity(BaseRequest request) => Post<CustomerPeriodicityAppResponse>("Savings", request);
        public Task<SavingsAccountTypeAppResponse> GetSavingsAccountTypeList(BaseRequest request) => Post<SavingsAccountTypeAppResponse>("Savings", request);
        public Task<CreateAccountAppResponse> CreateSavingAccountPlan(CreateAccountAppRequest request) => Post<CreateAccountAppResponse>("Savings", request);
        public Task<BaseAppResponse> UpdateSavingsAccount(UpdateAccountAppRequest request) => Post<BaseAppResponse>("Savings", request);
        /// <summary>
        /// Search, listing and redeem of gift cards share request and response types; the method
        /// name alone picks the endpoint.
        /// </summary>
        public Task<GiftCardRedeemAppResponse> SearchGiftCard(GiftCardRedeemAppRequest request) => Post<GiftCardRedeemAppResponse>("Savings", request);
        public Task<GiftCardRedeemAppResponse> GetCustomerGiftCards(GiftCardRedeemAppRequest request) => Post<GiftCardRedeemAppResponse>("Savings", request);
        public Task<BaseAppResponse> TransferSavingsAccountAmount(TransferAccountAppRequest request) => Post<BaseAppResponse>("Savings", request);
        public Task<DataPaymentModeAppResponse> LoadPaymentModes(DataPaymentModeAppRequest request) => Post<DataPaymentModeAppResponse>("Savings", request);
        public Task<BankingAccountAppResponse> LoadBankingAccounts(BankingAccountAppRequest request) => Post<BankingAccountAppResponse>("Savings", request);
        /// <summary>
        /// These two share request and response types and reach CalculateAvailableAmountAndTaxes
        /// and CalculateSavingsWithdrawalPolicies respectively.
        /// </summary>
        public Task<CalculateSavingsAppResponse> CalculateAvailableAmountAndTaxes(SavingsCalculationAppRequest request) => Post<CalculateSavingsAppResponse>("Savings", request);
        public Task<CalculateSavingsAppResponse> CalculateSavingsWithdrawalPolicies(SavingsCalculationAppRequest request) => Post<CalculateSavingsAppResponse>("Savings", request);
        /// <summary>
        /// The V2 is part of the method name, so the path is
        /// api/Savings/WithdrawalSavingsAccountAmountV2; renaming the method would drop it.
        /// </summary>
        public Task<WithdrawalAccountAppResponse> WithdrawalSavingsAccountAmountV2(WithdrawalAccountAppRequest withdrawalAccountAppRequest) => Post<WithdrawalAccountAppResponse>("Savings", withdrawalAccountAppRequest);
        public Task<BankingAccountAppResponse> CreateUpdateBankingAccount(BankingAccountAppRequest request) => Post<BankingAccountAppResponse>("Savings", request);
        public Task<GiftCardRedeemAppResponse> GiftCardRedeem(GiftCardRedeemAppRequest request) => Post<GiftCardRedeemAppResponse>("Savings", request);
        #endregion

        #region Deductions
        /// <summary>
        /// Deductions area; the terms and conditions check and accomplish calls are routed here
        /// too.
        /// </summary>
        public Task<DeductionsAppResponse> GetProcessDeductions(BaseRequest request) => Post<DeductionsAppResponse>("Deductions", request);
        public Task<DeductionsDetailAppResponse> GetProcessDeductionDetail(ProcessDeductionAppRequest request) => Post<DeductionsDetailAppResponse>("Deductions", request);
        public Task<TermAndConditionsAppResponse> CheckTermAndConditionsLastVersionAccomplish(BaseRequest request) => Post<TermAndConditionsAppResponse>("Deductions", request);
        public Task<BaseAppResponse> ProcessTermAndConditionAccomplish(TermAndConditionsAppRequest request) => Post<BaseAppResponse>("Deductions", request);
        #endregion

        #region Loans
        /// <summary>
        /// Loans area; method names spelled with Loana are sent exactly so, such as
        /// api/Loans/GetLoanaAvailableAmount.
        /// </summary>
        public Task<LoansAppResponse> GetLoanOperations(LoanOperationsAppRequest request) => Post<LoansAppResponse>("Loans", request);
        public Task<LoanTransactionAppResponse> GetLoanOperationHistory(LoanTransactionAppRequest request) => Post<LoanTransactionAppResponse>("Loans", request);
        public Task<LoansAppResponse> LoanOperationActions(LoanTransactionAppRequest request) => Post<LoansAppResponse>("Loans", request);
        public Task<LoanaAvailableAmountAppResponse> GetLoanaAvailableAmount(BaseRequest request) => Post<LoanaAvailableAmountAppResponse>("Loans", request);
        public Task<BaseAppResponse> UpdateLoanaRefund(UpdateLoanPaymentAppRequest request) => Post<BaseAppResponse>("Loans", request);
        public Task<CreateLoanApplicationAppResponse> CreateLoanaApplication(CreateLoanApplicationAppRequest request) => Post<CreateLoanApplicationAppResponse>("Loans", request);
        public Task<LoanApplicationAppResponse> EvaluateLoanApplicationCreditRules(LoanApplicationAppRequest request) => Post<LoanApplicationAppResponse>("Loans", request);
        /// <summary>
        /// The parameter name has no effect on the path; only the method name CalculateLoanTerm
        /// does.
        /// </summary>
        public Task<LoanaCalculateTermAppResponse> CalculateLoanTerm(LoanaCalculateTermAppRequest vloLoanaCalculateTermAppRequest) => Post<LoanaCalculateTermAppResponse>("Loans", vloLoanaCalculateTermAppRequest);
        public Task<LoanApplicationPaymentModeAppResponse> SaveLoanApplicationPaymentMode(LoanApplicationPaymentModeAppRequest request) => Post<LoanApplicationPaymentModeAppResponse>("Loans", request);
        public Task<LoanApplicationAppResponse> ApproveLoanApplication(LoanApplicationAppRequest request) => Post<LoanApplicationAppResponse>("Loans", request);
        #endregion

        #region Customer Information
        /// <summary>
        /// These calls use the area CustomerInformation, without a space.
        /// </summary>
        public Task<PersonInformationAppResponse> GetCustomerPersonInfo(BaseRequest request) => Post<PersonInformationAppResponse>("CustomerInformation", request);
        public Task<BaseAppResponse> UpdateCustomerPersonInfo(UpdateCustomerInformationAppRequest request) => Post<BaseAppResponse>("CustomerInformation", request);
        public Task<PersonInformationAppResponse> GetCustomerPhoto(BaseRequest request) => Post<PersonInformationAppResponse>("CustomerInformation", request);
        /// <summary>
        /// The path keeps the method's spelling: api/CustomerInformation/CustomerChildrens.
        /// </summary>
        public Task<PersonChildrenAppResponse> CustomerChildrens(PersonChildrenAppRequest request) => Post<PersonChildrenAppResponse>("CustomerInformation", request);
        public Task<CustomerUpdateCampaignAppResponse> GetCustomerLastDateUpdate(CustomerUpdateCampaignAppRequest request) => Post<CustomerUpdateCampaignAppResponse>("CustomerInformation", request);
        public Task<CustomerUpdateCampaignAppResponse> InsertDataForCustomerUpdateCampaignDetail(CustomerUpdateCampaignAppRequest request) => Post<CustomerUpdateCampaignAppResponse>("CustomerInformation", request);
        public Task<CustomerBenefitHistoryAppResponse> BenefitHistory(BaseRequest request) => Post<CustomerBenefitHistoryAppResponse>("CustomerInformation", request);
        #endregion

        #region Transactions
        /// <summary>
        /// Statement and PDF statement share request and response types; only the endpoint differs.
        /// </summary>
        public Task<CustomerStatementAppResponse> GetCustomerStatement(CustomerStatementAppRequest request) => Post<CustomerStatementAppResponse>("Transactions", request);
        public Task<CustomerStatementAppResponse> GetCustomerPDFStatement(CustomerStatementAppRequest request) => Post<CustomerStatementAppResponse>("Transactions", request);
        public Task<GeneralCustomerTransactionsAppResponse> GetGeneralTransactions(BaseRequest request) => Post<GeneralCustomerTransactionsAppResponse>("Transactions", request);
        /// <summary>
        /// Get, authorize and reject of B2B transactions share one request and response type and
        /// are split by endpoint name.
        /// </summary>
        public Task<CustomerTransactionsB2BAppResponse> GetB2BCustomerTransactions(CustomerTransactionsB2BAppRequest request) => Post<CustomerTransactionsB2BAppResponse>("Transactions", request);
        public Task<CustomerTransactionsB2BAppResponse> AuthorizeB2BCustomerTransactions(CustomerTransactionsB2BAppRequest request) => Post<CustomerTransactionsB2BAppResponse>("Transactions", request);
        public Task<CustomerTransactionsB2BAppResponse> RejectB2BCustomerTransactions(CustomerTransactionsB2BAppRequest request) => Post<CustomerTransactionsB2BAppResponse>("Transactions", request);
        public Task<FeeManagementAppResponse> FeeManagement(FeeManagementAppRequest request) => Post<FeeManagementAppResponse>("Transactions", request);
        #endregion

        #region Service Tickets
        /// <summary>
        /// These calls use the area ServiceTickets; all but creation return
        /// CustomerServiceTicketAppResponse.
        /// </summary>
        public Task<CustomerServiceTicketAppResponse> GetCustomerServiceTypes(BaseRequest request) => Post<CustomerServiceTicketAppResponse>("ServiceTickets", request);
        public Task<CustomerServiceTicketAppResponse> GetCustomerServiceTickets(BaseRequest request) => Post<CustomerServiceTicketAppResponse>("ServiceTickets", request);
        public Task<CustomerServiceTicketAppResponse> CloseCustomerServiceTicket(CustomerServiceTicketAppRequest request) => Post<CustomerServiceTicketAppResponse>("ServiceTickets", request);
        /// <summary>
        /// The endpoint is spelled as the method: AddCustomerServiceTickerComment.
        /// </summary>
        public Task<CustomerServiceTicketAppResponse> AddCustomerServiceTickerComment(CustomerServiceTicketAppRequest request) => Post<CustomerServiceTicketAppResponse>("ServiceTickets", request);
        public Task<CustomerServiceTicketAppResponse> GetCustomerServiceTicketComments(CustomerServiceTicketAppRequest request) => Post<CustomerServiceTicketAppResponse>("ServiceTickets", request);
        public Task<BaseAppResponse> CreateCustomerServiceTicket(CreateServiceTicketAppRequest request) => Post<BaseAppResponse>("ServiceTickets", request);
        #endregion

        #region Generic
        /// <summary>
        /// The area is Generic, so the path is api/Generic/SearchGenericApp.
        /// </summary>
        public Task<AppInfoResponse> SearchGenericApp(AppInfoRequest request) => Post<AppInfoResponse>("Generic", request);
        /// <summary>
        /// Takes no request, so Post sends an empty BaseRequest with the session tag filled; the
        /// path is api/Generic/CheckOnlineStatus.
        /// </summary>
        public Task<AppStatusResponse> CheckOnlineStatus() => Post<AppStatusResponse>("Generic");
        #endregion

        #region Notifications
        public Task<CustomerNotificationResponse> GetCustomerNotification(BaseRequest request) => Post<CustomerNotificationResponse>("Notifications", request);
        public Task<BaseAppResponse> UpdateCustomerNotification(UpdateNotificationAppRequest request) => Post<BaseAppResponse>("Notifications", request);
        /// <summary>
        /// The unread count comes back in the same response type as the notification list.
        /// </summary>
        public Task<CustomerNotificationResponse> GetCustomerNotificationUnreadedCount(BaseRequest request) => Post<CustomerNotificationResponse>("Notifications", request);
        #endregion

        #region Public Service Payment
        /// <summary>
        /// These calls use the area PublicServicePayment; all five answer with
        /// PublicServicePaymentAppResponse.
        /// </summary>
        public Task<PublicServicePaymentAppResponse> GetServicePaymentDefinitions(BaseRequest request) => Post<PublicServicePaymentAppResponse>("PublicServicePayment", request);
        public Task<PublicServicePaymentAppResponse> GetPendingVouchers(PublicServicePaymentAppRequest request) => Post<PublicServicePaymentAppResponse>("PublicServicePayment", request);
        public Task<PublicServicePaymentAppResponse> CalculateLoanPayment(PublicServicePaymentAppRequest request) => Post<PublicServicePaymentAppResponse>("PublicServicePayment", request);
        public Task<PublicServicePaymentAppResponse> ProcessPayment(PublicServicePaymentAppRequest request) => Post<PublicServicePaymentAppResponse>("PublicServicePayment", request);
        public Task<PublicServicePaymentAppResponse> GetServicePaymentAdditionalData(PublicServicePaymentAppRequest request) => Post<PublicServicePaymentAppResponse>("PublicServicePayment", request);
        #endregion

        #region Survey
        /// <summary>
        /// All three survey calls share request and response types and differ only by endpoint.
        /// </summary>
        public Task<SurveyAppResponse> GetSurveyDefinition(SurveyAppRequest request) => Post<SurveyAppResponse>("Survey", request);
        public Task<SurveyAppResponse> GetSurveyQuestions(SurveyAppRequest request) => Post<SurveyAppResponse>("Survey", request);
        public Task<SurveyAppResponse> ProcessSurvey(SurveyAppRequest request) => Post<SurveyAppResponse>("Survey", request);
        #endregion

        #region Dividends
        /// <summary>
        /// Dividends area; the summary call takes a plain BaseRequest, the detail and general info
        /// calls a DividendsAppRequest.
        /// </summary>
        public Task<DividendsAppResponse> GetCustomerDividends(BaseRequest request) => Post<DividendsAppResponse>("Dividends", request);
        public Task<DividendsAppResponse> GetCustomerDividendsDetailInfo(DividendsAppRequest request) => Post<DividendsAppResponse>("Dividends", request);
        public Task<DividendsAppResponse> GetDividendsGeneralInfo(DividendsAppRequest request) => Post<DividendsAppResponse>("Dividends", request);
        #endregion

        #region B2B
        /// <summary>
        /// Only call in the B2B area; sends the caller's BaseRequest with its stamped session tag.
        /// </summary>
        public Task<SupplierRelationshipAppResponse> B2BSupplierRelationship(BaseRequest request) => Post<SupplierRelationshipAppResponse>("B2B", request);
        #endregion

        #region CommercialAgreements
        /// <summary>
        /// The area string is singular, CommercialAgreement, unlike the region name.
        /// </summary>
        public Task<CommercialAgreementAppResponse> GetCommercialAgreementCoupons(BaseRequest request) => Post<CommercialAgreementAppResponse>("CommercialAgreement", request);
        public Task<CommercialAgreementAppResponse> GetCommercialAgreementCategories(BaseRequest request) => Post<CommercialAgreementAppResponse>("CommercialAgreement", request);
        #endregion

        #region Committees, Voting, Files, Address
        /// <summary>
        /// Each of these four calls has its own area: Committees, Voting, Files and Address.
        /// </summary>
        public Task<CommitteesAppResponse> GetCustomerCommittee(CommitteesAppRequest request) => Post<CommitteesAppResponse>("Committees", request);
        public Task<VotingAppResponse> Voting(VotingAppRequest request) => Post<VotingAppResponse>("Voting", request);
        public Task<FilesAppResponse> GetFiles(BaseRequest request) => Post<FilesAppResponse>("Files", request);
        public Task<AddressAppResponse> AddressOperations(AddressAppRequest request) => Post<AddressAppResponse>("Address", request);
        #endregion

        #region Agenda
        /// <summary>
        /// Agenda calls post under api/Agenda/; inserts and updates take AgendaCustomerRequest,
        /// lookups AgendaAppRequest.
        /// </summary>
        public Task<AgendaTemplateResponse> GetAgendaTemplate(TemplateAgendaAppRequest request) => Post<AgendaTemplateResponse>("Agenda", request);
        public Task<AgendaResponse> GetAgenda(AgendaAppRequest request) => Post<AgendaResponse>("Agenda", request);
        public Task<AgendaSiteResponse> GetSite(AgendaAppRequest request) => Post<AgendaSiteResponse>("Agenda", request);
        public Task<AgendaServiceTypeResponse> GetServiceType(AgendaAppRequest request) => Post<AgendaServiceTypeResponse>("Agenda", request);
        public Task<AgendaProfessionalResponse> GetProfessional(AgendaAppRequest request) => Post<AgendaProfessionalResponse>("Agenda", request);
        public Task<AgendaCancellationReasonResponse> GetCancellationReason(AgendaAppRequest request) => Post<AgendaCancellationReasonResponse>("Agenda", request);
        /// <summary>
        /// Agenda insert and waiting-list insert share request and response types; only the
        /// endpoint name tells them apart.
        /// </summary>
        public Task<AgendaResponse> InsertCustomerOnAgenda(AgendaCustomerRequest request) => Post<AgendaResponse>("Agenda", request);
        public Task<AgendaResponse> InsertCustomerOnWaitingList(AgendaCustomerRequest request) => Post<AgendaResponse>("Agenda", request);
        public Task<AgendaResponse> GetAgendasByCustomer(AgendaAppRequest request) => Post<AgendaResponse>("Agenda", request);
        public Task<AgendaResponse> UpdateCustomerOnAgenda(AgendaCustomerRequest request) => Post<AgendaResponse>("Agenda", request);
        #endregion

        #region Business News, External Link, Customer Beneficiaries, Promotions, Currency Exchange
        /// <summary>
        /// Business news list and detail share types and are split by endpoint.
        /// </summary>
        public Task<BusinessNewsResponse> GetBusinessNews(BusinessNewsRequest request) => Post<BusinessNewsResponse>("BusinessNews", request);
        public Task<BusinessNewsResponse> GetBusinessNewsDetail(BusinessNewsRequest request) => Post<BusinessNewsResponse>("BusinessNews", request);
        public Task<ExternalLinkResponse> GetExternalLinks(ExternalLinkRequest request) => Post<ExternalLinkResponse>("ExternalLink", request);
        /// <summary>
        /// The area is singular, CustomerBeneficiary, while the method name is plural.
        /// </summary>
        public Task<CustomerBeneficiaryAppResponse> CustomerBeneficiaries(CustomerBeneficiaryAppRequest request) => Post<CustomerBeneficiaryAppResponse>("CustomerBeneficiary", request);
        public Task<PromotionAppResponse> GetCustomerPromotions(PromotionAppRequest request) => Post<PromotionAppResponse>("Promotions", request);
        /// <summary>
        /// Like the other calls without a parameter, this one posts an empty BaseRequest, to
        /// api/CurrencyExchange/GetCurrencyExchange.
        /// </summary>
        public Task<CurrencyExchangeResponse> GetCurrencyExchange() => Post<CurrencyExchangeResponse>("CurrencyExchange");
        #endregion
    }
}
