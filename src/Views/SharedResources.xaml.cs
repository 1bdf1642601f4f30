namespace drarolix.Views {
    
    
    [global::Xamarin.Forms.Xaml.XamlCompilationAttribute(global::Xamarin.Forms.Xaml.XamlCompilationOptions.Compile)]
    [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
    public partial class SharedResources : global::Xamarin.Forms.ResourceDictionary
    {
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Forms.Build.Tasks.XamlG", "2.0.0.0")]
        public SharedResources()
        {
            // Loads the styles and values declared in SharedResources.xaml; without this call the
            // dictionary stays empty when screens look keys up.
            this.InitializeComponent();
        }
    }
}
