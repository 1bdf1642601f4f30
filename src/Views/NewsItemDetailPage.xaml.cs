using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace drarolix.Views
{
    /// <summary>
    /// Shows the news item that NavService hands to its DetailNewsViewModel.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NewsItemDetailPage : ContentPage
    {
        public NewsItemDetailPage()
        {
            InitializeComponent();
        }
    }
}
