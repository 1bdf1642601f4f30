/*
 * Drives a home screen with a news carousel, a row of contact shortcuts, an exchange-rate text and
 * a login prompt. The constructor adds one shortcut for each of four app parameters found in
 * Data.AppInfo.AppParams. Each shortcut's action looks up the same parameter again and opens it
 * with the platform launcher, or shows an alert if that fails. The constructor also starts the
 * currency load without awaiting it and picks a carousel row height from the device idiom. Init
 * loads carousel news once through the API service and refreshes LoginVisible from the app's
 * sign-in state on every call. News loading and the news-tap detail fetch share the IsBusy flag,
 * so while one runs the other returns at once.
 */
using drarolix.DataBase;
using System.Linq;
using System.Threading.Tasks;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Xamarin.Forms;
using drarolix.Services;
using drarolix.Models.Base;
using drarolix.Models.Request;
using drarolix.Models.Response;
using System;
using Acr.UserDialogs;
using System.Windows.Input;

namespace drarolix.ViewModels
{
    public class NewsCarouselViewModel : BaseViewModel
    {
        #region Services
        private readonly IApiDataService _ApiDataService;
        #endregion

        #region AtributesBindable 
        private string _Currency;
        private Xamarin.Forms.GridLength _CarouselLenght;
        private ObservableCollection<CarouselItem> _Items;
        private bool _LoginVisible;
        double _slidePosition;
        private ObservableCollection<HomeItem> _SocialNetworks;
        #endregion

        #region Properties
        /// <summary>
        /// Set to true at the end of the constructor and to false just before navigating to login.
        /// </summary>
        public bool Execute { get; set; }

