using Xamarin.Forms;
namespace drarolix.Views {
    [global::Xamarin.Forms.Xaml.XamlCompilationAttribute(global::Xamarin.Forms.Xaml.XamlCompilationOptions.Compile)]
    public partial class Colors : global::Xamarin.Forms.ResourceDictionary {
        public Colors() {
            // Entries from Colors.xaml are added only by this call, so the dictionary is empty
            // until it returns.
            this.InitializeComponent();
        }
    }
}
