/*
 * Drives a screen that creates or edits one customer beneficiary. Init(CUST_Beneficiary) first
 * awaits LoadParamsAsync, which asks the API service for relationship and beneficiary types and
 * turns them into picker lists headed by an id-0 placeholder. Only then does it copy the given
 * record into the bindable properties or, for null, set defaults for a new record. SaveCommand
 * runs SaveDataAsync, which validates, builds a fresh CUST_Beneficiary from the backing fields and
 * the two selected items, and sends it as an update when CUST_Beneficiary_Id is above zero or as a
 * create otherwise. Loading and saving each return early while the base class's IsBusy flag is
 * set, and a successful save navigates back.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using drarolix.Models.Base;
using drarolix.Models.Response;
using drarolix.Models.Request;
using drarolix.Services;
using Fenvaza.ERP.Services.APP.Models.App.Enums;
using Xamarin.Forms;
using Acr.UserDialogs;
using drarolix.DataBase;

namespace drarolix.ViewModels
{
    /// <summary>
    /// The generic argument CUST_Beneficiary is the navigation parameter type received by
    /// Init(CUST_Beneficiary).
    /// </summary>
    public class CustomerBeneficiaryEditionViewModel : BaseViewModel<CUST_Beneficiary>
    {
        private readonly IApiDataService _ApiDataService;

        #region Attribute
        /// <summary>
        /// Picker source for relationships: the placeholder followed by one ListItem per server
        /// LOVData.
        /// </summary>
        ObservableCollection<ListItem> _RelationshipType;
        /// <summary>
        /// Raw server relationship list, kept as returned by LoadParamsAsync.
        /// </summary>
        ObservableCollection<LOVData> _RelationshipTypesALL;
        ObservableCollection<CUST_BeneficiaryType> _BeneficiaryTypeAll;
        /// <summary>
        /// Holds the beneficiary-type picker items built in LoadParamsAsync, placeholder first.
        /// </summary>
        ObservableCollection<ListItem> _CUST_BeneficiaryType_Id;
        ListItem _SelectedRelationshipTypes;
        ListItem _SelectedBeneficiaryType;

        /// <summary>
        /// The record handed to Init; the update path in SaveDataAsync reads its RowVersionId and
        /// CUST_Beneficiary_Id.
        /// </summary>
        CUST_Beneficiary _Beneficiary;
        byte[] _Beneficiary_AuthorizationDocument;
        string _Beneficiary_AdministratorPhone;
        string _Beneficiary_AdministratorName;
        string _Beneficiary_AdministratorAddress;
        string _Beneficiary_AdministratorId;
        string _Beneficiary_Detail;
        float? _Beneficiary_Percentaje;
        string _Person_PhoneNumber;
        string _Person_Address;
        string _Person_FullName;
        string _Person_IdNumber;
        /// <summary>
        /// Starts at 0; Init sets 1 for a new record and otherwise copies the record's value.
        /// </summary>
        int _Beneficiary_Active = 0;
        bool _PersonChildren_Adopted;
        DateTime _PersonChildren_BirthDate;
        #endregion
        #region Command Definitions
        /// <summary>
        /// The getter builds a new Command on each read; it navigates back without saving anything.
        /// </summary>
        public ICommand CancelTapCommand => new Command(async () => await NavService.GoBack());
        public ICommand SaveCommand { get; }
        #endregion
        #region Constructor
        public CustomerBeneficiaryEditionViewModel(INavService navService
            , IApiDataService apiDataService
            , IAnalyticsService analyticsService
            , IUserDialogs dialogs
            , IPathService dbPathService
            , AppData data)
            : base(navService, analyticsService, dialogs, dbPathService, data)
        {
            _ApiDataService = apiDataService;
            // Created once here, unlike CancelTapCommand.
            SaveCommand = new Command(async () => await SaveDataAsync());
            _RelationshipType = new ObservableCollection<ListItem>();
            _CUST_BeneficiaryType_Id = new ObservableCollection<ListItem>();
            _RelationshipTypesALL = new ObservableCollection<LOVData>();
            _BeneficiaryTypeAll = new ObservableCollection<CUST_BeneficiaryType>();
            // Placeholders with id 0, which ValidateDataAsync reads as no choice; these are
            // separate instances from the equal-valued items LoadParamsAsync puts at the head of
            // each list, and Init replaces them with items taken from the lists.
            _SelectedRelationshipTypes = new ListItem() { DATA_ListValues_Id = 0, ListValues_Name = "SELECCIONE RELACION" };
            _SelectedBeneficiaryType = new ListItem() { DATA_ListValues_Id = 0, ListValues_Name = "TIPO BENEFICIARIO" };
            // A null percentage is also sent as 0 by SaveDataAsync.
            _Beneficiary_Percentaje = 0;
            // Non-null only until Init runs, which replaces it with the given record or with null.
            _Beneficiary = new CUST_Beneficiary();
        }

        /// <summary>
        /// Does nothing; loading happens only through Init(CUST_Beneficiary).
        /// </summary>
        public override async Task Init()
        { }
        #endregion
        #region properties 
        public ObservableCollection<ListItem> RelationshipType
        {
            get
            {
                return _RelationshipType;
            }

            set
            {
                _RelationshipType = value;
                OnPropertyChanged(nameof(RelationshipType));
            }
        }

        public ObservableCollection<LOVData> RelationshipTypesALL
        {
            get
            {
                return _RelationshipTypesALL;
            }

            set
            {
                _RelationshipTypesALL = value;
                OnPropertyChanged(nameof(RelationshipTypesALL));
            }
        }

        public ObservableCollection<CUST_BeneficiaryType> BeneficiaryTypeALL
        {
            get
            {
                return _BeneficiaryTypeAll;
            }

            set
            {
                _BeneficiaryTypeAll = value;
                OnPropertyChanged(nameof(BeneficiaryTypeALL));
            }
        }

        public ObservableCollection<ListItem> CUST_BeneficiaryType_Id
        {
            get
            {
                return _CUST_BeneficiaryType_Id;
            }

            set
            {
                _CUST_BeneficiaryType_Id = value;
                OnPropertyChanged(nameof(CUST_BeneficiaryType_Id));
            }
        }

        public ListItem SelectedRelationshipTypes
        {
            get
            {
                return _SelectedRelationshipTypes;
            }

            set
            {
                _SelectedRelationshipTypes = value;
                OnPropertyChanged(nameof(SelectedRelationshipTypes));
            }
        }

        public ListItem SelectedBeneficiaryType
        {
            get
            {
                return _SelectedBeneficiaryType;
            }

            set
            {
                _SelectedBeneficiaryType = value;
                OnPropertyChanged(nameof(SelectedBeneficiaryType));
            }
        }

        public CUST_Beneficiary Beneficiary
        {
            get
            {
                return _Beneficiary;
            }

            set
            {
                _Beneficiary = value;
                OnPropertyChanged(nameof(Beneficiary));
            }
        }
        #endregion

        #region load data
        /// <summary>
        /// Returns at once, with no loading and no message, if another operation holds IsBusy; the
        /// picker lists then stay as they were.
        /// </summary>
        private async Task LoadParamsAsync()
        {
            if (IsBusy)
                return;
            IsBusy = true;
            // Stays null if the service call throws, which sends control to the else branch below.
            CustomerBeneficiaryAppResponse beneficiaryAppResponse = null;
            try
            {
                using (Dialogs.Loading("Cargando..."))
                {
                    AnalyticsService.TrackEvent("Cargando Datos", new Dictionary<string, string> { { "Method", "CustomerBeneficiaryEditionViewModel.LoadParamsAsync()" }, });
                    var request = new CustomerBeneficiaryAppRequest
                    {
                        Action = BeneficiaryAction.GetBeneficiaryInformation,
                    };
                    beneficiaryAppResponse = await _ApiDataService.CustomerBeneficiaries(request);
                }
            }
            catch (Exception ex) { AnalyticsService.TrackError(ex, new Dictionary<string, string> { { "Method", "CustomerBeneficiaryEditionViewModel.LoadDataAsync()" }, }); }
            finally { IsBusy = false; }
            // IsBusy is already cleared by finally here, so list building and any message run
            // outside the busy guard.
            if (beneficiaryAppResponse != null && beneficiaryAppResponse.SessionTag.IsSuccessFull)
            {
                // Assigned to the backing fields directly, so no change notification is raised for
                // RelationshipTypesALL or BeneficiaryTypeALL.
                _RelationshipTypesALL = new ObservableCollection<LOVData>(beneficiaryAppResponse.RelationshipTypes);
                _BeneficiaryTypeAll = new ObservableCollection<CUST_BeneficiaryType>(beneficiaryAppResponse.BeneficiaryTypes);

                // Items are added to the existing collections without clearing them first, so each
                // successful call adds another placeholder and another copy of every type.
                CUST_BeneficiaryType_Id.Insert(0, new ListItem() { DATA_ListValues_Id = 0, ListValues_Name = "TIPO BENEFICIARIO" });
                RelationshipType.Insert(0, new ListItem() { DATA_ListValues_Id = 0, ListValues_Name = "SELECCIONE RELACION" });
                // vlIndex is raised before each insert, so server items land at positions 1..n in
                // server order behind the placeholder; for example, types A and B give
                // [placeholder, A, B].
                var vlIndex = 0;
                foreach (var vlItem in _RelationshipTypesALL)
                {
                    vlIndex++;
                    // Relationship items carry the server id in both DATA_ListValues_Id and
                    // DATA_Correct_Id.
                    RelationshipType.Insert(vlIndex, new ListItem() { DATA_ListValues_Id = vlItem.DATA_ListValues_Id, DATA_Correct_Id = vlItem.DATA_ListValues_Id, ListValues_Name = vlItem.ListValues_Name });
                }
                vlIndex = 0;
                foreach (var vlItem in _BeneficiaryTypeAll)
                {
                    vlIndex++;
                    // Here DATA_Correct_Id is the list position (1, 2, ...) while
                    // DATA_ListValues_Id is the server type id; a type whose id is null becomes 0,
                    // the same as the placeholder, so ValidateDataAsync rejects choosing it.
                    CUST_BeneficiaryType_Id.Insert(vlIndex, new ListItem() { DATA_ListValues_Id = vlItem.CUST_BeneficiaryType_Id ?? 0, DATA_Correct_Id = vlIndex, ListValues_Name = vlItem.BeneficiaryType_Name });
                }
                vlIndex = 0;
            }
            else
                await ShowMessageAsync(beneficiaryAppResponse?.SessionTag, false);
        }
        public override async Task Init(CUST_Beneficiary parameter)
        {
            // Awaited first so the picker lists exist before the selections below are looked up in
            // them.
            await LoadParamsAsync();
            if (parameter != null)
            {
                // Kept so SaveDataAsync can read the record's RowVersionId and id on update.
                Beneficiary = parameter;
                // A positive id here makes SaveDataAsync send an update instead of a create.
                this.CUST_Beneficiary_Id = parameter.CUST_Beneficiary_Id;
                this.CUST_Customer_Id = parameter.CUST_Customer_Id;
                Person_FullName = parameter.Person_FullName;
                Person_IdNumber = parameter.Person_IdNumber;
                Person_Address = parameter.Person_Address;
                Person_PhoneNumber = parameter.Person_PhoneNumber;
                Beneficiary_Percentaje = parameter.Beneficiary_Percentaje;
                Beneficiary_Detail = parameter.Beneficiary_Detail;
                Beneficiary_Active = parameter.Beneficiary_Active;
                Beneficiary_AuthorizationDocument = parameter.Beneficiary_AuthorizationDocument;
                Beneficiary_AdministratorId = parameter.Beneficiary_AdministratorId;
                Beneficiary_AdministratorName = parameter.Beneficiary_AdministratorName;
                Beneficiary_AdministratorAddress = parameter.Beneficiary_AdministratorAddress;
                Beneficiary_AdministratorPhone = parameter.Beneficiary_AdministratorPhone;                
                // Matches by server type id, which is why the type list stores that id in
                // DATA_ListValues_Id. If the lists failed to load or the id is absent, this yields
                // null, which validation treats as nothing chosen.
                SelectedBeneficiaryType = CUST_BeneficiaryType_Id.Where(x => x.DATA_ListValues_Id == parameter.CUST_BeneficiaryType_Id).FirstOrDefault();
                // Same lookup for relationship; a null result is also treated as nothing chosen.
                SelectedRelationshipTypes = RelationshipType.Where(x => x.DATA_ListValues_Id == parameter.Beneficiary_Relationship).FirstOrDefault();
            }
            else
            {
                // With Beneficiary null and CUST_Beneficiary_Id 0, SaveDataAsync takes the create
                // path, which never reads Beneficiary.
                Beneficiary = null;
                // The first item is the placeholder LoadParamsAsync inserted; if loading failed the
                // lists are empty and nothing is selected.
                SelectedRelationshipTypes = RelationshipType.FirstOrDefault();                
                CUST_Beneficiary_Id = 0;
                SelectedBeneficiaryType = CUST_BeneficiaryType_Id.FirstOrDefault();
                // New records start with the active flag at 1.
                Beneficiary_Active = 1;
            }

        }
        #endregion
        #region Properties
        /// <summary>
        /// Plain auto-properties with no change notification. CUST_Beneficiary_Id decides update
        /// versus create in SaveDataAsync, while the saved record takes its customer id from the
        /// request's SessionTag rather than from CUST_Customer_Id.
        /// </summary>
        public int? CUST_Beneficiary_Id { get; set; }
        public int? CUST_Customer_Id { get; set; }
        public byte[] Beneficiary_AuthorizationDocument
        {
            get { return _Beneficiary_AuthorizationDocument; }
            set
            {
                _Beneficiary_AuthorizationDocument = value;
                OnPropertyChanged(nameof(Beneficiary_AuthorizationDocument));
            }
        }
        public string Beneficiary_AdministratorPhone
        {
            get { return _Beneficiary_AdministratorPhone; }
            set
            {
                _Beneficiary_AdministratorPhone = value;
                OnPropertyChanged(nameof(Beneficiary_AdministratorPhone));
            }
        }
        public string Beneficiary_AdministratorName
        {
            get { return _Beneficiary_AdministratorName; }
            set
            {
                _Beneficiary_AdministratorName = value;
                OnPropertyChanged(nameof(Beneficiary_AdministratorName));
            }
        }
        public string Beneficiary_AdministratorAddress
        {
            get { return _Beneficiary_AdministratorAddress; }
            set
            {
                _Beneficiary_AdministratorAddress = value;
                OnPropertyChanged(nameof(Beneficiary_AdministratorAddress));
            }
        }
        public string Beneficiary_AdministratorId
        {
            get { return _Beneficiary_AdministratorId; }
            set
            {
                _Beneficiary_AdministratorId = value;
                OnPropertyChanged(nameof(Beneficiary_AdministratorId));
            }
        }
        public string Beneficiary_Detail
        {
            get { return _Beneficiary_Detail; }
            set
            {
                _Beneficiary_Detail = value;
                OnPropertyChanged(nameof(Beneficiary_Detail));
            }
        }
        /// <summary>
        /// Null is allowed while editing; SaveDataAsync sends 0 in its place.
        /// </summary>
        public float? Beneficiary_Percentaje
        {
            get { return _Beneficiary_Percentaje; }
            set
            {
                _Beneficiary_Percentaje = value;
                OnPropertyChanged(nameof(Beneficiary_Percentaje));
            }
        }
        public string Person_PhoneNumber
        {
            get { return _Person_PhoneNumber; }
            set
            {
                _Person_PhoneNumber = value;
                OnPropertyChanged(nameof(Person_PhoneNumber));
            }
        }
        public string Person_Address
        {
            get { return _Person_Address; }
            set
            {
                _Person_Address = value;
                OnPropertyChanged(nameof(Person_Address));
            }
        }
        public string Person_FullName
        {
            get { return _Person_FullName; }
            set
            {
                _Person_FullName = value;
                OnPropertyChanged(nameof(Person_FullName));
            }
        }
        public string Person_IdNumber
        {
            get { return _Person_IdNumber; }
            set
            {
                _Person_IdNumber = value;
                OnPropertyChanged(nameof(Person_IdNumber));
            }
        }

        /// <summary>
        /// Integer flag rather than bool; Init sets it to 1 for new records.
        /// </summary>
        public int Beneficiary_Active
        {
            get { return _Beneficiary_Active; }
            set
            {
                _Beneficiary_Active = value;
                OnPropertyChanged(nameof(Beneficiary_Active));
            }
        }
        public bool PersonChildren_Adopted
        {
            get { return _PersonChildren_Adopted; }
            set
            {
                _PersonChildren_Adopted = value;
                OnPropertyChanged(nameof(PersonChildren_Adopted));
            }
        }
        public DateTime PersonChildren_BirthDate
        {
            get { return _PersonChildren_BirthDate; }
            set
            {
                _PersonChildren_BirthDate = value;
                OnPropertyChanged(nameof(PersonChildren_BirthDate));
            }
        }
        #endregion
        #region Savedata
        /// <summary>
        /// Takes IsBusy before validation, so the early return on invalid input has to clear it by
        /// hand; every later exit clears it in finally.
        /// </summary>
        private async Task SaveDataAsync()
        {
            if (IsBusy)
                return;
            IsBusy = true;
            // Validation alerts are shown before the loading dialog opens.
            if (!(await ValidateDataAsync()))
            {
                IsBusy = false;
                return;
            }
            CustomerBeneficiaryAppResponse beneficiaryAppResponse = null;
            try
            {
                using (Dialogs.Loading("Salvando datos..."))
                {
                    AnalyticsService.TrackEvent("Salvando datos", new Dictionary<string, string> { { "Method", "CustomerBeneficiaryEditionViewModel.SaveDataAsync()" }, });
                    BeneficiaryAction vloActionType;
                    // Built fresh from the backing fields, so the record passed to Init is left
                    // unchanged; both selected items are non-null with non-zero ids here because
                    // validation passed.
                    var vloBeneficiary = new CUST_Beneficiary
                    {
                        Person_FullName = _Person_FullName,
                        Person_IdNumber = _Person_IdNumber,
                        Person_Address = _Person_Address,
                        Person_PhoneNumber = _Person_PhoneNumber,
                        Beneficiary_Percentaje = _Beneficiary_Percentaje == null ? 0 : _Beneficiary_Percentaje.Value,
                        Beneficiary_Detail = _Beneficiary_Detail,
                        Beneficiary_Active = _Beneficiary_Active,
                        Beneficiary_AuthorizationDocument = _Beneficiary_AuthorizationDocument,
                        Beneficiary_AdministratorId = _Beneficiary_AdministratorId,
                        Beneficiary_AdministratorName = _Beneficiary_AdministratorName,
                        Beneficiary_AdministratorAddress = _Beneficiary_AdministratorAddress,
                        Beneficiary_AdministratorPhone = _Beneficiary_AdministratorPhone,
                        CUST_BeneficiaryType_Id = _SelectedBeneficiaryType.DATA_ListValues_Id,
                        Beneficiary_Relationship = _SelectedRelationshipTypes.DATA_ListValues_Id
                    };
                    // Comparison on a nullable int: a null id is not above zero and takes the
                    // create path.
                    if (CUST_Beneficiary_Id > 0)
                    {
                        vloActionType = BeneficiaryAction.UpdateBeneficiary;
                        // The update copies RowVersionId and the id from the record passed to
                        // Init, not from the CUST_Beneficiary_Id property.
                        vloBeneficiary.RowVersionId = _Beneficiary.RowVersionId;
                        vloBeneficiary.CUST_Beneficiary_Id = _Beneficiary.CUST_Beneficiary_Id;
                    }
                    else
                    {
                        vloActionType = BeneficiaryAction.CreateBeneficiary;
                        // For a create this copies 0 or null.
                        vloBeneficiary.CUST_Beneficiary_Id = CUST_Beneficiary_Id;
                    }
                    var request = new CustomerBeneficiaryAppRequest
                    {
                        Action = vloActionType,
                        Data = vloBeneficiary
                    };
                    // Audit fields are set after construction from the request's SessionTag, and
                    // the customer id there overrides anything held in CUST_Customer_Id.
                    request.Data.Audit_Date = DateTime.Now;
                    request.Data.Audit_User = request.SessionTag.UserID;
                    request.Data.CUST_Customer_Id = request.SessionTag.CustomerID;
                    beneficiaryAppResponse = await _ApiDataService.CustomerBeneficiaries(request);
                }
            }
            catch (Exception ex) { AnalyticsService.TrackError(ex, new Dictionary<string, string> { { "Method", "CustomerBeneficiaryEditionViewModel.SaveDataAsync()" }, }); }
            finally { IsBusy = false; }
            // Navigates back only on success; a thrown exception leaves the response null and ends
            // in ShowMessageAsync with a null SessionTag.
            if (beneficiaryAppResponse != null && beneficiaryAppResponse.SessionTag.IsSuccessFull)
            {
                await NavService.GoBack();
            }
            else
                await ShowMessageAsync(beneficiaryAppResponse?.SessionTag, false);
        }
        /// <summary>
        /// Shows at most one alert for name, ID, relationship and type in that order, since each
        /// checks vlbIsValid first.
        /// </summary>
        async Task<bool> ValidateDataAsync()
        {
            var vlbIsValid = true;
            if (string.IsNullOrEmpty(Person_FullName) && vlbIsValid)
            {
                vlbIsValid = false;
                await Dialogs.AlertAsync("Nombre es requerido");
            }
            if (string.IsNullOrEmpty(Person_IdNumber) && vlbIsValid)
            {
                vlbIsValid = false;
                await Dialogs.AlertAsync("Cédula es requerido");
            }
            // Id 0 means the placeholder is still selected; no selection counts the same.
            if ((SelectedRelationshipTypes?.DATA_ListValues_Id ?? 0) == 0 && vlbIsValid)
            {
                vlbIsValid = false;
                await Dialogs.AlertAsync("Tipo de realacion Genéro es requerido");
            }
            if ((SelectedBeneficiaryType?.DATA_ListValues_Id ?? 0) == 0 && vlbIsValid)
            {
                vlbIsValid = false;
                await Dialogs.AlertAsync("Tipo beneficiario es requerido");
            }
            // False makes SaveDataAsync clear IsBusy and return without calling the service.
            return vlbIsValid;
        }
        #endregion
    }
}