        /// <summary>
        /// Star weight chosen once in the constructor from Device.Idiom.
        /// </summary>
        public GridLength CarouselLenght
        {
            get => _CarouselLenght;
            set
            {
                _CarouselLenght = value;
                OnPropertyChanged("CarouselLenght");
            }
        }
        public ObservableCollection<HomeItem> SocialNetworks
        {
            get => _SocialNetworks;
            set
            {
                _SocialNetworks = value;
                OnPropertyChanged("SocialNetworks");
            }

        }
        public ObservableCollection<CarouselItem> Items
        {
            get => _Items;
            set
            {
                _Items = value;
                OnPropertyChanged("Items");
            }
        }
        /// <summary>
        /// Raises a change only when the value differs, so a two-way binding that echoes the same
        /// position back causes no extra notification.
        /// </summary>
        public double SlidePosition
        {
            get { return _slidePosition; }
            set
            {
                if (_slidePosition != value)
                {
                    _slidePosition = value;
                    OnPropertyChanged("SlidePosition");
                }
            }
        }
        public string Currency
        {
            get => _Currency;
            set
            {
                _Currency = value;
                OnPropertyChanged("Currency");
            }
        }
        public bool LoginVisible
        {
            get => _LoginVisible;
            set
            {
                _LoginVisible = value;
                OnPropertyChanged("LoginVisible");
            }
        }
        /// <summary>
        /// Gates Init so carousel news is fetched only on the first call.
        /// </summary>
        public bool IsLoaded { get; set; }
        public Command NewsTapCommand { get; }
        public Command LoginCommand { get; }
        public Command LoadCurrencyCommand { get; }
        #endregion
        public NewsCarouselViewModel(
        INavService navService,
        IApiDataService apiDataService,
        IAnalyticsService analyticsService,
        IUserDialogs dialogs,
        IPathService dbPathService,
        AppData data) : base(navService, analyticsService, dialogs, dbPathService, data)
        {
            _ApiDataService = apiDataService;
            _Items = new ObservableCollection<CarouselItem>();
            // The command parameter is the news id carried by a CarouselItem's ID.
            NewsTapCommand = new Command<int>(async (obj) => await NewsTapCommandSelectedAsync(obj));
            _SocialNetworks = new ObservableCollection<HomeItem>();
            // The resource is stored as an OnPlatform<string>, and the cast resolves it to the
            // current platform's value. A missing key makes the ResourceDictionary indexer throw.
            var brandsFontFamily = (string)(OnPlatform<string>)Application.Current.Resources["FontAwesomeBrands"];
            // Only the keyword's presence is checked, not its value. All shortcuts share order 1,
            // so they show in insertion order: Facebook, Chat, web page, WhatsApp.
            if (data.AppInfo.AppParams.Any(x => x.Parameter_KeyWord == "Parameters_FacebookPage"))
            {
                _SocialNetworks.Add(new HomeItem()
                {
                    ERP_MenuItem_IsNewIndicator = 0,
                    Action = new Command(async () => await OpenFacebookApp()),
                    Name = "Facebook",
                    ERP_MenuItem_CustomIcon = "\uf09a",
                    ERP_MenuItem_Order = 1,
                    ERP_MenuItem_Status = 1,
                    ERP_MenuItem_TokenRequired = 0,
                    Icon = "\uf09a",
                    FontFamilyIcon = brandsFontFamily
                });
            }
            if (data.AppInfo.AppParams.Any(x => x.Parameter_KeyWord == "Parameters_WebChatPage"))
            {
                _SocialNetworks.Add(new HomeItem()
                {
                    ERP_MenuItem_IsNewIndicator = 0,
                    Action = new Command(async () => await OpenWebChat()),
                    Name = "Chat",
                    ERP_MenuItem_CustomIcon = "\udb82\udf79",
                    ERP_MenuItem_Order = 1,
                    ERP_MenuItem_Status = 1,
                    ERP_MenuItem_TokenRequired = 0,
                    Icon = "\udb82\udf79",
                    FontFamilyIcon = "MaterialFontIcons"
                });
            }
            if (data.AppInfo.AppParams.Any(x => x.Parameter_KeyWord == "Parameters_WebPage"))
            {
                _SocialNetworks.Add(new HomeItem()
                {
                    ERP_MenuItem_IsNewIndicator = 0,
                    Action = new Command(async () => await OpenWebPage()),
                    Name = "Página Web",
                    ERP_MenuItem_CustomIcon = "\udb81\udd9f",
                    ERP_MenuItem_Order = 1,
                    ERP_MenuItem_Status = 1,
                    ERP_MenuItem_TokenRequired = 0,
                    Icon = "\udb81\udd9f",
                    FontFamilyIcon = "MaterialFontIcons"
                });
            }
            if (data.AppInfo.AppParams.Any(x => x.Parameter_KeyWord == "Parameters_WhatsAppNumber"))
            {
                _SocialNetworks.Add(new HomeItem()
                {
                    ERP_MenuItem_IsNewIndicator = 0,
                    Action = new Command(async () => await OpenWhatsApp()),
                    Name = "WhatsApp",
                    ERP_MenuItem_CustomIcon = "\uf232",
                    ERP_MenuItem_Order = 1,
                    ERP_MenuItem_Status = 1,
                    ERP_MenuItem_TokenRequired = 0,
                    Icon = "\uf232",
                    FontFamilyIcon = brandsFontFamily
                });
            }
            // The async lambda is not awaited by Execute, so the constructor finishes before the
            // rate arrives and Currency updates later through change notification.
            LoadCurrencyCommand = new Command(async () => await LoadCurrencyExchange());
            LoadCurrencyCommand.Execute(null);
            Execute = true;
            LoginCommand = new Command(async () => await GotoLogin());
            // Tablet gets 5*, desktop 9* and every other idiom 6*. The row shares space in
            // proportion with any other star rows of its Grid.
            if (Device.Idiom == TargetIdiom.Tablet)
            {
                CarouselLenght = new GridLength(5, GridUnitType.Star);
            }
            else if (Device.Idiom == TargetIdiom.Desktop)
            {
                CarouselLenght = new GridLength(9, GridUnitType.Star);
            }
            else
            {
                CarouselLenght = new GridLength(6, GridUnitType.Star);
            }
        }

