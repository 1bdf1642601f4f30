/*
 * Builds the page's card display in code as two overlapping faces, front and back, placed in one
 * Grid that becomes the page Content. Each face's visibility is bound to IsFront or IsBack, and
 * tapping either face runs GotoDigitalCardCommand. Every binding is a property name on
 * DigitalCardViewModel and resolves against the page's inherited BindingContext, so that context
 * must be set for any value to appear.
 */
using drarolix.Models;
using drarolix.ViewModels;
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms;
using Xamarin.Forms.PancakeView;
using Xamarin.Forms.Xaml;

namespace drarolix.Views
{
    public partial class DigitalCardPage : PopupPage
    {
        private void InitializeCardLayout()
        {
            var frontCard = new PancakeView();
            // The front face shows only while IsFront is true. Hiding it relies on the view model
            // changing that property.
            frontCard.SetBinding(VisualElement.IsVisibleProperty, nameof(DigitalCardViewModel.IsFront));
            var frontTap = new TapGestureRecognizer();
            // Both faces bind the same command, so a tap on whichever face is visible runs it. Any
            // flip depends on that command toggling IsFront and IsBack.
            frontTap.SetBinding(TapGestureRecognizer.CommandProperty, nameof(DigitalCardViewModel.GotoDigitalCardCommand));
            frontCard.GestureRecognizers.Add(frontTap);

            var photo = new Image { Aspect = Aspect.AspectFill };
            photo.SetBinding(Image.SourceProperty, nameof(DigitalCardViewModel.PhotoSource));

            var companyNameLabel = CreateBoundLabel(nameof(DigitalCardViewModel.CompanyName));
            companyNameLabel.SetBinding(VisualElement.IsVisibleProperty, nameof(DigitalCardViewModel.IsCompanyNameVisible));

            // Children stack top to bottom in the order listed, so the photo sits above the text
            // labels.
            frontCard.Content = new StackLayout
            {
                Children =
                {
                    photo,
                    companyNameLabel,
                    CreateBoundLabel(nameof(DigitalCardViewModel.VirtualID)),
                    CreateBoundLabel(nameof(DigitalCardViewModel.Person_IdNumber)),
                    CreateBoundLabel(nameof(DigitalCardViewModel.FullName)),
                    CreateBoundLabel(nameof(DigitalCardViewModel.EnrollmentDate)),
                    CreateBoundLabel(nameof(DigitalCardViewModel.CustomerStatus))
                }
            };

            var backCard = new PancakeView();
            backCard.SetBinding(VisualElement.IsVisibleProperty, nameof(DigitalCardViewModel.IsBack));
            var backTap = new TapGestureRecognizer();
            backTap.SetBinding(TapGestureRecognizer.CommandProperty, nameof(DigitalCardViewModel.GotoDigitalCardCommand));
            backCard.GestureRecognizers.Add(backTap);

            var backImage = new Image { Aspect = Aspect.AspectFill };
            backImage.SetBinding(Image.SourceProperty, nameof(DigitalCardViewModel.DigitalCardBackImage));

            var backDetails = new StackLayout
            {
                Children =
                {
                    CreateBoundLabel(nameof(DigitalCardViewModel.Person_IdNumber)),
                    CreateBoundLabel(nameof(DigitalCardViewModel.DateOfBirth)),
                    CreateBoundLabel(nameof(DigitalCardViewModel.EnrollmentDate)),
                    CreateBoundLabel(nameof(DigitalCardViewModel.RegionName)),
                    CreateBoundLabel(nameof(DigitalCardViewModel.PreferredName))
                }
            };

            // With no rows or columns defined, both children share one cell and the later one is
            // drawn on top, so the details overlay the background image.
            backCard.Content = new Grid
            {
                Children =
                {
                    backImage,
                    backDetails
                }
            };

            // Assigning Content replaces whatever the page held before. If IsFront and IsBack were
            // both true, the back face would cover the front.
            Content = new Grid
            {
                Children =
                {
                    frontCard,
                    backCard
                }
            };
        }

        /// <summary>
        /// Each label's text follows the named property. A path that does not resolve leaves the
        /// text empty rather than throwing.
        /// </summary>
        private static Label CreateBoundLabel(string path)
        {
            var label = new Label();
            label.SetBinding(Label.TextProperty, path);
            return label;
        }
    }
}
