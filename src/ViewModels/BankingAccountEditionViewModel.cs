/*
 * Backs a form that creates or edits one banking account. It holds the description, account
 * number, account type and default flag, validates the two text fields, and sends everything to
 * the API service in one create-or-update request. The constructor must run AddValidations before
 * anything touches Description or AccountNumber, because those wrappers are created there. Init
 * sets the mode: with no account the record stays new (Mode 1); with an account its values are
 * copied into the fields and Mode becomes 2. SaveAsync validates, asks for confirmation, calls the
 * service, and then either returns to the previous page or shows the failure message.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Acr.UserDialogs;
using drarolix.Helpers.Validations;
using drarolix.Models.Base;
using drarolix.Models.Request;
using drarolix.Models.Response;
using drarolix.Services;
using Xamarin.Forms;

namespace drarolix.ViewModels
{
    public class BankingAccountEditionViewModel : BaseViewModel<BankingAccountItem>
    {
        private ValidatableObject<string> _AccountNumber;
        private bool _DefaultAccount;
        private KeyValuePair<string, string> _selectedItem;
        /// <summary>
        /// Maps the one-letter code sent to the API as BankingAccount_TrfAccountType to the label
        /// shown for it. A loaded account whose code is not a key here gets a default pair, with a
        /// null key and value, as its selection.
        /// </summary>
        private Dictionary<string, string> _AccountTypeItems = new Dictionary<string, string>
        {
            { "A","Ahorro" },
            { "C","Corriente" },
            { "U","Universal" },
            { "D","Débito" },
            { "M","Maestra" }
        };
        private ValidatableObject<string> _Description;
        private readonly IApiDataService _ApiDataService;
        private BankingAccountItem _BankingAccount;
        /// <summary>
        /// The getter builds a new Command on every read. The command parameter is ignored, and all
        /// values come from the bound properties.
        /// </summary>
        public ICommand SaveCommand => new Command<BankingAccountItem>(async e => await SaveAsync());
        public ICommand CancelCommand => new Command(async () => await NavService.GoBack());

        /// <summary>
        /// Lets the view re-run the description rule alone, which updates its error state without
        /// saving.
        /// </summary>
        public ICommand ValidateDescriptionCommand => new Command(() =>
        {
            ValidateDescription();
        });

        public ICommand ValidateAccountNumberCommand => new Command(() =>
        {
            ValidateAccountNumber();
        });

        public ValidatableObject<string> AccountNumber
        {
            get => _AccountNumber;
            set
            {
                _AccountNumber = value;
                OnPropertyChanged(nameof(AccountNumber));
            }
        }

        public bool DefaultAccount
        {
            get => _DefaultAccount;
            set
            {
                _DefaultAccount = value;
                OnPropertyChanged(nameof(DefaultAccount));
            }
        }

        /// <summary>
        /// Copies the dictionary into a new list on every read. The constructor takes its first
        /// entry as the initial selection.
        /// </summary>
        public List<KeyValuePair<string, string>> AccountTypeItems => _AccountTypeItems.ToList();

        public KeyValuePair<string, string> SelectedAccountItem
        {
            get => _selectedItem;
            set
            {
                _selectedItem = value;
                OnPropertyChanged(nameof(SelectedAccountItem));
            }
        }

        /// <summary>
        /// Sent as RecordType: 1 when the page opens without an account, 2 when an existing account
        /// is loaded.
        /// </summary>
        public int Mode { get; set; }

        public ValidatableObject<string> Description
        {
            get => _Description;
            set
            {
                _Description = value;
                OnPropertyChanged(nameof(Description));
            }
        }
        /// <summary>
        /// Writes the backing fields directly, so no change notification is raised here. The
        /// handlers raise Description or AccountNumber again whenever the inner Value changes, so
        /// bindings on the outer property refresh as the text changes. The only rule on each field
        /// is that it must not be null or empty.
        /// </summary>
        private void AddValidations()
        {
            _Description = new ValidatableObject<string>();
            _AccountNumber = new ValidatableObject<string>();
            Description.PropertyChanged += (sender, args) =>
            {
                if (args.PropertyName == "Value")
                    OnPropertyChanged("Description");
            };
            AccountNumber.PropertyChanged += (sender, args) =>
            {
                if (args.PropertyName == "Value")
                    OnPropertyChanged("AccountNumber");
            };

            _Description.Validations.Add(new IsNotNullOrEmptyRule<string>
            {
                ValidationMessage = "Descripción Requerida"
            });
            _AccountNumber.Validations.Add(new IsNotNullOrEmptyRule<string>
            {
                ValidationMessage = "Cuenta Requerida"
            });
        }

        private bool ValidateDescription()
        {
            return _Description.Validate();
        }

        private bool ValidateAccountNumber()
        {
            return _AccountNumber.Validate();
        }

        private async Task SaveAsync()
        {
            // Validation runs before the busy check. Because || short-circuits, an empty account
            // number stops here without validating the description, so only that one field shows
            // its error.
            if (!ValidateAccountNumber() || !ValidateDescription()) return;
            if (IsBusy) return;
            IsBusy = true;

            // A declined confirmation has to clear IsBusy itself, since it returns before the
            // try/finally that normally does it.
            if (!await Dialogs.ConfirmAsync(new ConfirmConfig
            {
                CancelText = "Cancelar",
                Message = "¿Está seguro que desea continuar?",
                OkText = "Confirmar",
            }))
            {
                IsBusy = false;
                return;
            }

            // Stays null if the call throws. The exception is only logged, and the null response
            // falls through to the failure branch below.
            BankingAccountAppResponse response = null;
            try
            {
                using (Dialogs.Loading("Procesando Cuenta Bancaria..."))
                {
                    AnalyticsService.TrackEvent("Creando Cuenta Bancaria", new Dictionary<string, string>
                    {
                        { "Method", "BankingAccountEditionViewModel.SaveAsync()" }
                    });
                    // For a new account BankingAccount is null, so the ID is sent as 0. The
                    // DefaultAccount flag is sent as 1 or 0.
                    var request = new BankingAccountAppRequest
                    {
                        BankingAccount_DefaultAccount = DefaultAccount ? 1 : 0,
                        BankingAccount_Description = _Description.Value,
                        BankingAccount_Number = _AccountNumber.Value,
                        BankingAccount_TrfAccountType = _selectedItem.Key,
                        PERS_BankingAccount_ID = BankingAccount?.PERS_BankingAccount_ID ?? 0,
                        RecordType = Mode
                    };
                    response = await _ApiDataService.CreateUpdateBankingAccount(request);

                }
            }
            catch (Exception ex)
            {
                AnalyticsService.TrackError(ex, new Dictionary<string, string>
                {
                    { "Method", "BankingAccountEditionViewModel.SaveAsync()" }
                });
            }
            finally
            {
                IsBusy = false;
            }

            // By this point the loading dialog has been disposed and IsBusy cleared, so the result
            // message appears on its own.
            if (response?.SessionTag?.IsSuccessFull == true)
            {
                await ShowMessageAsync(response.SessionTag, true);
                await NavService.GoBack();
            }
            else
            {
                await ShowMessageAsync(response?.SessionTag, false);
            }
        }

        public BankingAccountEditionViewModel(INavService navService,
            IApiDataService apiDataService,
            IAnalyticsService analyticsService,
            IUserDialogs dialogs,
            DataBase.IPathService dbPathService,
            AppData data) : base(navService, analyticsService, dialogs, dbPathService, data)
        {
            AddValidations();
            _ApiDataService = apiDataService;
            Title = "Creación de Cuenta";
            _selectedItem = AccountTypeItems[0];
        }
        public BankingAccountItem BankingAccount
        {
            get => _BankingAccount;
            set
            {
                _BankingAccount = value;
                OnPropertyChanged(nameof(BankingAccount));
            }
        }
        public override async Task Init()
        {
            Mode = 1;
        }
        /// <summary>
        /// Example: an account with type code "C" and BankingAccount_DefaultAccount 1 loads as
        /// Corriente with DefaultAccount true. A null flag reads as 0 and gives false.
        /// </summary>
        public override async Task Init(BankingAccountItem parameter)
        {
            if (parameter != null)
            {
                BankingAccount = parameter;
                Mode = 2;
                // Setting Value on the wrappers created by AddValidations already fires their
                // handlers, and the explicit notifications below raise the same names again.
                Description.Value = parameter.BankingAccount_Description;
                AccountNumber.Value = parameter.BankingAccount_Number;
                OnPropertyChanged("AccountNumber");
                OnPropertyChanged("Description");
                SelectedAccountItem = AccountTypeItems.Where(x => x.Key == parameter.BankingAccount_TrfAccountType ).FirstOrDefault();
                DefaultAccount = parameter.BankingAccount_DefaultAccount.GetValueOrDefault(0) == 1;
                Title = "Edición de Cuenta";
            }
            else
            {
                Mode = 1;
            }
        }
    }
}
