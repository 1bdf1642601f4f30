/*
 * Drives the sign-in screen: it validates the user name and password, calls the API login, stores
 * the token and customer id in Settings, and registers a fresh AppData in the container. Depending
 * on TokenMode it may then require a second-factor check. Password login and biometric login share
 * that core. The biometric path fills the password from secure storage first. Only the password
 * path offers to remember the password, checks for an active customer update campaign and records
 * biometric availability. Navigation after success is deferred into AnimationHasFinishedCommand.
 * Init checks the store version and loads saved credentials through LoadMainInit only when no
 * update prompt is shown.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Acr.UserDialogs;
using Com.OneSignal;
using drarolix.DataBase;
using drarolix.Helpers;
using drarolix.Helpers.Validations;
using drarolix.Models.Base;
using drarolix.Models.Request;
using drarolix.Models.Response;
using drarolix.Services;
using Plugin.Fingerprint.Abstractions;
using Xamarin.Forms;

namespace drarolix.ViewModels
{
    public class LoginViewModel : BaseViewModel
    {
        private readonly IApiDataService _ApiDataService;

        private readonly IAuthService _authService;

        /// <summary>
        /// Filled by LoadMainInit with the authentication type the fingerprint plugin reports for
        /// this device.
        /// </summary>
        private AuthenticationType _BiometricType;

        /// <summary>
        /// Backs the biometric button's visibility; LoadMainInit sets it from the
        /// FingerPrintAvailable setting that a successful password login records.
        /// </summary>
        private bool _isVisibleFingerPrint;

        /// <summary>
        /// Assigned only in AddValidations, together with its not-empty rule; it stays null until
        /// the constructor calls that method.
        /// </summary>
        private ValidatableObject<string> _Password;

        private ValidatableObject<string> _UserName;
        /// <summary>
        /// True means the password text is masked; the constructor starts it at true.
        /// </summary>
        private bool _IsPassword;

        public ImageSource Logo { get; set; }
        
        public bool IsPassword
        {
            get { return _IsPassword; }
            set
            {
                _IsPassword = value;
                OnPropertyChanged("IsPassword");
            }
        }
        /// <summary>
        /// Each read builds a new Command; running it flips the flag through the setter so the view
        /// receives the change notification.
        /// </summary>
        public ICommand TogglePasswordCommand
        {
            get
            {
                return new Command(() =>
                {
                    IsPassword = !_IsPassword;
                });
            }
        }
        /// <summary>
        /// These four are resolved from App.Container once, when the type is first initialised, and
        /// are shared by every LoginViewModel instance.
        /// </summary>
        private static AddressViewModel addressViewModel = App.Container.Resolve<AddressViewModel>();
        private static ProfileViewModel profileViewModel = App.Container.Resolve<ProfileViewModel>();
        private static PersonChildrenViewModel personChildrenViewModel = App.Container.Resolve<PersonChildrenViewModel>();
        private static TabbedEndViewModel tabbedEndViewModel = App.Container.Resolve<TabbedEndViewModel>();

        public LoginViewModel(INavService navService,
            IApiDataService apiDataService,
            IAuthService authService,
            IAnalyticsService analyticsService,
            IUserDialogs dialogs,
            IPathService dbPathService,
            AppData data) : base(navService, analyticsService, dialogs, dbPathService, data)
        {
            _ApiDataService = apiDataService;
            _authService = authService;
            // Written to the field directly, so no change event fires; the password starts masked.
            _IsPassword = true;

            // The commands are created once here, so bindings keep the same instances for the life
            // of the view model.
            LoginCommand = new Command(async () => { await LoginCommandAction(); });
            RecoverPasswordCommand = new Command(async () => { await RecoverPasswordAction(); });
            ValidateUserNameCommand = new Command(async () => { await ValidateUserNameCommandAction(); });
            ValidatePasswordCommand = new Command(async () => { await ValidatePasswordCommandAction(); });
            FingerPrintLoginCommand = new Command(async () => { await FingerPrintLoginCommandAction(); });
            // A missing UseGenericApp value counts as 0 through GetValueOrDefault(0) and gives the
            // bundled Logo.png. Only the value 1 with AppCustomLogo.png present in the cache
            // directory shows the custom logo. With 1 and no cached file, the bundled logo is used
            // again.
            if (Data.AppInfo.ServerApplicationInfo_UseGenericApp.GetValueOrDefault(0) == 1)
            {
                var tempPath = Path.Combine(Xamarin.Essentials.FileSystem.CacheDirectory, "AppCustomLogo.png");
                if (File.Exists(tempPath))
                {
                    Logo = ImageSource.FromFile(tempPath);
                }
                else
                {
                    Logo = ImageSource.FromFile("Logo.png");
                }
            }
            else
            {
                Logo = ImageSource.FromFile("Logo.png");
            }
            // Must run here: LoadMainInit and both login paths write UserName.Value and
            // Password.Value, which needs these objects to exist.
            AddValidations();
        }
        public bool isVisibleFingerPrint
        {
            get => _isVisibleFingerPrint;
            set
            {
                _isVisibleFingerPrint = value;
                OnPropertyChanged("isVisibleFingerPrint");
            }
        }
        public ValidatableObject<string> UserName
        {
            get => _UserName;
            set
            {
                _UserName = value;
                OnPropertyChanged("UserName");
            }
        }

        public ValidatableObject<string> Password
        {
            get => _Password;
            set
            {
                _Password = value;
                OnPropertyChanged("Password");
            }
        }

        public Command LoginCommand { get; set; }

        public Command FingerPrintLoginCommand { get; set; }
        public Command RecoverPasswordCommand { get; set; }

        public Command ValidateUserNameCommand { get; set; }

        public Command ValidatePasswordCommand { get; set; }

        public AuthenticationType BiometricType
        {
            get => _BiometricType;
            set
            {
                _BiometricType = value;
                OnPropertyChanged("BiometricType");
            }
        }

        /// <summary>
        /// Only the user name is validated, because the password is meant to come from secure
        /// storage after the biometric check. A failed or cancelled check shows the plugin's
        /// ErrorMessage in an alert.
        /// </summary>
        private async Task FingerPrintLoginCommandAction()
        {
            if (!ValidateUserName()) return;
            var result = await Plugin.Fingerprint.CrossFingerprint.Current.AuthenticateAsync(
                new Plugin.Fingerprint.Abstractions.AuthenticationRequestConfiguration("Inicio de Sesión",
                    "Verifique su Identida"));
            if (result.Authenticated)
            {
                // GetAccount returns null unless the stored user name matches the typed one
                // exactly. In that case Password keeps whatever the user typed.
                var acc = await GetAccount(UserName.Value);
                if (acc != null)
                {
                    Password.Value = acc.Password;
                }

                IsBusy = true;
                // Declared outside the using block so the response message can be shown after the
                // loading dialog has closed.
                LoginAppResponse resultRespond = null;
                try
                {
                    using (Dialogs.Loading("Autenticando...")) // added using statement which will automatically close the dialog when out of scope
                    {
                        AnalyticsService.TrackEvent("Ejecutando Login",
                            new System.Collections.Generic.Dictionary<string, string> {{"Method", "LoginViewModel.FingerPrintLoginCommandAction()"}});

                        var request = new LoginAppRequest
                        {
                            UserName = _UserName.Value,
                            Password = _Password.Value
                        };
                        // The login request carries the typed user name and whatever password is
                        // now in Password.Value.
                        var resultData = await _ApiDataService.DoLogin(request);
                        resultRespond = resultData;
                        if (resultData.SessionTag.IsSuccessFull)
                        {
                            // The new AppData reuses the current AppInfo and AppVersionInfo but
                            // takes the user from the response. Data.UserInfo is also updated, so
                            // this view model sees the same user.
                            var data = new AppData
                            {
                                AppInfo = Data.AppInfo,
                                AppVersionInfo = Data.AppVersionInfo,
                                UserInfo = resultData.UserData
                            };
                            // Actualizamos el modelo de usuario
                            Data.UserInfo = resultData.UserData;

                            //Registramos la Data completa
                            App.Container.Register<AppData>(data);

                            //Registramos interfaz del login
                            OneSignal.Current.SendTags(new System.Collections.Generic.Dictionary<string, string>
                            {
                                {"LoginName", resultData.UserData.LoginName},
                                {"NAME", resultData.UserData.UserName},
                                {"EMAIL", resultData.UserData.Email},
                                {"CUSTOMERID", resultData.CustomerId.ToString()},
                                {"USERID", resultData.UserData.UserID.ToString()},
                                {"COMPANY", resultData.CompanyShortName}
                            });

                            // The token and customer id are saved before the second-factor check.
                            // Every failing branch below blanks them again and runs
                            // AppAutoLogOutCommand.
                            Settings.ApiAuthToken = resultData.AccessToken;
                            Settings.ApiCustomerID = resultData.CustomerId;
                            Settings.LastUserName = resultData.UserData.LoginName;

                            // In Required mode the check runs whenever AppParams contains the
                            // Parameters_RequireTokenLogin keyword, whatever its value. Valid
                            // continues on to set up navigation. EnrollmentMode returns with the
                            // token still stored and no navigation command set. Any other result
                            // logs out.
                            if (TokenMode == TokenModeType.Required)
                            {
                                if (data.AppInfo.AppParams.Any(x => x.Parameter_KeyWord == "Parameters_RequireTokenLogin"))
                                {
                                    var tokenResult = await ValidateToken();
                                    switch (tokenResult)
                                    {
                                        case TokenResult.Valid:
                                            break;
                                        case TokenResult.EnrollmentMode:
                                            return;
                                        default:
                                            Settings.ApiAuthToken = "";
                                            Settings.ApiCustomerID = 0;
                                            AppAutoLogOutCommand.Execute(null);
                                            return;
                                    }
                                }
                            }
                            else
                            {
                                // In Optional mode the check runs only for users who have a TFA
                                // secret key and when the same keyword is present. Here
                                // EnrollmentMode counts as a failure like any other result that is
                                // not Valid.
                                if (TokenMode == TokenModeType.Optional)
                                {
                                    if (!string.IsNullOrEmpty(data.UserInfo.TFA_SecretKey))
                                    {
                                        if (data.AppInfo.AppParams.Any(x => x.Parameter_KeyWord == "Parameters_RequireTokenLogin"))
                                        {
                                            var tokenResult = await ValidateToken();
                                            if (tokenResult != TokenResult.Valid)
                                            {
                                                Settings.ApiAuthToken = "";
                                                Settings.ApiCustomerID = 0;
                                                AppAutoLogOutCommand.Execute(null);
                                                return;
                                            }
                                        }
                                    }
                                }
                            }

                            // Navigation is deferred to this command. Popups close, the
                            // master-detail view model re-initialises, and an expired password
                            // leads to ChangePassword, otherwise to Home. The command then clears
                            // itself so a second trigger does nothing.
                            AnimationHasFinishedCommand = new Command(async () =>
                            {
                                var mdp = Application.Current.MainPage as MasterDetailPage;
                                await Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopAllAsync(true);
                                if (mdp.BindingContext is MainMasterDetailViewModel vm) await vm.Init();
                                if (resultData.UserData.ExpiredPassword)
                                {
                                    await this.NavigateTo<ChangePasswordViewModel>();
                                }
                                else
                                {
                                    await this.NavigateTo<HomeViewModel>();
                                }
                                AnimationHasFinishedCommand = null;
                            });
                        }
                    }
                    // Shows the outcome for both success and failure responses. An early return
                    // above, or an exception from DoLogin, skips it.
                    await ShowMessageAsync(resultRespond?.SessionTag);
                }
                catch (Exception ex)
                {
                    // Exceptions are only tracked; this path shows the user no message for them,
                    // and finally still clears IsBusy.
                    AnalyticsService.TrackError(ex,
                        new System.Collections.Generic.Dictionary<string, string> {{"Method", "LoginViewModel.FingerPrintLoginCommandAction()"}});
                }
                finally
                {
                    IsBusy = false;
                }
                
            }
            else
                await Application.Current.MainPage.DisplayAlert("Error", result.ErrorMessage, "Aceptar");
        }
        
        /// <summary>
        /// Lets the view trigger validation of a single field; the boolean result is discarded.
        /// </summary>
        private async Task ValidateUserNameCommandAction()
        {
            ValidateUserName();
        }
        
        private async Task ValidatePasswordCommandAction()
        {
            ValidatePassword();
        }

        /// <summary>
        /// Each field gets a fresh ValidatableObject holding one not-null-or-empty rule with its
        /// own message. Assigning the fields directly raises no property change, which is fine
        /// because this runs inside the constructor.
        /// </summary>
        private void AddValidations()
        {
            _UserName = new ValidatableObject<string>();
            _Password = new ValidatableObject<string>();

            _UserName.Validations.Add(new IsNotNullOrEmptyRule<string>
                {ValidationMessage = "Nombre de Usuario Requerido"});
            _Password.Validations.Add(new IsNotNullOrEmptyRule<string> {ValidationMessage = "Contraseña Requerida"});
        }

        private bool ValidateUserName()
        {
            return _UserName.Validate();
        }

        private bool ValidatePassword()
        {
            return _Password.Validate();
        }

        /// <summary>
        /// Both validators run before the results are combined, so the password is still checked
        /// when the user name fails. For example, two empty fields give false and false, and the
        /// result is false.
        /// </summary>
        private bool Validate()
        {
            var isValidUser = ValidateUserName();
            var isValidPassword = ValidatePassword();

            return isValidUser && isValidPassword;
        }

        /// <summary>
        /// The IsBusy check blocks re-entry while a login is in flight. Validation must pass for
        /// both fields before the loading dialog opens.
        /// </summary>
        private async Task LoginCommandAction()
        {
            if (IsBusy)
                return;
            if (!Validate())
                return;
            IsBusy = true;
            LoginAppResponse resultRespond = null;
            try
            {
                using (Dialogs.Loading("Autenticando...")) // added using statement which will automatically close the dialog when out of scope
                {
                    AnalyticsService.TrackEvent("Ejecutando Login",
                        new System.Collections.Generic.Dictionary<string, string> {{"Method", "LoginViewModel.LoginCommand()"}});
                    var request = new LoginAppRequest
                    {
                        UserName = _UserName.Value,
                        Password = _Password.Value
                    };
                    // Unlike the biometric request, this one tags the session with the server's
                    // application version id.
                    request.SessionTag.AppVersionID = Data.AppVersionInfo.APP_ServerApplicationVersion_Id;
                    var resultData = await _ApiDataService.DoLogin(request);
                    resultRespond = resultData;
                    // On success the push-notification tags are sent first. The AppData, Settings
                    // and deferred navigation are then set up the same way as in the biometric
                    // path.
                    if (resultData.SessionTag.IsSuccessFull)
                    {
                        //Registramos interfaz del login
                        OneSignal.Current.SendTags(new System.Collections.Generic.Dictionary<string, string>
                        {
                            {"LoginName", resultData.UserData.LoginName},
                            {"NAME", resultData.UserData.UserName},
                            {"EMAIL", resultData.UserData.Email},
                            {"CUSTOMERID", resultData.CustomerId.ToString()},
                            {"USERID", resultData.UserData.UserID.ToString()},
                            {"COMPANY", resultData.CompanyShortName}
                        });
                        var data = new AppData
                        {
                            AppInfo = Data.AppInfo,
                            AppVersionInfo = Data.AppVersionInfo,
                            UserInfo = resultData.UserData
                        };
                        // Actualizamos el modelo de usuario
                        Data.UserInfo = resultData.UserData;

                        //Registramos la Data completa
                        App.Container.Register<AppData>(data);


                        Settings.ApiAuthToken = resultData.AccessToken;
                        Settings.ApiCustomerID = resultData.CustomerId;
                        Settings.LastUserName = resultData.UserData.LoginName;

                        // The token rules match the biometric path: Required checks whenever the
                        // keyword is present, with EnrollmentMode stopping without logout.
                        // Optional checks only users with a TFA secret key, and anything but Valid
                        // logs out. Each return here skips the message at the end of the method.
                        if (TokenMode == TokenModeType.Required)
                        {
                            if (data.AppInfo.AppParams.Any(x => x.Parameter_KeyWord == "Parameters_RequireTokenLogin"))
                            {
                                var tokenResult = await ValidateToken();
                                switch (tokenResult)
                                {
                                    case TokenResult.Valid:
                                        break;
                                    case TokenResult.EnrollmentMode:
                                        return;
                                    default:
                                        Settings.ApiAuthToken = "";
                                        Settings.ApiCustomerID = 0;
                                        AppAutoLogOutCommand.Execute(null);
                                        return;
                                }
                            }
                        }
                        else
                        {
                            if (TokenMode == TokenModeType.Optional)
                            {
                                if (!string.IsNullOrEmpty(data.UserInfo.TFA_SecretKey))
                                {
                                    if (data.AppInfo.AppParams.Any(x => x.Parameter_KeyWord == "Parameters_RequireTokenLogin"))
                                    {
                                        var tokenResult = await ValidateToken();
                                        if (tokenResult != TokenResult.Valid)
                                        {
                                            Settings.ApiAuthToken = "";
                                            Settings.ApiCustomerID = 0;
                                            AppAutoLogOutCommand.Execute(null);
                                            return;
                                        }
                                    }
                                }
                            }
                        }

                        AnimationHasFinishedCommand = new Command(async () =>
                        {
                            var mdp = Application.Current.MainPage as MasterDetailPage;
                            await Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopAllAsync(true);
                            if (mdp.BindingContext is MainMasterDetailViewModel vm) await vm.Init();
                            if (resultData.UserData.ExpiredPassword)
                            {
                                await this.NavigateTo<ChangePasswordViewModel>();
                            }
                            else
                            {
                                // The prompt appears only when remembering is allowed (the
                                // parameter value is "1") and the user has never answered, so
                                // RememberPassword is still empty. "Sí" stores "1" and the
                                // password, "No" stores "0". Any other choice leaves the setting
                                // empty, so the question returns on the next login.
                                if (Data.AppInfo.AppParams.Any(x => (x.Parameter_KeyWord == "Parameters_RememberPasswordAllowed" && x.Parameter_Value == "1")) && Settings.RememberPassword == "")
                                {
                                    var result = await Dialogs.ActionSheetAsync(
                                        "¿Desea recordar su contraseña?", "Recordar luego", null, null, "Sí", "No");
                                    switch (result)
                                    {
                                        case "Sí":
                                            Settings.RememberPassword = "1";
                                            await Xamarin.Essentials.SecureStorage.SetAsync("Password", Password.Value);
                                            break;
                                        case "No":
                                            Settings.RememberPassword = "0";
                                            break;
                                    }
                                }
                                // The campaign query sends customer id 0 and no definition id. A
                                // successful reply with campaign data locks navigation through
                                // CanNavigate and opens the information form. No data, or a failed
                                // reply, goes to Home.
                                var customerUpdateCampaignAppRequest = new CustomerUpdateCampaignAppRequest
                                {
                                    Cust_Customer_Id = 0,
                                    DRAROLIX_CustomerUpdateCampaignDefinition_Id = null
                                };
                                var customerUpdateCampaignDefinitionActive = await _ApiDataService.GetCustomerLastDateUpdate(customerUpdateCampaignAppRequest);
                                if (customerUpdateCampaignDefinitionActive.SessionTag.IsSuccessFull)
                                {
                                    if (customerUpdateCampaignDefinitionActive.CustomerUpdateCampaignData != null)
                                    {
                                        NavService.CanNavigate = false;
                                        await NavService.NavigateTo<TabbedFormInformationViewModel>();
                                    }
                                    else
                                    {
                                        await this.NavigateTo<HomeViewModel>();
                                    }
                                }
                                else
                                {
                                    await this.NavigateTo<HomeViewModel>();
                                }
                            }
                            AnimationHasFinishedCommand = null;
                        });

                        // The login name and password are written to secure storage on each
                        // successful password login. GetAccount reads exactly this pair to fill
                        // the password in the biometric path.
                        Settings.LastUserName = resultData.UserData.LoginName;
                        await Xamarin.Essentials.SecureStorage.SetAsync("UserName", resultData.UserData.LoginName);
                        await Xamarin.Essentials.SecureStorage.SetAsync("Password", Password.Value);

                        // Records whether biometrics can be used; the next LoadMainInit turns this
                        // "1" or "0" into the biometric button's visibility.
                        if (await Plugin.Fingerprint.CrossFingerprint.Current.IsAvailableAsync(false))
                        {
                            Settings.FingerPrintAvailable = "1";
                        }
                        else
                        {
                            Settings.FingerPrintAvailable = "0";
                        }
                    }
                }
                
            }
            catch (Exception ex)
            {
                AnalyticsService.TrackError(ex,
                    new System.Collections.Generic.Dictionary<string, string> {{"Method", "LoginViewModel.LoginCommand()"}});
            }
            finally
            {
                IsBusy = false;
            }
            // Runs after finally, so it is also reached when an exception was caught. If DoLogin
            // threw, resultRespond is still null, and the null-conditional passes null.
            await ShowMessageAsync(resultRespond?.SessionTag);
        }

        /// <summary>
        /// Password recovery needs only a valid user name. It sends a login request without a
        /// password but with the app version id, and it shows the message with the second argument
        /// true on both success and exception.
        /// </summary>
        private async Task RecoverPasswordAction()
        {
            if (IsBusy)
                return;
            if (!ValidateUserName())
                return;

            IsBusy = true;
            BaseAppResponse resultRespond = null;
            try
            {
                using (Dialogs.Loading("Autenticando...")) // added using statement which will automatically close the dialog when out of scope
                {
                    AnalyticsService.TrackEvent("Ejecutando Login",
                        new System.Collections.Generic.Dictionary<string, string> {{"Method", "LoginViewModel.LoginCommand()"}});
                    var request = new LoginAppRequest
                    {
                        UserName = _UserName.Value
                    };
                    request.SessionTag.AppVersionID = Data.AppVersionInfo.APP_ServerApplicationVersion_Id;
                    resultRespond = await _ApiDataService.RecoverPassword(request);
                }
                await ShowMessageAsync(resultRespond?.SessionTag, true);
            }
            catch (Exception ex)
            {
                AnalyticsService.TrackError(ex,
                    new System.Collections.Generic.Dictionary<string, string> {{"Method", "LoginViewModel.LoginCommand()"}});
                await ShowMessageAsync(null, true);
            }
            finally
            {
                IsBusy = false;
            }
        }

        /// <summary>
        /// The store comparison runs only when the version is approved and requests the latest
        /// version, both flags equal to 1. Any mismatch with the store's latest number, not only an
        /// older local version, triggers the update prompt. In that case LoadMainInit is not
        /// called, so no saved credentials are loaded.
        /// </summary>
        public override async Task Init()
        {
            if (Data.AppVersionInfo.ServerApplicationVersion_IsApproved == 1 &&
                Data.AppVersionInfo.ServerApplicationVersion_RequestLatestVersion == 1)
            {
                var latestVersionNumber =
                    await Plugin.LatestVersion.CrossLatestVersion.Current.GetLatestVersionNumber();

                if (!Data.AppVersionInfo.ServerApplicationVersion_Code.Equals(latestVersionNumber))
                {
                    await Application.Current.MainPage.DisplayAlert("Nueva Versión",
                        "Hay una nueva versión de esta aplicación disponible.", "ACTUALIZAR");

                    var deviceInfo = new BaseCallInfo();

                    // On HUAWEI devices the store address comes from the Parameters_App_Huawei_URI
                    // app parameter. A missing parameter, an empty value or a failed launch each
                    // end in the same error alert with the latest version number.
                    if (deviceInfo.Platform == "HUAWEI")
                    {
                        var uriParameter = Data.AppInfo.AppParams
                            .Where(x => x.Parameter_KeyWord == "Parameters_App_Huawei_URI")
                            .FirstOrDefault();
                        if (uriParameter != null)
                        {
                            if (!string.IsNullOrEmpty(uriParameter.Parameter_Value))
                            {
                                // BeginInvokeOnMainThread does not wait, so Init returns before
                                // the launcher finishes. Building the Uri inside the try means a
                                // malformed address also reaches the error alert.
                                Xamarin.Essentials.MainThread.BeginInvokeOnMainThread(async () =>
                                {
                                    try
                                    {
                                        await Xamarin.Essentials.Launcher.OpenAsync(
                                            new Uri(uriParameter.Parameter_Value));
                                    }
                                    catch (Exception ex)
                                    {
                                        await Dialogs.AlertAsync(new AlertConfig()
                                        {
                                            Message =
                                                "No se pudo abrir la tienda de aplicaciones, Abra la tienda de descarga de aplicaciones y descargue Gestione+ Versión: " +
                                                latestVersionNumber,
                                            OkText = "Aceptar",
                                            Title = "ERROR"
                                        });
                                    }
                                });
                            }
                            else
                            {
                                await Dialogs.AlertAsync(new AlertConfig()
                                {
                                    Message =
                                        "No se pudo abrir la tienda de aplicaciones, Abra la tienda de descarga de aplicaciones y descargue Gestione+ Versión: " +
                                        latestVersionNumber,
                                    OkText = "Aceptar",
                                    Title = "ERROR"
                                });
                            }
                        }
                        else
                        {
                            await Dialogs.AlertAsync(new AlertConfig()
                            {
                                Message =
                                    "No se pudo abrir la tienda de aplicaciones, Abra la tienda de descarga de aplicaciones y descargue Gestione+ Versión: " +
                                    latestVersionNumber,
                                OkText = "Aceptar",
                                Title = "ERROR"
                            });
                        }
                    }
                    else
                    {
                        await Plugin.LatestVersion.CrossLatestVersion.Current.OpenAppInStore();
                    }
                }
                else
                {
                    await LoadMainInit();
                }
            }
            else
            {
                await LoadMainInit();
            }
        }

        /// <summary>
        /// Prepares the form: it fills the user name from LastUserName. It fills the password from
        /// secure storage only when remembering is allowed and the user answered "Sí" earlier
        /// (RememberPassword is "1"). It then sets the biometric button and type.
        /// </summary>
        private async Task LoadMainInit()
        {
            App.CheckOnlineStatus(_ApiDataService,Data);

            _authService.SaveLogin("", "");
            UserName.Value = Settings.LastUserName;

            if (Data.AppInfo.AppParams.Any(x => (x.Parameter_KeyWord == "Parameters_RememberPasswordAllowed" && x.Parameter_Value == "1")) && Settings.RememberPassword == "1")
            {
                Password.Value = await Xamarin.Essentials.SecureStorage.GetAsync("Password");
            }

            isVisibleFingerPrint = Settings.FingerPrintAvailable == "1";

            BiometricType = await Plugin.Fingerprint.CrossFingerprint.Current.GetAuthenticationTypeAsync();
        }

        /// <summary>
        /// Returns an Account only when the stored user name is non-empty and equals the given name
        /// exactly, with ordinal case-sensitive string equality, and a non-empty password is also
        /// stored. For example, a stored "user1" against a typed "User1" gives null.
        /// </summary>
        public async Task<Account> GetAccount(string pvcUserName)
        {
            Account Result = null;

            var vlcUserName = await Xamarin.Essentials.SecureStorage.GetAsync("UserName");
            if (!string.IsNullOrEmpty(vlcUserName))
            {
                if (vlcUserName == pvcUserName)
                {
                    var vlcPassword = await Xamarin.Essentials.SecureStorage.GetAsync("Password");
                    if (!string.IsNullOrEmpty(vlcPassword))
                    {
                        Result = new Account { UserName = vlcUserName, Password = vlcPassword };
                    }
                }
            }

            return Result;
        }
    }
}
