namespace __XamlGeneratedCode__ {
    
    
    [global::Xamarin.Forms.Xaml.XamlCompilationAttribute(global::Xamarin.Forms.Xaml.XamlCompilationOptions.Compile)]
    [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
    public partial class __Type0b9bd7d276874963b902aca1fc80c1b7 : global::Xamarin.Forms.ResourceDictionary
    {
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Forms.Build.Tasks.XamlG", "2.0.0.0")]
        public __Type0b9bd7d276874963b902aca1fc80c1b7()
        {
            // Loads the styles and values declared in Asepan.xaml; without this call the
            // dictionary stays empty when screens look keys up.
            this.InitializeComponent();
        }
    }
}
