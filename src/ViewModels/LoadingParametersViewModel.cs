/*
 * Drives app startup and holds the popup and message helpers the loading screen binds to. Init
 * loads the core module into App.Container and fetches app parameters. It then re-registers an API
 * service aimed at the server-supplied URL, registers the resulting AppData, picks the first page
 * and installs it as MainPage, raising Progress as it goes. Any failure falls back to an AboutPage
 * with an empty AppData. ShowLottie pushes a popup bound to this view model, RemoveLottieAsync
 * pops it and runs AnimationHasFinishedCommand, and ShowMessageAsync chooses between that
 * animation and an alert.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Acr.UserDialogs;
using drarolix.Helpers;
using drarolix.Modules;
using drarolix.Services;
using drarolix.Views;
using Rg.Plugins.Popup.Services;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace drarolix.ViewModels
{
    /// <summary>
    /// Implements INotifyPropertyChanged itself instead of deriving from BaseViewModel, so the TVM
    /// constraint in NavigateTo refers to other view models.
    /// </summary>
    public class LoadingParametersViewModel : INotifyPropertyChanged
    {
        Models.Base.AppData _Data;
        private bool _isBusy;
        /// <summary>
        /// Resolved from the container in Init, so it is null until Init has loaded the core
        /// module.
        /// </summary>
        private IApiDataService ApiDataService;
        private double _Progress;
        private bool _IsRefreshing;
        private string _Title;
        int LoadRetryCount;
        /// <summary>
        /// Set once in the constructor by comparing the installed package name with a fixed
        /// identifier; it decides both the logo and whether Init takes the generic-app branch.
        /// </summary>
        public bool IsGenericPackageName { get; set; }
        /// <summary>
        /// Init raises this from 0.1 up to 0.9 in steps as each startup stage completes.
        /// </summary>
        public double Progress 
        { 
          get{ return _Progress;}
          set
          {
             _Progress = value;
             OnPropertyChanged("Progress");
            } 
        }

        /// <summary>
        /// The cached AppCustomLogo.png is used only when the package is generic, a company is
        /// saved and the file exists in the cache directory; every other case falls back to the
        /// bundled Logo.png.
        /// </summary>
        public LoadingParametersViewModel()
        {
            _Progress = 0;
            LoadRetryCount = 0;
            IsGenericPackageName = AppInfo.PackageName == "com.fenvaza.gestione";

            if(IsGenericPackageName)
            {
                if (!string.IsNullOrEmpty(Settings.Company))
                {
                    var FileName = System.IO.Path.Combine(Xamarin.Essentials.FileSystem.CacheDirectory, "AppCustomLogo.png");
                    if (System.IO.File.Exists(FileName))
                    {
                        Logo = ImageSource.FromFile(FileName);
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
            }
            else
            {
                Logo = ImageSource.FromFile("Logo.png");
            }
           
        }

        /// <summary>
        /// Uses IsBusy as a reentrancy guard but writes the backing field, so no PropertyChanged or
        /// OnIsBusyChanged fires. When the popup stack is empty nothing happens; the finally block
        /// clears the flag even if PopAsync throws.
        /// </summary>
        public async Task RemoveLottieAsync()
        {
            if (IsBusy)
                return;
            _isBusy = true;
            try
            {
                if (PopupNavigation.Instance.PopupStack.Any())
                {
                    await PopupNavigation.Instance.PopAsync();
                    // Cleared before the command runs so a handler that calls RemoveLottieAsync
                    // again is not turned away by the busy guard.
                    _isBusy = false;
                    AnimationHasFinishedCommand?.Execute(null);
                }
            }
            finally
            {
                _isBusy = false;
            }
        }

        protected INavService NavService { get; set; }
        protected IAnalyticsService AnalyticsService { get; set; }
        protected IUserDialogs Dialogs { get; } = UserDialogs.Instance;
        public Command LottieFinishCommand { get; set; }
        public Command AnimationHasFinishedCommand { get; set; }
        public ImageSource Logo { get; set; }
        public Models.Base.AppData Data
        {
            get { return _Data; }
            set
            {
                _Data = value;
                OnPropertyChanged(nameof(Data));
            }
        }

        /// <summary>
        /// The setter raises PropertyChanged and then calls the OnIsBusyChanged hook, in that
        /// order.
        /// </summary>
        public bool IsBusy
        {
            get { return _isBusy; }
            set
            {
                _isBusy = value;
                OnPropertyChanged(nameof(IsBusy));
                OnIsBusyChanged();
            }
        }
        public bool IsRefreshing
        {
            get { return _IsRefreshing; }
            set
            {
                _IsRefreshing = value;
                OnPropertyChanged(nameof(IsRefreshing));
            }
        }
        public string Title
        {
            get { return _Title; }
            set
            {
                _Title = value;
                OnPropertyChanged(nameof(Title));

            }
        }


        public event PropertyChangedEventHandler PropertyChanged;


        /// <summary>
        /// Assumes MainPage is a MasterDetailPage, because the as-cast yields null otherwise. The
        /// root change must finish before NavService.page is wrapped as the new Detail.
        /// XamarinFormsNav is repointed last because the Detail must exist before its Navigation
        /// can be read; later pushes then land on the new stack.
        /// </summary>
        public async Task NavigateTo<TVM>() where TVM: BaseViewModel
        {
            var mdp = Application.Current.MainPage as MasterDetailPage;
            mdp.IsPresented = false;
            await NavService.ChangeRoot<TVM>();
            mdp.Detail = new NavigationPage(NavService.page);
            NavService.XamarinFormsNav = mdp.Detail.Navigation;
        }

        public async Task Init()
        {
            Progress = 0.1;
            // The core module has to be loaded into App.Container before IApiDataService can be
            // resolved on the next lines.
            var Loader = new draroLixCoreModule();
            Loader.Load(App.Container);
            Progress = 0.1;
            ApiDataService = App.Container.Resolve<IApiDataService>();
            Progress = 0.3;
            Models.Response.AppInfoResponse _AppInfoResponse = null;

            try
            {
                _AppInfoResponse = await ApiDataService.GetAppParametersAsync();
                // The == true comparison treats a null response or a null SessionTag as failure,
                // which sends control to the else branch.
                if(_AppInfoResponse?.SessionTag?.IsSuccessFull == true)
                {
                    // A new service is built against the RestApiURL from the response and
                    // registered, so later resolutions of IApiDataService get that endpoint. The
                    // ApiDataService field still holds the first instance, and that instance makes
                    // the SearchGenericApp call below.
                    ApiDataService _apiDataService = new ApiDataService(new Uri((_AppInfoResponse.AppVersionInfo.ServerApplicationVersion_RestApiURL)));
                    Progress = 0.5;
                    App.Container.Register<IApiDataService, ApiDataService>(_apiDataService);
                    Data = new Models.Base.AppData() { AppInfo = _AppInfoResponse.AppInfo, AppVersionInfo = _AppInfoResponse.AppVersionInfo };
                    App.Container.Register(Data);



                    Progress = 0.6;

    

                    // The generic flow runs only when the package is generic and the server flag
                    // equals 1; any other combination falls through to the standard flow.
                    if (IsGenericPackageName)
                    {
                        if (Data.AppInfo.ServerApplicationInfo_UseGenericApp == 1)
                        {
                      
                              // With no saved company the user starts on SearchCompanyPage to
                              // choose one.
                              if (string.IsNullOrEmpty(Settings.Company))
                            {

                                MainMasterDetailPage loading2 = new MainMasterDetailPage(new NavigationPage(new SearchCompanyPage()));
                                Progress = 0.7;
                                var Loader2 = new draroLixNavModule(loading2.Detail.Navigation);
                                  Loader2.Load(App.Container);
                                Progress = 0.8;
                                Application.Current.MainPage =  loading2;
                                Progress = 0.9;
                            }
                            else
                            {
                                // A saved company is looked up by name and Data is replaced with
                                // the result. A failed lookup clears Settings.Company, so the next
                                // launch asks for a company again.
                                Models.Request.AppInfoRequest requestinfo = new Models.Request.AppInfoRequest()
                                {
                                     AppName = Settings.Company,
                                }; 
                                _AppInfoResponse = await ApiDataService.SearchGenericApp(requestinfo);
                                Data = new Models.Base.AppData() { AppInfo = _AppInfoResponse.AppInfo, AppVersionInfo = _AppInfoResponse.AppVersionInfo };
                                App.Container.Register(Data);
                                MainMasterDetailPage loading2;
                                if (!_AppInfoResponse.SessionTag.IsSuccessFull)
                                {
                                    Settings.Company = "";
                                    loading2 = new MainMasterDetailPage(new NavigationPage(new SearchCompanyPage()));
                                }
                                else
                                {
                                    loading2 = new MainMasterDetailPage(new NavigationPage(new NewsCarouselPage()));
                                }
                                Progress = 0.7;
                                // The navigation module is loaded with the new root's Detail
                                // navigation before that root becomes MainPage.
                                var Loader2 = new draroLixNavModule(loading2.Detail.Navigation);
                                Loader2.Load(App.Container);
                                Progress = 0.8;
                                Application.Current.MainPage = loading2;
                                Progress = 0.9;


                            }


                            // Returning here skips the standard flow below, so Settings.Company
                            // keeps the user's chosen name.
                            return;
                        }
                    }


                    // In the standard flow the server's version name is stored as the company.
                    Settings.Company = _AppInfoResponse.AppVersionInfo.ServerApplicationVersion_Name;
                  
                    App.Container.Register(Data);
                    MainMasterDetailPage loading;
                    if (!_AppInfoResponse.SessionTag.IsSuccessFull)
                    {
                        Settings.Company = "";
                        loading = new MainMasterDetailPage(new NavigationPage(new AboutPage()));

                    }
                    else
                    {
                        loading = new MainMasterDetailPage(new NavigationPage(new NewsCarouselPage()));
                    }
                    Progress = 0.7;
                    var Loader3 = new draroLixNavModule(loading.Detail.Navigation);
                    Loader3.Load(App.Container);
                    Progress = 0.8;
                    Application.Current.MainPage = loading;
                    Progress = 0.9;

                }
                else
                {
                    // An unsuccessful response is logged as an event. An empty AppData is
                    // registered and the navigation module is loaded against the current
                    // MainPage's navigation before an AboutPage is shown with its view model
                    // resolved from the container.
                    if (AnalyticsService == null)  AnalyticsService = new AnalyticsService();
                    AnalyticsService.TrackEvent("Data AppVersion Null", new System.Collections.Generic.Dictionary<string, string>() { { "Method", "LoadingParametersViewModel.Init General" } });
                    Data = new Models.Base.AppData();
                    App.Container.Register(Data);
                    var Loader2 = new draroLixNavModule(Application.Current.MainPage.Navigation);
                    Loader2.Load(App.Container);
                    Application.Current.MainPage = new AboutPage() { BindingContext = App.Container.Resolve<AboutViewModel>() };
                }
            }
            catch (Exception ex)
            {
                // Catches exceptions from any step in the try, including page construction. The
                // same AboutPage fallback is applied, and the alert is awaited only after the page
                // swap.
                if (AnalyticsService == null) AnalyticsService = new AnalyticsService();
                AnalyticsService.TrackError(ex, new System.Collections.Generic.Dictionary<string, string>() { { "Method", "LoadingParametersViewModel.Init General" } });



                Data = new Models.Base.AppData();
                App.Container.Register(Data);
                var Loader2 = new draroLixNavModule(Application.Current.MainPage.Navigation);
                Loader2.Load(App.Container);
                Application.Current.MainPage = new AboutPage() { BindingContext = App.Container.Resolve<AboutViewModel>() };
                await UserDialogs.Instance.AlertAsync("Ocurrió un problema cargando la App. Revise su conexión a internet e intente de nuevo. Si el problema persiste consulte con servicio al cliente enviando los datos en esta pantalla...");
            }
        }

        /// <summary>
        /// CallerMemberName fills in the caller's name when no argument is given; the properties in
        /// this class pass their names explicitly.
        /// </summary>
        protected virtual void OnPropertyChanged([CallerMemberName]string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Empty here; subclasses can override it to react after IsBusy is set through its
        /// property.
        /// </summary>
        protected virtual void OnIsBusyChanged()
        {

        }

        /// <summary>
        /// Handles five cases. Success with the flag false plays the success.json animation, and
        /// success with the flag true shows info.Message in an alert. Failure with validations
        /// shows their Mensaje values joined by single spaces, so "A" and "B" become "A B". Failure
        /// without validations shows info.Message, and a null info shows a fixed generic alert.
        /// </summary>
        public async Task ShowMessageAsync(Models.Base.BaseCallInfo info, bool pvbShowSucessMessage = false)
        {
            if (info != null && info.IsSuccessFull)
            {
                if (!pvbShowSucessMessage)
                {
                    await ShowLottie("success.json");
                }
                else
                {
                    await Dialogs.AlertAsync(new AlertConfig()
                    {
                        Title = "Atención",
                        Message = info.Message,
                        OkText = "Aceptar",
                    });
                }
            }
            else if (info != null && !info.IsSuccessFull)
            {
                if (info.Validations != null && info.Validations.Count > 0)
                {
                    var validations = string.Join(" ", info.Validations.Select(x => x.Mensaje));
                    await Dialogs.AlertAsync(new AlertConfig()
                    {
                        Title = "Atención",
                        Message = validations,
                        OkText = "Aceptar",

                    });
                }
                else
                {
                    await Dialogs.AlertAsync(new AlertConfig()
                    {
                        Title = "Atención",
                        Message = info.Message,
                        OkText = "Aceptar",
                    });
                }
            }
            else
            {
                await Dialogs.AlertAsync(new AlertConfig()
                {
                    Title = "Atención",
                    Message = "Ocurrió un problema realizando la operación. Intente de nuevo, si el problema persiste contacte con el administrador.",
                    OkText = "Aceptar",
                });
            }
        }

        public async Task ShowLottie(string animation)
        {
            // The popup binds against this view model's properties and commands; RemoveLottieAsync
            // is the matching call that pops it.
            var Page = new PopupLottiePage(animation)
            {
                BindingContext = this,
            };

            await PopupNavigation.Instance.PushAsync(Page);
        }
    }
}
