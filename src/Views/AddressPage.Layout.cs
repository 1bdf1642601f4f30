/*
 * Builds the address form in code: a Save toolbar item, five pickers, a detailed-address entry and
 * a Cancel/Confirm button row, stacked inside a scroll view. Every control is bound by property
 * name to AddressViewModel. InitializeCodeLayout creates the controls first and then assigns a new
 * view model as BindingContext, which all the bindings resolve against. Save and Confirm share
 * SaveCommand, while Cancel runs HomeCommand.
 */
using drarolix.Models.Base;
using drarolix.ViewModels;
using drarolix.Views.Renderers;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace drarolix.Views
{
    public partial class AddressPage : GradientContentPage
    {
        #region Constructors

        private void InitializeCodeLayout()
        {

            // The controls and their bindings exist before any BindingContext is set, and
            // assigning it afterwards makes each binding resolve its path against the new view
            // model.
            InitializeLayout();

            BindingContext = new AddressViewModel();
        }



        #endregion

        private void InitializeLayout()
        {
            var saveToolbarItem = new ToolbarItem { Text = "Save" };
            saveToolbarItem.SetBinding(MenuItem.CommandProperty, nameof(AddressViewModel.SaveCommand));
            ToolbarItems.Add(saveToolbarItem);

            // Each picker binds its item list and its selected item to a pair of view-model
            // properties, and SelectedItem binds two-way by default, so a user's choice is written
            // back.
            var addressTypePicker = new Picker();
            addressTypePicker.SetBinding(Picker.ItemsSourceProperty, nameof(AddressViewModel.AddressType));
            addressTypePicker.SetBinding(Picker.SelectedItemProperty, nameof(AddressViewModel.AddressTypeSelected));

            var countryPicker = new Picker();
            countryPicker.SetBinding(Picker.ItemsSourceProperty, nameof(AddressViewModel.Country));
            countryPicker.SetBinding(Picker.SelectedItemProperty, nameof(AddressViewModel.CountrySelected));

            var governoratePicker = new Picker();
            governoratePicker.SetBinding(Picker.ItemsSourceProperty, nameof(AddressViewModel.PoliticalDivisionL1));
            governoratePicker.SetBinding(Picker.SelectedItemProperty, nameof(AddressViewModel.PoliticalDivision1Selected));

            var statePicker = new Picker();
            statePicker.SetBinding(Picker.ItemsSourceProperty, nameof(AddressViewModel.PoliticalDivisionL2));
            statePicker.SetBinding(Picker.SelectedItemProperty, nameof(AddressViewModel.PoliticalDivision2Selected));

            var cityPicker = new Picker();
            cityPicker.SetBinding(Picker.ItemsSourceProperty, nameof(AddressViewModel.PoliticalDivisionL3));
            cityPicker.SetBinding(Picker.SelectedItemProperty, nameof(AddressViewModel.PoliticalDivision3Selected));

            var detailedAddressEntry = new Entry();
            // Entry.Text also binds two-way by default, so typed text reaches the view model.
            detailedAddressEntry.SetBinding(Entry.TextProperty, nameof(AddressViewModel.EntityAddress_DetailedAddress));

            xConfirmButton = new Button { Text = "Confirm" };
            xConfirmButton.SetBinding(Button.CommandProperty, nameof(AddressViewModel.SaveCommand));

            xCancelButton = new Button { Text = "Cancel" };
            xCancelButton.SetBinding(Button.CommandProperty, nameof(AddressViewModel.HomeCommand));

            // Two star columns split the row width equally, with Cancel in column 0 on the left
            // and Confirm in column 1 on the right.
            var buttonsGrid = new Grid
            {
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = GridLength.Star },
                    new ColumnDefinition { Width = GridLength.Star }
                }
            };
            buttonsGrid.Children.Add(xCancelButton, 0, 0);
            buttonsGrid.Children.Add(xConfirmButton, 1, 0);

            // The ScrollView lets the stacked fields scroll when they are taller than the screen,
            // and the StackLayout shows them top to bottom in the listed order.
            Content = new ScrollView
            {
                Content = new StackLayout
                {
                    Children =
                    {
                        addressTypePicker,
                        countryPicker,
                        governoratePicker,
                        statePicker,
                        cityPicker,
                        detailedAddressEntry,
                        buttonsGrid
                    }
                }
            };
        }
    }
}
