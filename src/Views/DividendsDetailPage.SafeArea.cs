/*
 * Loads the dividends detail page's XAML layout and, on iOS only, pads its content so it stays
 * inside the device's safe area.
 */
namespace drarolix.Views
{
	using Acr.UserDialogs;

	using drarolix.Models;
	using drarolix.Models.Base;
	using drarolix.Services;
	using drarolix.Views.Renderers;

	using Xamarin.Forms;
	using Xamarin.Forms.PlatformConfiguration;
	using Xamarin.Forms.PlatformConfiguration.iOSSpecific;
	using Xamarin.Forms.Xaml;

	using HiOS = Xamarin.Forms.PlatformConfiguration.iOSSpecific.Page;

	public partial class DividendsDetailPage : GradientContentPage
	{
		public DividendsDetailPage()
		{
			this.InitializeComponent();
			// A platform-specific setting: other platforms ignore it.
			this.On<iOS>().SetUseSafeArea(true);
		}
	}
}
