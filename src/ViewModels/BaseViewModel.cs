using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using System.Threading.Tasks;
using Acr.UserDialogs;
using drarolix.DataBase;
using drarolix.Models.Base;
using drarolix.Services;
using drarolix.Views;
using Lottie.Forms;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;

namespace drarolix.ViewModels
{
    /// <summary>
    /// What every screen's view model shares: the services, the app data, busy state, messages,
    /// the Lottie popup, root navigation inside the master-detail page and the token check.
    /// </summary>
    public abstract class BaseViewModel : INotifyPropertyChanged
    {
        private AppData _Data;
        private bool _isBusy;
        private bool _IsRefreshing;
        private string _Title;

        protected BaseViewModel(INavService navService, IAnalyticsService analyticsService, IUserDialogs dialogs, IPathService dbPathService, AppData data)
        {
            NavService = navService;
            AnalyticsService = analyticsService;
            Dialogs = dialogs;
            _Data = data;
            LottieFinishCommand = new Command(async () => await RemoveLottieAsync());
            AppAutoLogOutCommand = new Command(async () => await NavigateTo<LogOutViewModel>());
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected INavService NavService { get; set; }
        protected IAnalyticsService AnalyticsService { get; set; }
        protected IUserDialogs Dialogs { get; }
        public Command LottieFinishCommand { get; set; }
        public Command AnimationHasFinishedCommand { get; set; }
        /// <summary>
        /// Runs the log out screen, which clears the session once its animation ends.
        /// </summary>
        public Command AppAutoLogOutCommand { get; }

        /// <summary>
        /// The member's photo, shared by every screen until log out clears it.
        /// </summary>
        public static byte[] Photo { get; set; }
        public ImageSource PhotoSource => Photo == null ? null : ImageSource.FromStream(() => new MemoryStream(Photo));

        public AppData Data
        {
            get { return _Data; }
            set
            {
                _Data = value;
                OnPropertyChanged(nameof(Data));
            }
        }

        public bool IsBusy
        {
            get { return _isBusy; }
            set
            {
                _isBusy = value;
                OnPropertyChanged(nameof(IsBusy));
                OnIsBusyChanged();
            }
        }

        public bool IsRefreshing
        {
            get { return _IsRefreshing; }
            set
            {
                _IsRefreshing = value;
                OnPropertyChanged(nameof(IsRefreshing));
            }
        }

        public string Title
        {
            get { return _Title; }
            set
            {
                _Title = value;
                OnPropertyChanged(nameof(Title));
            }
        }

        /// <summary>
        /// How the server asks for the token (Parameters_TokenMode: None, Optional or Required, by
        /// name or number); None when it does not say.
        /// </summary>
        public TokenModeType TokenMode =>
            Enum.TryParse(Data?.AppInfo?.AppParams?.FirstOrDefault(x => x.Parameter_KeyWord == "Parameters_TokenMode")?.Parameter_Value, true, out TokenModeType mode)
                ? mode : TokenModeType.None;

        public virtual Task Init()
        {
            return Task.CompletedTask;
        }

        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        protected virtual void OnIsBusyChanged()
        {
        }

        public async Task RemoveLottieAsync()
        {
            if (IsBusy)
                return;
            _isBusy = true;
            try
            {
                if (PopupNavigation.Instance.PopupStack.Any())
                {
                    await PopupNavigation.Instance.PopAsync();
                    _isBusy = false;
                    AnimationHasFinishedCommand?.Execute(null);
                }
            }
            finally
            {
                _isBusy = false;
            }
        }

        /// <summary>
        /// Puts the view model's page as the new root of the master-detail page's detail, unless
        /// NavService.CanNavigate is off.
        /// </summary>
        public async Task NavigateTo<TVM>() where TVM : BaseViewModel
        {
            if (!NavService.CanNavigate)
                return;
            var mdp = Application.Current.MainPage as MasterDetailPage;
            mdp.IsPresented = false;
            await NavService.ChangeRoot<TVM>();
            mdp.Detail = new NavigationPage(NavService.page);
            NavService.XamarinFormsNav = mdp.Detail.Navigation;
        }

        public async Task ShowMessageAsync(BaseCallInfo info, bool pvbShowSucessMessage = false)
        {
            if (info != null && info.IsSuccessFull && !pvbShowSucessMessage)
            {
                await ShowLottie("success.json");
                return;
            }
            string message;
            if (info == null)
                message = "Ocurrió un problema realizando la operación. Intente de nuevo, si el problema persiste contacte con el administrador.";
            else if (!info.IsSuccessFull && info.Validations != null && info.Validations.Count > 0)
                message = string.Join(" ", info.Validations.Select(x => x.Mensaje));
            else
                message = info.Message;
            await Dialogs.AlertAsync(new AlertConfig()
            {
                Title = "Atención",
                Message = message,
                OkText = "Aceptar",
            });
        }

        public Task ShowLottie(string animation)
        {
            return PopupNavigation.Instance.PushAsync(new PopupLottiePage(animation) { BindingContext = this });
        }

        public Task ShowLottie(string animation, RepeatMode repeatMode)
        {
            return PopupNavigation.Instance.PushAsync(new PopupLottiePage(animation, repeatMode) { BindingContext = this });
        }

        /// <summary>
        /// Asks for the code of the member's token and checks it against the member's key; a member
        /// without a key is sent to enrol one first.
        /// </summary>
        public async Task<TokenResult> ValidateToken()
        {
            var secretKey = Data?.UserInfo?.TFA_SecretKey;
            if (string.IsNullOrEmpty(secretKey))
            {
                await NavService.NavigateTo<TokenActivationViewModel>();
                return TokenResult.EnrollmentMode;
            }
            var prompt = await Dialogs.PromptAsync("Ingrese el código de su token", "Token", "Aceptar", "Cancelar");
            if (!prompt.Ok)
                return TokenResult.Cancel;
            if (IsValidTokenCode(secretKey, prompt.Text?.Trim()))
                return TokenResult.Valid;
            await Dialogs.AlertAsync("El código del token no es válido.", "Atención", "Aceptar");
            return TokenResult.Invalid;
        }

        /// <summary>
        /// For a menu item: Yes when it needs no token (or the token is not in use) or the token is
        /// valid.
        /// </summary>
        public async Task<ConfirmResult> ValidateToken(int tokenRequired)
        {
            if (tokenRequired == 0 || TokenMode == TokenModeType.None
                || (TokenMode == TokenModeType.Optional && string.IsNullOrEmpty(Data?.UserInfo?.TFA_SecretKey)))
                return ConfirmResult.Yes;
            return await ValidateToken() == TokenResult.Valid ? ConfirmResult.Yes : ConfirmResult.No;
        }

        /// <summary>
        /// Time-based one-time code (RFC 6238: HMAC-SHA1, 30 second steps, 6 digits) over the
        /// base32 key; the step before and after are accepted for clock drift.
        /// </summary>
        private static bool IsValidTokenCode(string secretKey, string code)
        {
            const string alphabet = "ABCDEFGHIJKLMNOPQRSTUVWXYZ234567";
            var bits = string.Concat(secretKey.ToUpperInvariant().Where(c => alphabet.IndexOf(c) >= 0)
                .Select(c => Convert.ToString(alphabet.IndexOf(c), 2).PadLeft(5, '0')));
            var key = Enumerable.Range(0, bits.Length / 8).Select(i => Convert.ToByte(bits.Substring(i * 8, 8), 2)).ToArray();
            var step = DateTimeOffset.UtcNow.ToUnixTimeSeconds() / 30;
            using (var hmac = new HMACSHA1(key))
            {
                for (var drift = -1; drift <= 1; drift++)
                {
                    var counter = BitConverter.GetBytes(step + drift);
                    if (BitConverter.IsLittleEndian)
                        Array.Reverse(counter);
                    var hash = hmac.ComputeHash(counter);
                    var offset = hash[hash.Length - 1] & 0x0F;
                    var value = ((hash[offset] & 0x7F) << 24 | hash[offset + 1] << 16 | hash[offset + 2] << 8 | hash[offset + 3]) % 1000000;
                    if (value.ToString("D6") == code)
                        return true;
                }
            }
            return false;
        }
    }

    /// <summary>
    /// A view model opened with a parameter, which Init(T) receives.
    /// </summary>
    public abstract class BaseViewModel<T> : BaseViewModel
    {
        protected BaseViewModel(INavService navService, IAnalyticsService analyticsService, IUserDialogs dialogs, IPathService dbPathService, AppData data)
            : base(navService, analyticsService, dialogs, dbPathService, data)
        {
        }

        public virtual Task Init(T parameter)
        {
            return Task.CompletedTask;
        }
    }
}
