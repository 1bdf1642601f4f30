/*
 * Backs an about screen: the API base address is read from the data service once, at construction,
 * and stays hidden until a counter reaches twenty. Reload swaps the main page for a loading page
 * and then awaits that page's view model Init.
 */
using drarolix.Services;
using Xamarin.Forms;
using System.Threading.Tasks;
using drarolix.DataBase;
using drarolix.Models.Base;
using Acr.UserDialogs;
using System.Windows.Input;

namespace drarolix.ViewModels
{
	public class AboutViewModel : BaseViewModel
	{
		private readonly IApiDataService _ApiDataService;

		public ICommand ReLoad => new Command(async () =>
		{
			// The binding context must be set here, because the next line casts it back to call
			// Init.
			Xamarin.Forms.Application.Current.MainPage = new Views.LoadingParametersPage { BindingContext = App.Container.Resolve<LoadingParametersViewModel>() };
			await ((LoadingParametersViewModel)Xamarin.Forms.Application.Current.MainPage.BindingContext).Init();
		});

		private string _ApiUrl;
		private BaseCallInfo _Data;
		private bool _ApiUrlIsVisible;
		private int _Count;

		public ICommand EnableUrlVersionCommand => new Command(() =>
		{
			Count++;
			// The nineteenth call leaves the address hidden and the twentieth shows it; Count is
			// never reset.
			if (Count >= 20)
			{ ApiUrlIsVisible = true; }
		});

		public AboutViewModel(INavService navService, IApiDataService apiDataService, IAnalyticsService analyticsService, IUserDialogs dialogs, IPathService dbPathService, AppData data)
			: base(navService, analyticsService, dialogs, dbPathService, data)
		{
			_ApiDataService = apiDataService;
			Data = new BaseCallInfo();
			_ApiUrl = _ApiDataService.BaseUri.ToString();
		}
		public string ApiUrl { get => _ApiUrl; set { _ApiUrl = value; OnPropertyChanged(nameof(ApiUrl)); } }
		public BaseCallInfo Data { get => _Data; set { _Data = value; OnPropertyChanged(nameof(Data)); } }
		public bool ApiUrlIsVisible { get => _ApiUrlIsVisible; set { _ApiUrlIsVisible = value; OnPropertyChanged(nameof(ApiUrlIsVisible)); } }
		public int Count { get => _Count; set { _Count = value; OnPropertyChanged(nameof(Count)); } }

		public async override Task Init() { }

	}
}