        private async Task OpenWebPage()
        {
            // When the parameter is absent this is null, and the dereference inside the try lands
            // in the catch and shows the alert, as does a value that is not a valid absolute URI.
            APP_Parameter ParamData = Data.AppInfo.AppParams.Where(x => x.Parameter_KeyWord == "Parameters_WebPage").FirstOrDefault();
            try
            {
                await Xamarin.Essentials.Launcher.OpenAsync(new Uri(ParamData.Parameter_Value));
            }
            catch (Exception ex)
            {
                await Dialogs.AlertAsync(new AlertConfig()
                {
                    Message = "No se pudo abrir Página WEB",
                    OkText = "Aceptar",
                    Title = "Página WEB",
                });
            }

        }
        private async Task OpenWebChat()
        {
            APP_Parameter ParamData = Data.AppInfo.AppParams.Where(x => x.Parameter_KeyWord == "Parameters_WebChatPage").FirstOrDefault();
            try
            {
                await Xamarin.Essentials.Launcher.OpenAsync(new Uri(ParamData.Parameter_Value));
            }
            catch (Exception ex)
            {
                await Dialogs.AlertAsync(new AlertConfig()
                {
                    Message = "No se pudo abrir Chat",
                    OkText = "Aceptar",
                    Title = "CHAT",
                });
            }

        }

        private async Task OpenWhatsApp()
        {
            APP_Parameter ParamData = Data.AppInfo.AppParams.Where(x => x.Parameter_KeyWord == "Parameters_WhatsAppNumber").FirstOrDefault();
            try
            {
                // The configured number is appended unchanged as the phone query value.
                await Xamarin.Essentials.Launcher.OpenAsync(new Uri("whatsapp://send?phone=" + ParamData.Parameter_Value));
            }
            catch (Exception ex)
            {
                await Dialogs.AlertAsync(new AlertConfig()
                {
                    Message = "No se pudo abrir WhatsApp con el Chat #" + ParamData.Parameter_Value + " ",
                    OkText = "Aceptar",
                    Title = "WhatsApp",
                });
            }
        }
        private async Task OpenFacebookApp()
        {
            APP_Parameter ParamData = Data.AppInfo.AppParams.Where(x => x.Parameter_KeyWord == "Parameters_FacebookPage").FirstOrDefault();
            try
            {
                var fbUrl = "fb://profile/" + ParamData.Parameter_Value;
                // Android uses the page path; every other platform keeps the profile path.
                if (Device.RuntimePlatform == "Android")
                {
                    fbUrl = "fb://page/" + ParamData.Parameter_Value;
                }
                await Xamarin.Essentials.Launcher.OpenAsync(new Uri(fbUrl));
            }
            catch (Exception ex)
            {
                await Dialogs.AlertAsync(new AlertConfig()
                {
                    Message = "No se pudo abrir la Página de Facebook configurada",
                    OkText = "Aceptar",
                    Title = "Facebook",
                });
            }
        }
        private async Task NewsTapCommandSelectedAsync(int ID)
        {
            if (IsBusy)
            {
                return;
            }
            IsBusy = true;
            // Stays null if the API call throws, so the else branch then passes a null tag to
            // ShowMessageAsync.
            NewsResponse NResp = null;
            try
            {
                // Disposing the loading handle closes the spinner when the block exits, including
                // when the call throws.
                using (Dialogs.Loading("Cargando..."))
                {
                    AnalyticsService.TrackEvent("Cargando detalle de Noticias", new Dictionary<string, string> { { "Method", "MainViewModel.NewsTapCommandSelectedAsync()" } });
                    NewsAppRequest Envio = new NewsAppRequest() { News_Id = ID };
                    NResp = await _ApiDataService.GetNewsDetail(Envio);
                }
            }
            catch (Exception ex)
            {
                AnalyticsService.TrackError(ex, new Dictionary<string, string> { { "Method", "NewsViewModel.NewsTapCommandSelectedAsync()" } });
            }
            finally
            {
                // Released before navigating or showing a message, so those steps run outside the
                // busy guard.
                IsBusy = false;
            }
            // The null-conditional chain compared with true treats a missing response or tag as
            // failure.
            if (NResp?.SessionTag?.IsSuccessFull == true)
            {
                // Passes the first returned item, which is null when the list is empty.
                await NavService.NavigateTo<DetailNewsViewModel, NewsItem>(NResp.News.FirstOrDefault());
            }
            else
            {
                await ShowMessageAsync(NResp?.SessionTag, false);
            }

        }


