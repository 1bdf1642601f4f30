/*
 * Loads the news list once per view-model lifetime and splits it between a carousel and a plain
 * list by each item's carousel flag. Both tap paths navigate to the detail view model with a
 * NewsItem. NewsTapCommand passes the tapped item, while ViewCommand passes NewsSelected, which
 * loading sets to the first carousel item. Any failure during loading is tracked and answered with
 * a general message.
 */
using drarolix.DataBase;
using drarolix.Models.Base;
using drarolix.Models.Response;
using drarolix.Services;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Acr.UserDialogs;
using Xamarin.Forms;

namespace drarolix.ViewModels
{
    public class NewsViewModel : BaseViewModel
    {
        #region Services
        private readonly IApiDataService _ApiDataService;
        #endregion

        #region AtributesBindable 
        private ObservableCollection<NewsItem> _CarouselNews;
        private ObservableCollection<NewsItem> _ListNews;
        private NewsItem _NewsSelected;
        #endregion

        #region Properties
        public NewsItem NewsSelected
        {
            get => _NewsSelected;
            set
            {
                _NewsSelected = value;
                OnPropertyChanged("NewsSelected");
            }
        }


        /// <summary>
        /// Gates Init so the fetch runs only on its first call, whether or not it succeeded.
        /// </summary>
        public bool IsLoaded { get; set; }
        public ObservableCollection<NewsItem> CarouselNews
        {
            get => _CarouselNews;
            set
            {
                _CarouselNews = value;
                OnPropertyChanged("CarouselNews");
            }
        }
        public ObservableCollection<NewsItem> ListNews
        {
            get => _ListNews;
            set
            {
                _ListNews = value;
                OnPropertyChanged("ListNews");
            }
        }
        /// <summary>
        /// Navigates with NewsSelected, which is still null if no load has produced a carousel
        /// item.
        /// </summary>
        public Command ViewCommand { get; set; }
        public Command NewsTapCommand { get; }
        #endregion

        #region Constructor
        public NewsViewModel(
        INavService navService,
        IApiDataService apiDataService,
        IAnalyticsService analyticsService,
        IUserDialogs dialogs,
        IPathService dbPathService,
        AppData data) : base(navService, analyticsService, dialogs, dbPathService, data)
        {
            _ApiDataService = apiDataService;
            _CarouselNews = new ObservableCollection<NewsItem>();
            _ListNews = new ObservableCollection<NewsItem>();

            ViewCommand = new Command(async () => await HandleActionAsync());
            NewsTapCommand = new Command<NewsItem>(async (obj) => await NewsTapCommandSelectedAsync(obj));
        }
        #endregion

        #region Methods
        private async Task NewsTapCommandSelectedAsync(NewsItem obj)
        {
            await NavService.NavigateTo<DetailNewsViewModel, NewsItem>(obj);
        }

        private async Task HandleActionAsync()
        {
            await NavService.NavigateTo<DetailNewsViewModel, NewsItem>(this.NewsSelected);
        }
        #endregion

        #region Overrides
        public override async Task Init()
        {
            if (!IsLoaded)
            {
                await LoadNewsAsync();
                IsLoaded = true;
            }
        }
        private async Task LoadNewsAsync()
        {
            if (IsBusy)
            {
                return;
            }
            IsBusy = true;
            // Both lists are emptied before the fetch, so a failure leaves no stale news on
            // screen.
            _CarouselNews.Clear();
            _ListNews.Clear();
            NewsResponse NResp = null;
            try
            {
                using (Dialogs.Loading("Cargando..."))
                {
                    AnalyticsService.TrackEvent("Cargando Noticias", new Dictionary<string, string> { { "Method", "MainViewModel.LoadEntries()" } });
                    NResp = await _ApiDataService.GetNewsAsync(Data.AppVersionInfo.APP_ServerApplicationVersion_Id);
                    // A null response or tag throws here; the catch tracks it and shows the general
                    // error message.
                    if (NResp.SessionTag.IsSuccessFull)
                    {
                        // Flag 1 goes to the carousel and 0 to the list, in server order; items
                        // with any other flag appear in neither. New collection instances are
                        // assigned through the setters so bindings receive change notifications.
                        CarouselNews = new ObservableCollection<NewsItem>(NResp.News.Where(x => x.ERPClientApplicationNews_ShowInCarrousel == 1));
                        ListNews = new ObservableCollection<NewsItem>(NResp.News.Where(x => x.ERPClientApplicationNews_ShowInCarrousel == 0));
                        // Selection is set only when the carousel has items, so an empty carousel
                        // keeps the previous NewsSelected.
                        if (CarouselNews.Count() > 0)
                        {
                            NewsSelected = CarouselNews[0];
                        }
                    }
                    else
                    {
                        await ShowMessageAsync(NResp?.SessionTag, false);
                    }
                }
            }
            catch (Exception ex)
            {
                AnalyticsService.TrackError(ex, new Dictionary<string, string> { { "Method", "NewsViewModel.LoadNews()" } });
                // Shows a message with a null tag, matching the failure path used elsewhere in
                // these view models.
                await ShowMessageAsync(null, false);
            }
            finally
            {
                // Released even when loading fails, so a later Init can load again only if
                // IsLoaded is still false.
                IsBusy = false;
            }

        }
        #endregion
    }
}
