namespace drarolix.Views
{
	using Acr.UserDialogs;

	using drarolix.Effects;
	using drarolix.Extensions;
	using drarolix.Models;
	using drarolix.Models.Base;
	using drarolix.Models.Common;
	using drarolix.Providers;
	using drarolix.Resources;
	using drarolix.Services;
	using drarolix.Themes;
	using drarolix.Views.Renderers;

	using Xamarin.Forms;
	using Xamarin.Forms.PlatformConfiguration.iOSSpecific;
	using Xamarin.Forms.Xaml;

	using HiOS = Xamarin.Forms.PlatformConfiguration.iOSSpecific.Page;

	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class DividendsDetailPage : GradientContentPage
	{
		public DividendsDetailPage()
		{
			this.InitializeComponent();
			// iOS only: insets the page content to the device's safe area; other platforms ignore
			// this setting.
			this.On<iOS>().SetUseSafeArea(true);
		}
	}
}
