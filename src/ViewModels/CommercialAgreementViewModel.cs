/*
 * Shows a category's commercial agreement coupons, lets the user filter them by text and opens a
 * popup that lets the user reach a coupon's agreement by WhatsApp, e-mail or phone. Init triggers
 * LoadCoupons, which fetches the category's agreements, flattens their coupons into
 * CommercialAgreementsCoupons with image URLs and contact data copied from the parent agreement,
 * and snapshots them into OriginalList. SearchCommand always filters that snapshot, never the
 * current display. ViewMoreInfoCommand copies SelectedItem's data into view model properties and
 * binds the popup page to this same instance, so SelectedItem must be set before it runs.
 */
using Acr.UserDialogs;
using drarolix.DataBase;
using drarolix.Models.Base;
using drarolix.Models.Response;
using drarolix.Services;
using drarolix.Views.CustomControls;
using Rg.Plugins.Popup.Services;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace drarolix.ViewModels
{
    public class CommercialAgreementViewModel : BaseViewModel<CommercialAgreementCategoryType>
    {
        #region Propiedades

        private string _SearchValue = string.Empty;
        public string SearchValue
        {
            get
            {
                return _SearchValue;
            }
            set
            {
                _SearchValue = value;
                OnPropertyChanged(nameof(SearchValue));
            }
        }

        /// <summary>
        /// Builds a new Command on each read. A coupon matches when the search text appears,
        /// ignoring case, in its name, its detail or its agreement's name. An empty SearchValue
        /// makes IndexOf return 0, so every coupon matches; if nothing matches, for example
        /// searching "zzz", the full OriginalList is shown instead of an empty list.
        /// </summary>
        public ICommand SearchCommand
        {
            get
            {
                return new Command(() =>
                {
                    var query = this.OriginalList.Where(x => x.CommercialAgreementCoupon_Name.IndexOf(this.SearchValue, StringComparison.InvariantCultureIgnoreCase) != -1
                    || x.CommercialAgreementCoupon_Detail.IndexOf(this.SearchValue, StringComparison.InvariantCultureIgnoreCase) != -1
                    || x.CommercialAgreement?.CommercialAgreement_Name.IndexOf(this.SearchValue, StringComparison.InvariantCultureIgnoreCase) != -1);

                    if (query != null && query.Count() > 0)
                    {
                        // Empties the collection currently shown before a fresh collection is
                        // assigned, which raises the change notification for the bound view.
                        this._CommercialAgreementsCoupons.Clear();
                        this.CommercialAgreementsCoupons = new ObservableCollection<CommercialAgreementCoupon>(query);
                    }
                    else
                    {
                        this.CommercialAgreementsCoupons = new ObservableCollection<CommercialAgreementCoupon>(this.OriginalList);
                    }
                });
            }
        }

        /// <summary>
        /// Snapshot of every loaded coupon, rebuilt after each successful load; search reads from
        /// this rather than the displayed collection.
        /// </summary>
        public List<CommercialAgreementCoupon> OriginalList { get; set; }
        public ICommand ViewMoreInfoCommand
        {
            get
            {
                // Reads SelectedItem without a null check, so a coupon has to be selected before
                // this runs. The popup page gets this view model as its BindingContext, so it
                // shows the properties set here.
                return new Command(async () =>
                {
                    // Popup
                    TermAndConditions = SelectedItem.CommercialAgreementCoupon_TemsAndConditions;
                    Limitations = SelectedItem.CommercialAgreementCoupon_Limitations;

                    Whatsapp = this.SelectedItem.Whatsapp;
                    vlcEmail = this.SelectedItem.Email;
                    Phone = this.SelectedItem.Phone;

                    // Each contact option is shown only when the coupon has a non-empty value for
                    // it.
                    IsVisibleWhatsapp = string.IsNullOrEmpty(this.SelectedItem.Whatsapp) ? false : true;
                    vlcIsVisibleEmail = string.IsNullOrEmpty(this.SelectedItem.Email) ? false : true;
                    IsVisiblePhone = string.IsNullOrEmpty(this.SelectedItem.Phone) ? false : true;

                    var page = new CommercialAgreementCouponInfoPage()
                    {
                        BindingContext = this
                    };

                    await PopupNavigation.Instance.PushAsync(page);
                });
            }
        }

        /// <summary>
        /// Assigned in the constructor; each takes the contact string as the command parameter.
        /// </summary>
        public ICommand WhatsappCommand { get; set; }
        public ICommand EmailCommand { get; set; }
        public ICommand PhoneCommand { get; set; }

        private string _Whatsapp;
        public string Whatsapp
        {
            get
            {
                return _Whatsapp;
            }
            set
            {
                _Whatsapp = value;
                OnPropertyChanged(nameof(Whatsapp));
            }
        }

        private string _vlcEmail;
        public string vlcEmail
        {
            get
            {
                return _vlcEmail;
            }
            set
            {
                _vlcEmail = value;
                OnPropertyChanged(nameof(vlcEmail));
            }
        }

        private string _Phone;
        public string Phone
        {
            get
            {
                return _Phone;
            }
            set
            {
                _Phone = value;
                OnPropertyChanged(nameof(Phone));
            }
        }

        private bool _IsVisibleWhatsapp;
        public bool IsVisibleWhatsapp
        {
            get
            {
                return _IsVisibleWhatsapp;
            }
            set
            {
                _IsVisibleWhatsapp = value;
                OnPropertyChanged(nameof(IsVisibleWhatsapp));
            }
        }

        private bool _vlcIsVisibleEmail;
        public bool vlcIsVisibleEmail
        {
            get
            {
                return _vlcIsVisibleEmail;
            }
            set
            {
                _vlcIsVisibleEmail = value;
                OnPropertyChanged(nameof(vlcIsVisibleEmail));
            }
        }

        private bool _IsVisiblePhone;
        public bool IsVisiblePhone
        {
            get
            {
                return _IsVisiblePhone;
            }
            set
            {
                _IsVisiblePhone = value;
                OnPropertyChanged(nameof(IsVisiblePhone));
            }
        }

        private CommercialAgreementCoupon _SelectedItem;
        public CommercialAgreementCoupon SelectedItem
        {
            get
            {
                return _SelectedItem;
            }
            set
            {
                _SelectedItem = value;
                OnPropertyChanged(nameof(SelectedItem));
            }
        }

        public ICommand CloseAdditionalInfoCommand
        {
            get
            {
                // PopAllAsync closes every popup on the stack, not only the info page.
                return new Command(async () =>
                {
                 
                    await PopupNavigation.Instance.PopAllAsync();

                });
            }
        }

        #endregion

        #region Servicios
        readonly IApiDataService _ApiDataService;

        #endregion

        #region Variables
        private ObservableCollection<CommercialAgreementCoupon> _CommercialAgreementsCoupons;
        #endregion
        /// <summary>
        /// Starts with an empty coupon collection and an empty OriginalList, so Init's Count == 0
        /// test sees no coupons until a load has added some.
        /// </summary>
        public CommercialAgreementViewModel(INavService navService, IApiDataService apiDataService,
            IAnalyticsService analyticsService, IUserDialogs dialogs, IPathService dbPathService, AppData data) : base(navService, analyticsService, dialogs, dbPathService, data)
        {
            _ApiDataService = apiDataService;

            _CommercialAgreementsCoupons = new ObservableCollection<CommercialAgreementCoupon>();
            this.OriginalList = new List<CommercialAgreementCoupon>();

            WhatsappCommand = new Command<string>(async (vlcWhatsApp) => await LoadWhatsapp(vlcWhatsApp));
            EmailCommand = new Command<string>(async (vlcMail) => await LoadEmail(vlcMail));
            PhoneCommand = new Command<string>(async (vlcPhone) => await LoadPhone(vlcPhone));
        }


        #region Acciones
        /// <summary>
        /// Opens WhatsApp on the given number with a prefilled "CONVENIOS" message carrying the
        /// server application version name and the user name. Any exception, including one from
        /// building the Uri, is turned into an alert that shows the number.
        /// </summary>
        private async Task LoadWhatsapp(string pvcWhatsapp)
        {
            try
            {
                await Launcher.OpenAsync(new Uri("whatsapp://send?phone=" + pvcWhatsapp + "&text=CONVENIOS - " + this.Data.AppVersionInfo.ServerApplicationVersion_Name + " -  " + this.Data.UserInfo.UserName));
            }
            catch
            {
                await Dialogs.AlertAsync(new AlertConfig
                {
                    Message = "No se pudo abrir WhatsApp con el Chat #" + pvcWhatsapp + " ",
                    OkText = "Aceptar",
                    Title = "WhatsApp"
                });
            }
        }

        /// <summary>
        /// Composes an e-mail to the given address with an empty body and the same version and user
        /// name subject as the WhatsApp message. Both catch blocks show the same alert.
        /// </summary>
        private async Task LoadEmail(string pvcEmail)
        {
            try
            {

                await Xamarin.Essentials.Email.ComposeAsync(new EmailMessage
                {
                    Subject = "CONVENIOS - " + this.Data.AppVersionInfo.ServerApplicationVersion_Name + "  -  " + this.Data.UserInfo.UserName,
                    Body = "",
                    To = new List<string> { pvcEmail }
                });
            }
            catch (FeatureNotSupportedException)
            {
                await Dialogs.AlertAsync(new AlertConfig
                {
                    Message = "No se pudo abrir la aplicación prederminada para enviar correos",
                    OkText = "Aceptar",
                    Title = "e-Mail"
                });

            }
            catch (Exception ex)
            {
                await Dialogs.AlertAsync(new AlertConfig
                {
                    Message = "No se pudo abrir la aplicación prederminada para enviar correos",
                    OkText = "Aceptar",
                    Title = "e-Mail"
                });

            }
        }

        /// <summary>
        /// Hands a tel: URI to the platform launcher; any failure shows an alert naming the number.
        /// </summary>
        private async Task LoadPhone(string pvcPhone)
        {
            try
            {
                await Launcher.OpenAsync(new Uri("tel:" + pvcPhone));

            }
            catch
            {
                await Dialogs.AlertAsync(new AlertConfig
                {
                    Message = "No se pudo abrir Telefono #" + pvcPhone + " ",
                    OkText = "Aceptar",
                    Title = "Telefono"
                });
            }
        }
        #endregion

        #region Propiedades
        public ObservableCollection<CommercialAgreementCoupon> CommercialAgreementsCoupons
        {
            get
            {
                return _CommercialAgreementsCoupons;
            }
            set
            {
                _CommercialAgreementsCoupons = value;
                OnPropertyChanged(nameof(CommercialAgreementsCoupons));
            }
        }

        private double _HeightRequest;
        public double HeightRequest
        {
            get
            {
                return _HeightRequest;
            }
            set
            {
                _HeightRequest = value;
                OnPropertyChanged(nameof(HeightRequest));
            }
        }
        #endregion

        #region Metodos
        /// <summary>
        /// Returns at once if a load is already running, so overlapping calls do nothing. IsBusy is
        /// cleared in finally, so it is reset even when the service call throws. After a throw,
        /// response stays null and the method returns without changing the list.
        /// </summary>
        private async Task LoadCoupons(int pvnCategoryID)
        {
            if (IsBusy)
                return;

            this.IsBusy = true;

            CommercialAgreementAppResponse response = null;
            BaseRequest request = null;

            try
            {
                // The loading dialog is disposed, and so closed, when the using block ends, before
                // the response is processed.
                using (Dialogs.Loading("Cargando Cupones...", null, null, true))
                {
                    AnalyticsService.TrackEvent("Cargando Convenios",
                        new Dictionary<string, string>() { { "Method", "ViewModel.LoadCoupons()" } });

                    request = new BaseRequest { ID = pvnCategoryID };

                    response = await _ApiDataService.GetCommercialAgreementCoupons(request);
                }
            }
            catch (Exception e)
            {
                this.AnalyticsService.TrackError(e, new Dictionary<string, string>() { { "Method", "ViewModel.LoadSuppliers()" } });
            }
            finally
            {
                this.IsBusy = false;
            }

            if (response == null)
                return;

            if (response.SessionTag.IsSuccessFull)
            {              

                // Coupons are appended to the existing collection, so each coupon gets its
                // category as CommercialAgreement and inherits that category's WhatsApp, phone and
                // e-mail.
                foreach (var category in response.Agreements)
                {
                    foreach (var coupon in category.Coupons)
                    {
                        coupon.CouponImageUrl = new Uri(_ApiDataService.BaseUri, "api/CommercialAgreement/GetCommercialCouponImage").ToString() + $"/{request.SessionTag.AppVersionID}/{coupon.DRAROLIX_CommercialAgreementCoupon_Id}";
                        // Set again for every coupon from that coupon's agreement id, so the
                        // category keeps the value written for its last coupon.
                        category.AgreementImageUrl  = new Uri(_ApiDataService.BaseUri, "api/CommercialAgreement/GetCommercialImage").ToString() + $"/{request.SessionTag.AppVersionID}/{coupon.DRAROLIX_CommercialAgreement_Id}";

                        coupon.CommercialAgreement = category;

                        // A null percentage compares as not greater than 0, so only a positive
                        // percentage makes the badge visible.
                        coupon.IsVisibleDiscountPercentage = coupon.CommercialAgreementCoupon_DiscountPercentage > 0 && coupon.CommercialAgreementCoupon_DiscountPercentage != null ? true : false;

                        coupon.Whatsapp = category.CommercialAgreement_WhatsAppNumber;
                        coupon.Phone = category.CommercialAgreement_ContactPhoneNumber;
                        coupon.Email = category.CommercialAgreement_Email;

                        this.CommercialAgreementsCoupons.Add(coupon);
                    }
                }
                // Copies the list after the loop so later searches replace
                // CommercialAgreementsCoupons without touching this snapshot.
                this.OriginalList = new List<CommercialAgreementCoupon>(this.CommercialAgreementsCoupons);

                // Gives 200 units per coupon, for example 3 coupons give 600; the ?? 1 fallback
                // only applies if the collection is null.
                this.HeightRequest = ((this.CommercialAgreementsCoupons?.Count ?? 1) * 200);

            }
            else
            {
                 // Any response whose session tag is not successful is reported through
                 // ShowMessageAsync, and the coupon list is left unchanged.
                 await this.ShowMessageAsync(response?.SessionTag, false);
            }

        }

        #endregion

        #region Override
        /// <summary>
        /// Loads only while no coupons are held and a category is given. After a load that added
        /// coupons, later calls keep the current list, but a load that returned none leaves Count
        /// at 0, so the next call loads again.
        /// </summary>
        public override async Task Init(CommercialAgreementCategoryType parameter)
        {
            if (this._CommercialAgreementsCoupons.Count == 0 && parameter != null)
            {
                await LoadCoupons(parameter.DRAROLIX_CommercialAgreementCategoryType_Id.Value);
            }
        }
        #endregion

        #region Popup Additional Info Propiedades
        private string _TermAndConditions;
        public string TermAndConditions
        {
            get
            {
                return _TermAndConditions;
            }
            set
            {
                _TermAndConditions = value;
                OnPropertyChanged(nameof(TermAndConditions));
            }
        }

        private string _Expiration; 
        public string Expiration
        {
            get
            {
                return _Expiration;
            }
            set
            {
                _Expiration = value;
                OnPropertyChanged(nameof(Expiration));
            }
        }

        private string _Limitations;
        public string Limitations
        {
            get
            {
                return _Limitations;
            }
            set
            {
                _Limitations = value;
                OnPropertyChanged(nameof(Limitations));
            }
        }
        #endregion
    }
}
