/*
 * Resource dictionary whose entries are declared in its compiled XAML markup.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace drarolix.Main
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Gestione : ResourceDictionary
    {
        public Gestione()
        {
            // Loads the XAML-declared resources into this dictionary.
            InitializeComponent();
        }
    }
}
