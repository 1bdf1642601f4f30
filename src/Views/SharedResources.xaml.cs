namespace drarolix.Views {
    
    
    [global::Xamarin.Forms.Xaml.XamlCompilationAttribute(global::Xamarin.Forms.Xaml.XamlCompilationOptions.Compile)]
    public partial class SharedResources : global::Xamarin.Forms.ResourceDictionary
    {
        public SharedResources()
        {
            // Loads the styles and values declared in SharedResources.xaml; without this call the
            // dictionary stays empty when screens look keys up.
            this.InitializeComponent();
        }
    }
}
