/*
 * Fills the member's digital card. Init loads the person info, then, only if that succeeds, the
 * photo. Dates are formatted as day/month/year, and the back image is pointed at a server URL
 * built from the session's AppVersionID. The flip command toggles IsFront; IsBack is always its
 * opposite, and both are raised together.
 */
using Acr.UserDialogs;
using drarolix.DataBase;
using drarolix.Models.Base;
using drarolix.Services;
using System;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace drarolix.ViewModels
{
    /// <summary>
    /// The member's digital card; tapping either side turns it over.
    /// </summary>
    public class DigitalCardViewModel : BaseViewModel
    {
        private readonly IApiDataService _ApiDataService;
        /// <summary>
        /// The card opens on its front side.
        /// </summary>
        private bool _IsFront = true;
        private string _CompanyName;
        private bool _IsCompanyNameVisible;
        private string _VirtualID;
        private string _Person_IdNumber;
        private string _FullName;
        private string _EnrollmentDate;
        private string _CustomerStatus;
        private string _DateOfBirth;
        private string _RegionName;
        private string _PreferredName;
        private ImageSource _DigitalCardBackImage;

        public DigitalCardViewModel(INavService navService, IApiDataService apiDataService, IAnalyticsService analyticsService, IUserDialogs dialogs, IPathService dbPathService, AppData data)
            : base(navService, analyticsService, dialogs, dbPathService, data)
        {
            _ApiDataService = apiDataService;
            GotoDigitalCardCommand = new Command(() => IsFront = !IsFront);
        }

        public Command GotoDigitalCardCommand { get; }

        public bool IsFront
        {
            get => _IsFront;
            set
            {
                _IsFront = value;
                OnPropertyChanged();
                OnPropertyChanged(nameof(IsBack));
            }
        }

        public bool IsBack => !IsFront;

        public string CompanyName { get => _CompanyName; set { _CompanyName = value; OnPropertyChanged(); } }
        public bool IsCompanyNameVisible { get => _IsCompanyNameVisible; set { _IsCompanyNameVisible = value; OnPropertyChanged(); } }
        public string VirtualID { get => _VirtualID; set { _VirtualID = value; OnPropertyChanged(); } }
        public string Person_IdNumber { get => _Person_IdNumber; set { _Person_IdNumber = value; OnPropertyChanged(); } }
        public string FullName { get => _FullName; set { _FullName = value; OnPropertyChanged(); } }
        public string EnrollmentDate { get => _EnrollmentDate; set { _EnrollmentDate = value; OnPropertyChanged(); } }
        public string CustomerStatus { get => _CustomerStatus; set { _CustomerStatus = value; OnPropertyChanged(); } }
        public string DateOfBirth { get => _DateOfBirth; set { _DateOfBirth = value; OnPropertyChanged(); } }
        public string RegionName { get => _RegionName; set { _RegionName = value; OnPropertyChanged(); } }
        public string PreferredName { get => _PreferredName; set { _PreferredName = value; OnPropertyChanged(); } }
        public ImageSource DigitalCardBackImage { get => _DigitalCardBackImage; set { _DigitalCardBackImage = value; OnPropertyChanged(); } }

        public override async Task Init()
        {
            IsBusy = true;
            var info = await _ApiDataService.GetCustomerPersonInfo(new BaseRequest());
            if (info?.SessionTag?.IsSuccessFull == true)
            {
                CompanyName = info.CompanyName;
                // The company line shows only when the member's card names one.
                IsCompanyNameVisible = !string.IsNullOrEmpty(info.CompanyName);
                VirtualID = info.VirtualID;
                Person_IdNumber = info.Person_IdNumber;
                FullName = info.FullName;
                // A missing date gives null rather than text. The '/' in the format is the current
                // culture's date separator.
                EnrollmentDate = info.EnrollmentDate?.ToString("dd/MM/yyyy");
                CustomerStatus = info.CustomerStatus;
                DateOfBirth = info.DateOfBirth?.ToString("dd/MM/yyyy");
                RegionName = info.RegionName;
                PreferredName = info.PreferredName;
                // The relative path is resolved against BaseUri by Uri rules. It is appended to
                // BaseUri's path only when that path ends in '/'; otherwise the last segment is
                // replaced.
                DigitalCardBackImage = ImageSource.FromUri(new Uri(_ApiDataService.BaseUri, $"api/CustomerInformation/GetDigitalCardBackImage/{info.SessionTag.AppVersionID}"));
                // The photo is requested only after the info call succeeds. A failed photo call is
                // silent and leaves the previous Photo.
                var photo = await _ApiDataService.GetCustomerPhoto(new BaseRequest());
                if (photo?.SessionTag?.IsSuccessFull == true)
                {
                    // Photo is static and shared by every view model, but PhotoSource is raised
                    // only on this instance. Other screens bound to it do not refresh here.
                    Photo = photo.Photo;
                    OnPropertyChanged(nameof(PhotoSource));
                }
            }
            else
                await ShowMessageAsync(info?.SessionTag);
            IsBusy = false;
        }
    }
}
