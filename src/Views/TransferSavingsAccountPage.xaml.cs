/*
 * Binds a transfer page's controls to view-model properties in code, then supplies the view
 * model's two account-selection commands once a binding context arrives, because those commands
 * need this page's Navigation and scroll view. Each command pushes a popup sized to the scroll
 * view's height, then asks the view model's navigation service for a saving-selection popup,
 * passing the current account ID or null. On appearing, the page tint follows the view model's
 * transfer type, and the base appearing logic runs on the main thread.
 */
using drarolix.Controls;
using drarolix.ViewModels;
using drarolix.Views.Renderers;
using Rg.Plugins.Popup.Extensions;
using System;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace drarolix.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TransferSavingsAccountPage : GradientContentPage
    {
        public TransferSavingsAccountPage()
        {
            InitializeComponent();
            SetBindings();
            // Bindings set above are path-only, so they resolve against whatever context is
            // assigned later; this handler fills in commands for that same context.
            BindingContextChanged += TransferSavingsAccountPage_BindingContextChanged;
        }

        private void SetBindings()
        {
            xSavingSelectionButton.SetBinding(Button.CommandProperty, "FromSavingSelectionCommand");
            xSavingSelectionButton.SetBinding(IsEnabledProperty, "IsButtonEnabled");
            xSavingSelectionButton.SetBinding(Button.TextProperty, "FromSavingSelected.SavingsAccount_Number");

            txtFromCapitalBalance.SetBinding(Entry.TextProperty, "FromSavingSelected.SavingsAccount_AvailableBalance");
            txtFromInterestBalance.SetBinding(IsVisibleProperty, "IsInterestBalanceVisible");
            // The interest balance is bound OneWay, while the other Entry text bindings keep
            // Entry's default two-way mode and can write back to the view model.
            txtFromInterestBalance.SetBinding(Entry.TextProperty, "FromSavingSelected.SavingsAccount_InterestBalance", BindingMode.OneWay);

            xSecondSavingSelectionButton.SetBinding(Button.CommandProperty, "ToSavingSelectionCommand");
            xSecondSavingSelectionButton.SetBinding(Button.TextProperty, "ToSavingSelected.SavingsAccount_Number");

            txtToCapitalBalance.SetBinding(Entry.TextProperty, "ToSavingSelected.SavingsAccount_CapitalBalance");

            xDescriptionEntry.SetBinding(Entry.TextProperty, "Description.Value");
            xAmountTransactionEntry.SetBinding(Entry.TextProperty, "Amount.Value");
            xInterestAmountTransactionEntry.SetBinding(IsEnabledProperty, "IsInterestAmountEnabled");
            xInterestAmountTransactionEntry.SetBinding(Entry.TextProperty, "InterestAmount.Value");

            xConfirmButton.SetBinding(Button.CommandProperty, "SaveSavingTapCommand");
            xCancelButton.SetBinding(Button.CommandProperty, "CancelSavingTapCommand");
        }

        private void TransferSavingsAccountPage_BindingContextChanged(object sender, EventArgs e)
        {
            // A direct cast throws if the context is some other type; a null context only skips
            // the command setup.
            var vm = (TransferSavingsAccountsViewModel)BindingContext;
            if(vm != null)
            {
                vm.FromSavingSelectionCommand = new Command(async () =>
                {
                    // The popup is pushed and awaited before the selection popup is requested, so
                    // the two always open in this order.
                    await Navigation.PushPopupAsync(new ClosePopupControl((int)scrollView.Height));
                    // A missing or negative ID means nothing selected: null or -1 passes null,
                    // while 7 passes 7.
                    await vm.NavigationService.NavigateToPopupSaving(SelectionType.FromSaving,vm.FromSelectedAccountID == null || vm.FromSelectedAccountID.Value < 0 ?  null : vm.FromSelectedAccountID.Value);
                });

                vm.ToSavingSelectionCommand = new Command(async () =>
                {
                    await Navigation.PushPopupAsync(new ClosePopupControl((int)scrollView.Height));
                    await vm.NavigationService.NavigateToPopupSaving(SelectionType.ToSaving,vm.ToSelectedAccountID == null || vm.ToSelectedAccountID.Value < 0 ? null : vm.ToSelectedAccountID.Value);
                });
            }
        }

        protected override void OnAppearing()
        {
            FixKeyboardBug();

            if(BindingContext is ITransferSavingsViewModel vm)
            {
                // Transfer types without a case here leave both background colours unchanged.
                switch (vm.TransferType)
                {
                    case TransferType.Savings:
                        BackgroundColor = Color.FromHex("#720054");
                        this.ShellBackgroundColor = Color.FromHex("#720054");
                        break;
                    case TransferType.Invest:
                        BackgroundColor = Color.FromHex("#DD2C00");
                        this.ShellBackgroundColor = Color.FromHex("#DD2C00");
                        break;
                    case TransferType.Loans:
                        BackgroundColor = Color.FromHex("#FB8C00");
                        this.ShellBackgroundColor = Color.FromHex("#FB8C00");
                        break;
                }
            }

            // Calls base.OnAppearing directly on the main thread; from any other thread it is
            // queued there instead.
            if(MainThread.IsMainThread)
                base.OnAppearing();
            else
                MainThread.BeginInvokeOnMainThread(() => base.OnAppearing());
        }
    }
}
