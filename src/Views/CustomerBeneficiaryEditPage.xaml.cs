using drarolix.Views.Renderers;

namespace drarolix.Views
{
    public partial class CustomerBeneficiaryEditPage : GradientContentPage
    {
        public CustomerBeneficiaryEditPage()
        {
            InitializeComponent();
        }
    }
}
