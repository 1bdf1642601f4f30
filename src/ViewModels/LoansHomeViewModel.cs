/*
 * Builds the loans menu from the server's "LOAN" category and routes taps on its items. Init loads
 * the category: when the whole category is disabled by schedule, the menu is emptied and an alert
 * shown. Otherwise each server item becomes a HomeItem whose Action is MenuButtonCommand and whose
 * Option is the item's page name. A tap finds the item by that option, stops on a
 * schedule-disabled item, passes the item's token flag to ValidateToken and goes on only on Yes,
 * then navigates by the option code. IsBusy keeps a second tap from running while one is handled.
 */
using drarolix.Models.Base;
using drarolix.Models.Request;
using drarolix.Services;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace drarolix.ViewModels
{
    public class LoansHomeViewModel : BaseViewModel
    {
        private readonly IApiDataService _ApiDataService;

        public LoansHomeViewModel(INavService navService, IApiDataService apiDataService,
            IAnalyticsService analyticsService, Acr.UserDialogs.IUserDialogs dialogs, DataBase.IPathService dbPathService, Models.Base.AppData data)
            : base(navService, analyticsService, dialogs, dbPathService, data)
        {
            _ApiDataService = apiDataService;

            _MenuItems = new ObservableCollection<HomeItem>();

            // Every menu item built in LoadMenuItems shares this command, which receives that
            // item's option string.
            MenuButtonCommand = new Command<string>(async (obj) => await MenuButtonCommandAsync(obj));


        }

        #region Observable Properties

        private ObservableCollection<HomeItem> _MenuItems;

        public ObservableCollection<HomeItem> MenuItems
        {
            get { return _MenuItems; }
            set
            {
                _MenuItems = value;
                OnPropertyChanged(nameof(MenuItems));
            }
        }


        #endregion Observable Properties

        #region Icommand properties

        public Command MenuButtonCommand { get; set; }

        #endregion Icommand properties

        #region Commands

        private async Task MenuButtonCommandAsync(string option)
        {
            if (IsBusy)
                return;

            IsBusy = true;

            try
            {
                // When several items share an Option, the first one is used.
                var selection = MenuItems.Where(x => x.Option == option).FirstOrDefault();

                if (selection != null && selection.IsDisabledBySchedule)
                {
                    // An empty ERP_MenuItem_Obs falls back to the generic message; the return
                    // below still runs the finally, so IsBusy is reset.
                    await Dialogs.AlertAsync(new Acr.UserDialogs.AlertConfig { Title = "Opción Desactivada Temporalmente", Message = string.IsNullOrEmpty(selection.ERP_MenuItem_Obs) ? "Esta opción a sido desactivada temporalmente por su organización." : selection.ERP_MenuItem_Obs, OkText = "Aceptar" });
                    return;
                }

                // Any result other than Yes cancels the tap without navigating.
                if (await ValidateToken(selection.ERP_MenuItem_TokenRequired) != Acr.UserDialogs.ConfirmResult.Yes)
                {
                    return;
                }

                // Option codes come from the server's PageName; a code not listed here shows an
                // alert instead of navigating.
                switch (option)
                {
                    case "VIEWLOANS":
                        await NavService.NavigateTo<LoanOperationViewModel>();
                        break;
                    case "VIEWLOANSREVOLVING":
                        await NavService.NavigateTo<LoanOperationRevolvingViewModel>();
                        break;
                    case "CREATELOANA":
                        await NavService.NavigateTo<LoanaAvailableAmountsViewModel>();
                        break;   
                    case "LOANCALC":
                        await NavService.NavigateTo<LoanCalculatorViewModel>();
                        break;
                    case "LOANPAY":
                        await NavService.NavigateTo<LoanOperationForPaymentViewModel>();
                        break;
                    default:
                        await Dialogs.AlertAsync(new Acr.UserDialogs.AlertConfig { Message = "Opción No Existe. Consulte con el administrador del sistema", Title = "Mensaje Importante", OkText = "Aceptar" });
                        break;
                }
            }
            finally
            {
                IsBusy = false;
            }
        }

        #endregion Command


        public override async Task Init()
        {
            await LoadMenuItems();

        }

        private async Task LoadMenuItems()
        {

            // There is no exception handling here, so a failing call propagates to Init's caller.
            var response = await this._ApiDataService.GetMenuCategoryItems(new MenuAppRequest { Category = "LOAN" });

            // On an unsuccessful response or a missing category, MenuItems is left as it was.
            if (response.SessionTag.IsSuccessFull && response.Category != null)
            {

                if (response.Category.IsDisabledBySchedule)
                {
                    // A new empty collection replaces the bound one, so no option is left to tap.
                    MenuItems = new ObservableCollection<HomeItem>();
                    await Dialogs.AlertAsync(new Acr.UserDialogs.AlertConfig { Message = string.IsNullOrEmpty(response.Category.ERP_MenuItem_Obs) ? "Esta opción a sido desactivada temporalmente por su organización." : response.Category.ERP_MenuItem_Obs, Title = "Opción Desactivada Temporalmente", OkText = "Aceptar" });
                }
                else
                {
                    MenuItems = new ObservableCollection<HomeItem>();

                    if (response.Category.MenuItems != null)
                    {
                        // Items are added in the order received; ERP_MenuItem_Order is copied but
                        // not used to sort here.
                        foreach (var item in response.Category.MenuItems)
                            MenuItems.Add(new HomeItem { Action = MenuButtonCommand, ERP_MenuItem_IsNewIndicator = item.ERP_MenuItem_IsNewIndicator, ERP_MenuItem_CustomIcon = item.ERP_MenuItem_CustomIcon, Name = item.Title, Option = item.PageName, ERP_MenuItem_Order = item.ERP_MenuItem_Order, ERP_MenuItem_Status = item.ERP_MenuItem_Status, ERP_MenuItem_TokenRequired = item.ERP_MenuItem_TokenRequired, ERP_MenuItem_Url = item.ERP_MenuItem_Url, IsDisabledBySchedule = item.IsDisabledBySchedule, ERP_MenuItem_Obs = item.ERP_MenuItem_Obs });
                    }
                }
            }
        }
    }
}
