using drarolix.Utils;
using drarolix.ViewModels;
using drarolix.Views.Renderers;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace drarolix.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DividendsDetailPage : GradientContentPage
    {
    }
}
