/*
 * Code-behind for a XAML-compiled resource dictionary; the constructor loads its markup-defined
 * resources.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace drarolix.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FormStyles : ResourceDictionary
    {
        public FormStyles()
        {
            // Without this call, the dictionary holds none of its XAML entries.
            InitializeComponent();
        }
    }
}
