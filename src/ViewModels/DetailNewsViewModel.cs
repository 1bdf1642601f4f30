/*
 * Holds one news item passed on navigation and uses its title as the page title. A null parameter
 * leaves both empty.
 */
using System.Threading.Tasks;
using Acr.UserDialogs;
using drarolix.DataBase;
using drarolix.Models.Base;
using drarolix.Services;

namespace drarolix.ViewModels
{
    /// <summary>
    /// Detail of one news item: holds the item that the news screens pass on navigation.
    /// </summary>
    public class DetailNewsViewModel : BaseViewModel<NewsItem>
    {
        private NewsItem _News;

        public DetailNewsViewModel(INavService navService,
            IAnalyticsService analyticsService,
            IUserDialogs dialogs,
            IPathService dbPathService,
            AppData data) : base(navService, analyticsService, dialogs, dbPathService, data)
        {
        }

        public NewsItem News
        {
            get => _News;
            set
            {
                _News = value;
                OnPropertyChanged(nameof(News));
            }
        }

        public override Task Init(NewsItem parameter)
        {
            News = parameter;
            Title = parameter?.ERPApplicationNews_Title;
            return Task.CompletedTask;
        }
    }
}
