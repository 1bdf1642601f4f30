/*
 * Lets the member pick a source and a destination savings account, enter an amount, an optional
 * interest amount and a description, and then opens the confirmation screen. Init loads the
 * accounts from the back end. NavigateToPopupSaving opens the selection popup, and the chosen
 * account comes back through a MessagingCenter message that the constructor subscribed to.
 * Choosing the source account resets the range rules on the amount and interest fields from that
 * account's balances. SaveAsync validates every field and builds the figures that the confirmation
 * screen shows and sends.
 */
using Acr.UserDialogs;
using drarolix.DataBase;
using drarolix.Helpers.Validations;
using drarolix.Models;
using drarolix.Models.Base;
using drarolix.Services;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace drarolix.ViewModels
{
    /// <summary>
    /// Which side of the transfer the saving selection popup fills.
    /// </summary>
    public enum SelectionType
    {
        /// <summary>
        /// FromSaving routes the next popup choice to the source account. Any other value routes it
        /// to the destination.
        /// </summary>
        FromSaving,
        ToSaving
    }

    /// <summary>
    /// The kind of transfer, which picks the page colour.
    /// </summary>
    public enum TransferType
    {
        Savings,
        Invest,
        Loans
    }

    /// <summary>
    /// Exposes the transfer kind without requiring the concrete view model type.
    /// </summary>
    public interface ITransferSavingsViewModel
    {
        TransferType TransferType { get; }
    }

    /// <summary>
    /// A transfer between two of the member's savings accounts: the accounts, the amounts and the
    /// description, checked before the confirmation opens.
    /// </summary>
    public class TransferSavingsAccountsViewModel : BaseViewModel, ITransferSavingsViewModel
    {
        private readonly IApiDataService _ApiDataService;
        /// <summary>
        /// NavigateToPopupSaving sets this before opening the popup, and the message handler reads
        /// it to decide which side the returned account fills.
        /// </summary>
        private SelectionType _SelectionType;
        private SavingsAccountItem _FromSavingSelected;
        private SavingsAccountItem _ToSavingSelected;
        /// <summary>
        /// This starts false and becomes true only after a successful Init. A failed load leaves it
        /// unchanged.
        /// </summary>
        private bool _IsButtonEnabled;
        private bool _IsInterestBalanceVisible;
        private bool _IsInterestAmountEnabled;
        private Command _FromSavingSelectionCommand;
        private Command _ToSavingSelectionCommand;

        public TransferSavingsAccountsViewModel(INavService navService, IApiDataService apiDataService, IAnalyticsService analyticsService, IUserDialogs dialogs, IPathService dbPathService, AppData data)
            : base(navService, analyticsService, dialogs, dbPathService, data)
        {
            _ApiDataService = apiDataService;
            Title = "Transferencia";
            // Both account ids and the description get their rules once, here. The amount and
            // interest rules depend on the source account, so the FromSavingSelected setter adds
            // them instead.
            FromSelectedAccountID.Validations.Add(new IsNotNullOrEmptyRule<int?> { ValidationMessage = "Cuenta Requerida" });
            ToSelectedAccountID.Validations.Add(new IsNotNullOrEmptyRule<int?> { ValidationMessage = "Cuenta Requerida" });
            Description.Validations.Add(new IsNotNullOrEmptyRule<string> { ValidationMessage = "Descripción Requerida" });
            ValidateDescriptionCommand = new Command(() => Description.Validate());
            ValidateAmountCommand = new Command(() => Amount.Validate());
            ValidateInterestAmountCommand = new Command(() => InterestAmount.Validate());
            SaveSavingTapCommand = new Command(async () => await SaveAsync());
            CancelSavingTapCommand = new Command(async () => await NavService.GoBack());
            // Because this instance is passed as the source filter, only SavingSelection messages
            // sent with this very view model as the sender reach the handler.
            MessagingCenter.Subscribe<TransferSavingsAccountsViewModel, SavingsAccountItem>(this, "SavingSelection", (sender, obj) =>
            {
                if (_SelectionType == SelectionType.FromSaving)
                    FromSavingSelected = obj;
                else
                    ToSavingSelected = obj;
            }, this);
        }

        /// <summary>
        /// Set by the page once it is bound (they open its popups), so they say they changed.
        /// </summary>
        public Command FromSavingSelectionCommand { get => _FromSavingSelectionCommand; set { _FromSavingSelectionCommand = value; OnPropertyChanged(); } }
        public Command ToSavingSelectionCommand { get => _ToSavingSelectionCommand; set { _ToSavingSelectionCommand = value; OnPropertyChanged(); } }
        public Command ValidateDescriptionCommand { get; }
        public Command ValidateAmountCommand { get; }
        public Command ValidateInterestAmountCommand { get; }
        public Command SaveSavingTapCommand { get; }
        public Command CancelSavingTapCommand { get; }

        public TransferType TransferType { get; set; } = TransferType.Savings;

        /// <summary>
        /// What the page opens the saving selection popup through.
        /// </summary>
        public TransferSavingsAccountsViewModel NavigationService => this;

        public List<SavingsAccountItem> SavingsAccounts { get; set; } = new List<SavingsAccountItem>();

        public ValidatableObject<int?> FromSelectedAccountID { get; } = new ValidatableObject<int?>();
        public ValidatableObject<int?> ToSelectedAccountID { get; } = new ValidatableObject<int?>();
        public ValidatableObject<string> Description { get; } = new ValidatableObject<string>();
        public ValidatableObject<decimal> Amount { get; } = new ValidatableObject<decimal>();
        public ValidatableObject<decimal> InterestAmount { get; } = new ValidatableObject<decimal>();

        public bool IsButtonEnabled { get => _IsButtonEnabled; set { _IsButtonEnabled = value; OnPropertyChanged(); } }
        public bool IsInterestBalanceVisible { get => _IsInterestBalanceVisible; set { _IsInterestBalanceVisible = value; OnPropertyChanged(); } }
        public bool IsInterestAmountEnabled { get => _IsInterestAmountEnabled; set { _IsInterestAmountEnabled = value; OnPropertyChanged(); } }

        /// <summary>
        /// Setting the source account rebuilds the amount and interest rules. For example, an
        /// account with 500 available and 20 interest allows an amount from 1 to 500 and interest
        /// from 0 to 20, and shows and enables the interest field. With 0 interest the field is
        /// hidden and disabled. Setting null clears both rule lists and leaves the interest field
        /// off, because the null comparison is false.
        /// </summary>
        public SavingsAccountItem FromSavingSelected
        {
            get => _FromSavingSelected;
            set
            {
                _FromSavingSelected = value;
                FromSelectedAccountID.Value = value?.SAV_SavingsAccount_Id;
                // The amount may be at most what the source account has available.
                Amount.Validations.Clear();
                if (value != null)
                    Amount.Validations.Add(new IsValidRangeRule<decimal> { MinValue = 1, MaxValue = value.SavingsAccount_AvailableBalance, Type = NumberType.Amount });
                // The interest may move too when the account has some, at most all of it.
                IsInterestBalanceVisible = IsInterestAmountEnabled = value?.SavingsAccount_InterestBalance > 0;
                InterestAmount.Validations.Clear();
                if (value != null)
                    InterestAmount.Validations.Add(new IsValidRangeRule<decimal> { MinValue = 0, MaxValue = value.SavingsAccount_InterestBalance, Type = NumberType.Amount });
                // The change is announced only after the id and rules are updated, so bindings
                // that react to it see the new limits.
                OnPropertyChanged();
            }
        }

        public SavingsAccountItem ToSavingSelected
        {
            get => _ToSavingSelected;
            set
            {
                // The destination gets no range rules: only its id is checked, by the rule added
                // in the constructor.
                _ToSavingSelected = value;
                ToSelectedAccountID.Value = value?.SAV_SavingsAccount_Id;
                OnPropertyChanged();
            }
        }

        public override async Task Init()
        {
            IsBusy = true;
            var response = await _ApiDataService.GetCustomerSavings(new BaseRequest());
            IsBusy = false;
            // On a failed or missing response the method shows the session tag and stops. The
            // previous list and selections stay as they were.
            if (response?.SessionTag?.IsSuccessFull != true)
            {
                await ShowMessageAsync(response?.SessionTag);
                return;
            }
            // A null list from the server becomes an empty one, so the selection lookups and the
            // popup copy never see null.
            SavingsAccounts = response.Savings ?? new List<SavingsAccountItem>();
            // After a transfer the chosen accounts show what the server now holds.
            FromSavingSelected = SavingsAccounts.FirstOrDefault(x => x.SAV_SavingsAccount_Id == FromSavingSelected?.SAV_SavingsAccount_Id);
            ToSavingSelected = SavingsAccounts.FirstOrDefault(x => x.SAV_SavingsAccount_Id == ToSavingSelected?.SAV_SavingsAccount_Id);
            IsButtonEnabled = true;
        }

        /// <summary>
        /// Opens the saving selection with the member's accounts; the account chosen comes back
        /// by message for the given side.
        /// </summary>
        public Task NavigateToPopupSaving(SelectionType selectionType, int? selectedAccountId)
        {
            _SelectionType = selectionType;
            // The popup gets a new list holding the same account objects. Changes to that list do
            // not touch SavingsAccounts, but changes to an account object would.
            var parameter = new SavingSelectionTypeBase { Items = new List<SavingsAccountItem>(SavingsAccounts), ProcessType = SavingModalSelectionType.Transfer };
            return NavService.NavigateModalTo<SavingAccountSelectionViewModel, SavingSelectionTypeBase>(parameter);
        }

        private async Task SaveAsync()
        {
            // Building the array runs all five Validate calls before All checks them, so every
            // field shows its message at once instead of stopping at the first failure as &&
            // would.
            var valid = new[] { FromSelectedAccountID.Validate(), ToSelectedAccountID.Validate(), Description.Validate(), Amount.Validate(), InterestAmount.Validate() }.All(x => x);
            if (!valid || IsBusy)
                return;
            var calculations = new SavingsTransferCalculations
            {
                FromSavingSelected = FromSavingSelected,
                ToSavingSelected = ToSavingSelected,
                TransactionAmount = Amount.Value,
                TransferDetail = Description.Value,
                InterestEnabled = IsInterestAmountEnabled,
                InterestAmountTransaction = IsInterestAmountEnabled ? InterestAmount.Value : 0,
                FromNewCapitalBalance = FromSavingSelected.SavingsAccount_AvailableBalance - Amount.Value,
                ToNewCapitalBalance = ToSavingSelected.SavingsAccount_CapitalBalance + Amount.Value,
                NewInterestBalance = FromSavingSelected.SavingsAccount_InterestBalance - (IsInterestAmountEnabled ? InterestAmount.Value : 0),
                ToNewInterestBalance = ToSavingSelected.SavingsAccount_InterestBalance + (IsInterestAmountEnabled ? InterestAmount.Value : 0)
            };
            // This pushes the confirmation screen with the prepared figures. Nothing is sent to
            // the back end until the member confirms there.
            await NavService.NavigateTo<TransferSavingsAccountsConfirmationViewModel, SavingsTransferCalculations>(calculations);
        }
    }
}