        #region Overrides

        public override async Task Init()
        {
            if (!IsLoaded)
            {
                await LoadNewsAsync();
                // Set whatever the load's outcome, including a failed fetch or one skipped by
                // IsBusy, so later calls never retry.
                IsLoaded = true;
            }
            // Re-evaluated on every Init, unlike the news load, so returning from login updates
            // the prompt.
            if (!((App)App.Current).IsSignedIn)
            {
                LoginVisible = true;
            }
            else
            {
                LoginVisible = false;
            }
        }

        private async Task LoadCurrencyExchange()
        {
            try
            {
                // Any exception from the call or from building the text is only tracked, and
                // Currency keeps whatever it held.
                CurrencyExchangeResponse result = await _ApiDataService.GetCurrencyExchange();
                for (int i = 0; i < 100; i++)
                {
                    Currency += result.ToString();
                }
            }
            catch (Exception ex)
            {
                AnalyticsService.TrackError(ex, new Dictionary<string, string> { { "Method", "NewsViewModel.Currency()" } });
            }
        }

        private async Task GotoLogin()
        {
            Execute = false;
            // Navigation goes through the base class helper rather than NavService directly.
            await NavigateTo<LoginViewModel>();
        }
        private async Task LoadNewsAsync()
        {
            if (IsBusy)
            {
                return;
            }
            IsBusy = true;
            // Cleared before the fetch, so a failed load leaves the carousel empty rather than
            // stale.
            _Items.Clear();
            NewsResponse NResp = null;
            try
            {
                using (Dialogs.Loading("Cargando..."))
                {
                    AnalyticsService.TrackEvent("Cargando Noticias", new Dictionary<string, string> { { "Method", "MainViewModel.LoadEntries()" } });
                    // Requests news for the server-side application version id held in Data.
                    NResp = await _ApiDataService.GetCarouselNewsAsync(Data.AppVersionInfo.APP_ServerApplicationVersion_Id);
                }
            }
            catch (Exception ex)
            {
                AnalyticsService.TrackError(ex, new Dictionary<string, string> { { "Method", "NewsViewModel.LoadNews()" } });
            }
            finally
            {
                IsBusy = false;
            }
            if (NResp?.SessionTag?.IsSuccessFull == true)
            {
                // Items are added in ascending order value; the server's original order only
                // breaks ties, since OrderBy is stable.
                foreach (var item in NResp.News.OrderBy(x => x.ERPClientApplicationNews_Order))
                {
                    // Relative resolution follows System.Uri rules. A base ending in "app/" yields
                    // ".../app/api/News/GetCarouselNewsImage", but without the trailing slash the
                    // last base segment would be replaced.
                    Uri uri = new Uri(_ApiDataService.BaseUri, "api/News/GetCarouselNewsImage");
                    Items.Add(new CarouselItem()
                    {
                        Position = 0,
                        ID = item.APP_ERPApplicationNews_Id,
                        Type = $"Vigencia {item.ERPClientApplicationNews_From:dd/MM/yyyy} - {item.ERPClientApplicationNews_To:dd/MM/yyyy}",
                        URLSource = uri + $"/{NResp.SessionTag.AppVersionID}/{item.APP_ERPApplicationNews_Id}",
                        Name = item.ERPApplicationNews_Title,
                        Order = item.ERPClientApplicationNews_Order,
                        Title = item.ERPApplicationNews_Title,
                        BackgroundColor = (Color)Application.Current.Resources["Background1"],
                        StartColor = (Color)Application.Current.Resources["StartColorNews"],
                        EndColor = (Color)Application.Current.Resources["EndColorNews"]
                    });
                }
            }
            else
            {
                await ShowMessageAsync(NResp?.SessionTag, false);
            }
        }
        #endregion
    }
}
