/*
 * Lets the user pay the loan passed to Init from one of their savings accounts. Init first loads
 * the account types that allow loan payment, then the customer's accounts, keeping only those of
 * an active allowed type. The account is picked in a modal screen whose answer arrives through
 * MessagingCenter; that choice sets the account id to validate, the account type and an amount
 * range bounded by the available balance. Saving validates the account, the description and, only
 * for an additional amortization, the amount, then sends one ProcessLoanPayment request and closes
 * the modal on success. The load and save steps refuse to start while IsBusy is set.
 */
using drarolix.Helpers.Validations;
using drarolix.Models.Base;
using drarolix.Models.Request;
using drarolix.Models.Response;
using drarolix.Services;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace drarolix.ViewModels
{
    /// <summary>
    /// View model for paying a loan from a savings account whose type allows loan payment; the save
    /// path validates the form and sends the payment request.
    /// </summary>
    public class LoanPaymentViewModel : BaseViewModel<LoanOperationItem>
    {
        private readonly IApiDataService _ApiDataService;

        /// <summary>
        /// Set from the Init overload that takes the loan; until then it is null and the request
        /// sends a null LoanOperation_AppId.
        /// </summary>
        private LoanOperationItem _Loan;

        public LoanOperationItem Loan
        {
            get { return _Loan; }
            set
            {
                _Loan = value;
                OnPropertyChanged(nameof(Loan));
            }
        }

        /// <summary>
        /// Keys are the one-letter codes sent as PaymentMode; values are the names shown to the
        /// user.
        /// </summary>
        private Dictionary<string, string> _LoanPaymentModes = new Dictionary<string, string>
        {
            { "A", "Ahorro" },  
            { "C", "Corriente" },  
            { "U", "Universal" },  
            { "D", "Débito" },  
            { "M", "Maestra" }, 
        };

        public List<KeyValuePair<string, string>> LoanPaymentModes
        {
            get
            {
                // Builds a new list from the dictionary on each read, in the dictionary's
                // enumeration order.
                return _LoanPaymentModes.ToList();
            }
        }

        /// <summary>
        /// Holds the default struct until the user picks a mode, so an unpicked mode sends a null
        /// Key as PaymentMode.
        /// </summary>
        private KeyValuePair<string, string> _SelectedLoanPaymentItem;

        public KeyValuePair<string, string> SelectedLoanPaymentItem
        {
            get { return _SelectedLoanPaymentItem; }
            set
            {
                _SelectedLoanPaymentItem = value;
                OnPropertyChanged(nameof(SelectedLoanPaymentItem));
            }
        }

        #region ObservableProperties

        /// <summary>
        /// Decides whether the amount is checked at all: when false, ValidateAmount passes without
        /// looking at Amount.
        /// </summary>
        private bool _IsAdditionalAmortizationAmount;

        public bool IsAdditionalAmortizationAmount
        {
            get { return _IsAdditionalAmortizationAmount; }
            set
            {
                _IsAdditionalAmortizationAmount = value;
                OnPropertyChanged(nameof(IsAdditionalAmortizationAmount));
            }
        }

        #endregion ObservableProperties

        #region ICommandProperties

        public Command SaveTapCommand { get; set; }

        public Command CancelTapCommand { get; set; }

        public Command FromSavingSelectionCommand { get; set; }

        public Command ValidateDescriptionCommand { get; set; }

        public Command ValidateAmountCommand { get; set; }

        public Command ValidateFromSelectedAccountCommand { get; set; }

        #endregion ICommandProperties

        #region Validatables

        #region Amount

        /// <summary>
        /// Created in AddValidations with no rules; its only rule is the range added each time an
        /// account is chosen.
        /// </summary>
        private ValidatableObject<decimal> _Amount;

        public List<SavingsAccountItem> FromSavingsAccount { get; set; }

        public List<SavingAccountTypeItem> SavingTypes { get; set; }

        private SavingsAccountItem _FromSavingSelected;

        public SavingsAccountItem FromSavingSelected
        {
            get { return _FromSavingSelected; }

            set
            {
                _FromSavingSelected = value;

                // The old range rule is cleared first so that only the latest account's balance
                // bounds the amount, not the balances of every account chosen before.
                _Amount.Validations.Clear();
                // The constructor's placeholder leaves SAV_SavingsAccount_Id unset, so it changes
                // neither SavingType nor the account id being validated.
                if (_FromSavingSelected != null && _FromSavingSelected.SAV_SavingsAccount_Id != 0)
                {
                    // Single requires the chosen account's type to appear exactly once in
                    // SavingTypes; otherwise it throws.
                    SavingType = SavingTypes.Where(x => x.SAV_SavingsAccountType_Id == _FromSavingSelected.SAV_SavingsAccountType_Id).Single();
                    FromSelectedAccountID.Value = _FromSavingSelected.SAV_SavingsAccount_Id;
                }
                // For example, an account with an available balance of 500 sets MinValue 1 and
                // MaxValue 500 for the amount.
                _Amount.Validations.Add(new IsValidRangeRule<decimal> { MaxValue = _FromSavingSelected.SavingsAccount_AvailableBalance, MinValue = 1, Type = NumberType.Amount });
                OnPropertyChanged(nameof(FromSavingSelected));
            }
        }

        public ValidatableObject<string> Description
        {
            get { return _Description; }
            set
            {
                _Description = value;
                OnPropertyChanged(nameof(Description));
            }
        }



        /// <summary>
        /// Off from construction until Init has finished loading, whether or not the loads
        /// succeeded.
        /// </summary>
        private bool _IsButtonEnabled;

        public bool IsButtonEnabled
        {
            get { return _IsButtonEnabled; }
            set
            {
                _IsButtonEnabled = value;
                OnPropertyChanged(nameof(IsButtonEnabled));
            }
        }


        public ValidatableObject<decimal> Amount
        {
            get { return _Amount; }
            set
            {
                _Amount = value;
                OnPropertyChanged(nameof(Amount));
            }
        }

        /// <summary>
        /// Type of the chosen account, looked up in SavingTypes by type id in the
        /// FromSavingSelected setter.
        /// </summary>
        public SavingAccountTypeItem SavingType { get; set; }

        #endregion Amount

        #region SelectedAccountID

        /// <summary>
        /// Its Value is set only in the FromSavingSelected setter for a real account; its only rule
        /// carries the message "Cuenta Requerida".
        /// </summary>
        private ValidatableObject<int?> _FromSelectedAccountID;

        public ValidatableObject<int?> FromSelectedAccountID
        {
            get { return _FromSelectedAccountID; }
            set
            {
                _FromSelectedAccountID = value;
                OnPropertyChanged(nameof(FromSelectedAccountID));
            }
        }

        #endregion SelectedAccountID

        #region Description

        private ValidatableObject<string> _Description;




        /// <summary>
        /// Copied from the chosen account's available balance when the selection message arrives.
        /// </summary>
        private decimal _CapitalAvailableAmount;


        public decimal CapitalAvailableAmount
        {
            get { return _CapitalAvailableAmount; }
            set
            {
                _CapitalAvailableAmount = value;
                OnPropertyChanged(nameof(CapitalAvailableAmount));
            }
        }


        #endregion Description

        #endregion Validatables

        #region Constructor

        public LoanPaymentViewModel(INavService navService, IApiDataService apiDataService,
            IAnalyticsService analyticsService, Acr.UserDialogs.IUserDialogs dialogs, DataBase.IPathService dbPathService, Models.Base.AppData data)
            : base(navService, analyticsService, dialogs, dbPathService, data)
        {
            IsButtonEnabled = false;

            _ApiDataService = apiDataService;

            // Assigned to the field, not the property, because the setter uses _Amount and
            // FromSelectedAccountID, which AddValidations only creates below.
            _FromSavingSelected = new SavingsAccountItem { SAV_SavingsAccountType_Id = 0, SavingsAccount_Number = "SELECCIONE CUENTA ORIGEN" };

            SaveTapCommand = new Command(async () => await ProcessTapCommandAsync());
            CancelTapCommand = new Command(async () => await CancelTapCommandAsync());

            SavingTypes = new List<SavingAccountTypeItem>();
            FromSavingsAccount = new List<SavingsAccountItem>();

            ValidateDescriptionCommand = new Command(async () => await ValidateDescriptionCommandAction());
            ValidateAmountCommand = new Command(async () => await ValidateAmountCommandAction());
            ValidateFromSelectedAccountCommand = new Command(async () => await ValidateFromSelectedAccountCommandAction());
            FromSavingSelectionCommand = new Command(async () => await FromSavingSelectionCommandAction());

            // Must run before any account is selected, since the FromSavingSelected setter and the
            // validate commands use the objects it creates.
            AddValidations();
        }

        #endregion Constructor

        #region CommandActions

        private async Task FromSavingSelectionCommandAction()
        {
            if (IsBusy)
                return;

            // The handler is registered before the modal opens and removes itself after the first
            // message, so one selection is handled once; the message must come with a
            // LoanPaymentViewModel as sender and the "SavingSelection" key.
            MessagingCenter.Subscribe<LoanPaymentViewModel, SavingsAccountItem>(this, "SavingSelection", async (sender, obj) =>
            {
                FromSavingSelected = obj;
                CapitalAvailableAmount = FromSavingSelected.SavingsAccount_AvailableBalance;
                MessagingCenter.Unsubscribe<LoanPaymentViewModel, SavingsAccountItem>(this, "SavingSelection");
            });

           

            var parameter = new SavingSelectionTypeBase
            {
                Items = new List<SavingsAccountItem>(FromSavingsAccount),
                ProcessType = SavingModalSelectionType.LoanPayment,
            };

            await NavService.NavigateModalTo<SavingAccountSelectionViewModel, SavingSelectionTypeBase>(parameter);
        }

        private async Task CancelTapCommandAsync()
        {
            // Closes this modal screen; also called after a successful payment.
            await NavService.GoBackModal();
        }

        private async Task ValidateFromSelectedAccountCommandAction()
        {
            ValidateFromSelectedAccount();
        }

        private bool ValidateFromSelectedAccount()
        {
            return _FromSelectedAccountID.Validate();
        }

        private async Task ValidateAmountCommandAction()
        {
            ValidateAmount();
        }

        private async Task ValidateDescriptionCommandAction()
        {
            ValidateDescription();
        }

        #endregion CommandActions

        #region Validations

        private void AddValidations()
        {
            _FromSelectedAccountID = new ValidatableObject<int?>();
            _FromSelectedAccountID.Validations.Add(new IsNotNullOrEmptyRule<int?> { ValidationMessage = "Cuenta Requerida" });

            _Description = new ValidatableObject<string>();
            _Amount = new ValidatableObject<decimal>();

            _Description.Validations.Add(new IsNotNullOrEmptyRule<string> { ValidationMessage = "Descripción Requerida" });
        }

        private bool ValidateDescription()
        {
            return _Description.Validate();
        }

        /// <summary>
        /// Returns true without checking when no additional amortization amount is paid, so Amount
        /// then never blocks saving.
        /// </summary>
        private bool ValidateAmount()
        {
            var IsAmountValid = true;

            if (IsAdditionalAmortizationAmount)
            {
                IsAmountValid = _Amount.Validate();
            }

            return IsAmountValid;
        }

        #endregion Validations

        #region Methods

        private async Task ProcessTapCommandAsync()
        {
            if (IsBusy)
                return;

            // Set before validating so that a second tap while this runs is ignored.
            IsBusy = true;

            // Every check runs, so each field shows its error; a failed one frees the screen again.
            if (!ValidateFromSelectedAccount() | !ValidateDescription() | !ValidateAmount())
            {
                IsBusy = false;
                return;
            }

            LoansAppResponse response = null;
            try
            {
                // Builds one ProcessLoanPayment request from the form; Amount.Value is sent even
                // when the amount was not validated.
                response = await _ApiDataService.LoanOperationActions(new LoanTransactionAppRequest
                {
                    Action = LoanAction.ProcessLoanPayment,
                    LoanOperation_AppId = Loan?.LoanOperation_AppId,
                    SAV_SavingsAccount_Id = FromSavingSelected.SAV_SavingsAccount_Id,
                    IsAdditionalAmortizationAmount = IsAdditionalAmortizationAmount,
                    Amount = Amount.Value,
                    Description = Description.Value,
                    PaymentMode = SelectedLoanPaymentItem.Key
                });
            }
            catch (Exception ex)
            {
                AnalyticsService.TrackError(ex, new Dictionary<string, string> { { "Method", "LoanPaymentViewModel.ProcessTapCommandAsync()" } });
            }
            finally
            {
                IsBusy = false;
            }
            // A null response, caused by an exception, shows the general error message.
            await ShowMessageAsync(response?.SessionTag, true);
            // Only a response flagged successful closes the screen; otherwise it stays open for
            // another try.
            if (response?.SessionTag?.IsSuccessFull == true)
                await CancelTapCommandAsync();
        }


        public override async Task Init()
        {
            // Collects the accounts load so it can be awaited below; it stays empty when accounts
            // were already loaded, and Init then only enables the button.
            List<Task> tasks = new List<Task>();

            if (FromSavingsAccount.Count == 0)
            {
                // Types load first because the accounts step joins against SavingTypes.
                // LoadSavingsAccountTypes resets IsBusy in its finally before this continuation
                // runs on the UI context, so the accounts load passes its IsBusy check; its task
                // is awaited through the list.
                await LoadSavingsAccountTypes().ContinueWith(task =>
                {
                    tasks.Add(LoadSavingAccounts());

                }, TaskScheduler.FromCurrentSynchronizationContext());
            }

            await Task.WhenAll(tasks);

            IsButtonEnabled = true;
        }

        private async Task LoadSavingsAccountTypes()
        {
            if (IsBusy)
                return;

            IsBusy = true;

            // Cleared first, so a failed or unsuccessful call leaves no types and, later, no
            // eligible accounts.
            SavingTypes.Clear();
            SavingsAccountTypeAppResponse response = null;

            try
            {
                AnalyticsService.TrackEvent("Cargando Tipos de Cuentas", new Dictionary<string, string> { { "Method", "LoanPaymentViewModel.LoadSavingsAccountTypes()" } });

                var request = new BaseRequest();

                response = await _ApiDataService.GetSavingsAccountTypeList(request);

                if (response.SessionTag.IsSuccessFull)
                {
                    // Keeps only types whose flag equals 1, in a new list that replaces the old
                    // one.
                    SavingTypes = new List<SavingAccountTypeItem>(response.ItemList.Where(x => x.SavingsOnlineServiceDefinition_AllowLoanPaymentWithSavings == 1));
                }
            }
            catch (Exception ex)
            {
                AnalyticsService.TrackError(ex, new Dictionary<string, string> { { "Method", "LoanPaymentViewModel.LoadSavingsAccountTypes()" } });
            }
            finally
            {
                IsBusy = false;
            }
        }

        private async Task LoadSavingAccounts()
        {
            if (IsBusy)
                return;

            IsBusy = true;

            FromSavingsAccount.Clear();
            SavingsAccountAppResponse response = null;

            try
            {
                    // The loading dialog closes as soon as the call returns, before the result is
                    // checked or any message is shown.
                    using (Dialogs.Loading("Cargando Cuentas..."))
                    {

                        AnalyticsService.TrackEvent("Cargando Cuentas de ahorro para retiro", new Dictionary<string, string> { { "Method", "LoanPaymentViewModel.LoadSavingAccounts()" } });

                        var request = new BaseRequest();

                        response = await _ApiDataService.GetCustomerSavings(request);

                    }

            }
            catch (Exception ex)
            {
                AnalyticsService.TrackError(ex, new Dictionary<string, string> { { "Method", "LoanPaymentViewModel.LoadSavingAccounts()" } });
            }
            finally
            {
                IsBusy = false;
            }

            if (response != null && response.SessionTag.IsSuccessFull)
            {
                // Joins each account to its type by type id, so accounts whose type is missing
                // from SavingTypes are dropped; of the rest, only accounts whose type has both
                // flags equal to 1, allowing loan payment and active, are kept.
                FromSavingsAccount = (from x in SavingTypes
                                      join y in response.Savings on x.SAV_SavingsAccountType_Id equals y.SAV_SavingsAccountType_Id
                                      select new { x, y } into a
                                      where a.x.SavingsOnlineServiceDefinition_AllowLoanPaymentWithSavings == 1 && a.x.SavingsAccountType_Active == 1
                                      select a.y).ToList();

                if (FromSavingsAccount.Count == 0)
                {
                    // An empty result is not an error: the user is told, and the list stays empty.
                    await Dialogs.AlertAsync("No hay cuenta de ahorros que permitan pago en este momento...", "Información", "Aceptar");
                }
            }
            else
            {
                // Reached on an exception or an unsuccessful response; after an exception the tag
                // passed is null.
                await ShowMessageAsync(response?.SessionTag);
            }
        }


        #endregion Methods

        /// <summary>
        /// Opened with the loan to pay, which loads the eligible accounts as Init does.
        /// </summary>
        public override Task Init(LoanOperationItem parameter)
        {
            Loan = parameter;
            return Init();
        }
    }

}
