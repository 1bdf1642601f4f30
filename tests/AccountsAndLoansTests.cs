/*
 * Drives the app's view models end to end against the test backend, one signed-in phone per test.
 * Each test starts through SignedIn, opens a screen through the navigation helpers, and gets the
 * view model from ViewModel once the page is shown and bound. It then taps commands and checks
 * both the view model and the server's stored data. View-model properties are changed through
 * Device.InvokeOnMainThreadAsync so bindings and handlers run on the UI thread. Dialogs are
 * awaited by their text on PhonePlatform, and queued Answers are handed to the dialogs that
 * follow.
 */
using drarolix.Models.Base;
using drarolix.ViewModels;
using drarolix.Views;
using drarolix.Views.CustomControls;
using FormsPlatform;
using Rg.Plugins.Popup.Services;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace drarolix.Tests
{
    /// <summary>Banking accounts, selection modals, coupons, beneficiaries, loans.</summary>
    public class AccountsAndLoansTests
    {
        [Fact]
        public async Task BankingAccounts_AddShowsTheSavedAccountInTheList()
        {
            // await using disposes the phone when the test ends, including when an assertion
            // throws.
            await using var phone = await SignedIn();
            await Phone.Open<BankingAccountsViewModel>();
            var list = await ViewModel<BankingAccountsPage, BankingAccountsViewModel>(phone);
            // Both seeded accounts must be loaded before the add, so the new account found below
            // is the one this test saved.
            await Phone.WaitFor(() => list.BankingAccounts.Count == 2, "the banking accounts");

            await Phone.Tap(list.AddCommand);
            var edit = await ViewModel<BankingAccountEditionPage, BankingAccountEditionViewModel>(phone);
            // Mode 1 is what the add path sets; the edit path in the next test expects 2.
            Assert.Equal(1, edit.Mode);
            // All four fields are set in one main-thread call, so the form is complete before Save
            // is tapped.
            await Device.InvokeOnMainThreadAsync(() =>
            {
                edit.AccountNumber.Value = "CR12016100012345678901";
                edit.Description.Value = "Ahorro hijos";
                // The fourth type item is the one the server stores as "D", checked below.
                edit.SelectedAccountItem = edit.AccountTypeItems[3];
                edit.DefaultAccount = true;
            });
            await Phone.Tap(edit.SaveCommand);

            // Save asks for confirmation first. No answer is queued here, and the save goes ahead,
            // as the list check below shows.
            await Phone.Alert("¿Está seguro que desea continuar?");
            var saved = await Phone.WaitFor(() => list.BankingAccounts.FirstOrDefault(a => a.BankingAccount_Description == "Ahorro hijos"), "the new account in the list");
            // The server fills in the institution name, keeps type "D", and stores the default
            // flag as 1.
            Assert.Equal(("Banco Popular", "D", 1), (saved.FinancialInstitution_Name, saved.BankingAccount_TrfAccountType, saved.BankingAccount_DefaultAccount));
            // Making the new account the default leaves the first seeded account on the server
            // without the flag.
            Assert.Equal(0, phone.Server.BankingAccounts[0].BankingAccount_DefaultAccount);
        }

        [Fact]
        public async Task BankingAccountEdition_FillsTheFieldsRequiresNumberAndDescriptionAndShowsRefusals()
        {
            await using var phone = await SignedIn();
            await Phone.Open<BankingAccountsViewModel>();
            var list = await ViewModel<BankingAccountsPage, BankingAccountsViewModel>(phone);
            // EditCommand takes the account as its parameter. WaitFor returns the second account
            // once the list holds at least two.
            await Phone.Tap(list.EditCommand, await Phone.WaitFor(() => list.BankingAccounts.ElementAtOrDefault(1), "the accounts"));
            var edit = await ViewModel<BankingAccountEditionPage, BankingAccountEditionViewModel>(phone);
            // The form is prefilled from the chosen account: mode 2, its description, number and
            // type key "C", not default, with the edition title.
            Assert.Equal((2, "Gastos", "CR21015201001034567890", "C", false, "Edición de Cuenta"),
                (edit.Mode, edit.Description.Value, edit.AccountNumber.Value, edit.SelectedAccountItem.Key, edit.DefaultAccount, edit.Title));

            // Clearing the number makes Save fail on the required check with a single error.
            await Device.InvokeOnMainThreadAsync(() => edit.AccountNumber.Value = "");
            await Phone.Tap(edit.SaveCommand);
            Assert.Equal("Cuenta Requerida", edit.AccountNumber.Errors.Single());
            // The number is given back but the description is cleared, so only the description
            // check fails next. This number is the one the server later refuses.
            await Device.InvokeOnMainThreadAsync(() => { edit.AccountNumber.Value = "CR99099900012345678901"; edit.Description.Value = ""; });
            await Phone.Tap(edit.SaveCommand);
            Assert.Equal("Descripción Requerida", edit.Description.Errors.Single());
            // Neither failed validation reached the confirmation dialog.
            Assert.DoesNotContain(PhonePlatform.Alerts, a => a.Message?.Contains("¿Está seguro") == true);

            await Device.InvokeOnMainThreadAsync(() => edit.Description.Value = "Otra");
            // The queued "Cancelar" answers the next dialog, so this confirmation is declined and
            // nothing is sent.
            PhonePlatform.Answers.Enqueue("Cancelar");
            await Phone.Tap(edit.SaveCommand);
            await Phone.Alert("¿Está seguro");
            // IsBusy must clear after the declined save before Save is tapped again.
            await Phone.WaitFor(() => !edit.IsBusy, "the cancelled confirmation");
            await Phone.Tap(edit.SaveCommand);
            // This time the confirmation goes through and the server refuses the number because it
            // maps to no financial institution.
            await Phone.Alert("no corresponde a una entidad financiera");
            // The refusal leaves the stored account unchanged.
            Assert.Equal("Gastos", phone.Server.BankingAccounts[1].BankingAccount_Description);
        }

        [Fact]
        public async Task BankingAccountSelection_SearchesAndSendsTheAccountToTheLoanApplication()
        {
            await using var phone = await SignedIn();
            // The loan application request is opened first, so the selection modal has a page to
            // return its choice to.
            await Phone.Open<LoanaApplicationRequestViewModel>();
            var request = await ViewModel<LoanaApplicationRequestPage, LoanaApplicationRequestViewModel>(phone);
            await Phone.Tap(request.BankingAccountSelectionTapCommand);
            var modal = await ViewModel<BankingAccountSelectionPage, BankingAccountSelectionViewModel>(phone);
            await Phone.WaitFor(() => modal.BankingAccounts.Count == 2, "the accounts in the modal");

            // SearchCommand takes the text as its parameter. "Costa" is not in the number of the
            // account it keeps, so the search also looks at other fields.
            await Phone.Tap(modal.SearchCommand, "Costa");
            Assert.Equal("CR21015201001034567890", modal.BankingAccounts.Single().BankingAccount_Number);
            await Phone.Tap(modal.SearchCommand, "4066");
            Assert.Equal("Banco Nacional", modal.BankingAccounts.Single().FinancialInstitution_Name);
            // A null search text restores the full list of two.
            await Phone.Tap(modal.SearchCommand, null);
            Assert.Equal(2, modal.BankingAccounts.Count);

            // Tapping an account closes the modal and hands it to the request view model.
            await Phone.Tap(modal.TapCommand, modal.BankingAccounts[1]);
            await phone.Shows<LoanaApplicationRequestPage>();
            Assert.Equal("Gastos", request.BankingAccountSelected.BankingAccount_Description);
        }

        [Fact]
        public async Task CountrySelection_SearchesCodeAndNameAndTheProfileShowsTheCountry()
        {
            await using var phone = await SignedIn();
            await Phone.Open<ProfileViewModel>();
            // The profile view model is read straight from the shown page's BindingContext.
            var profile = (ProfileViewModel)(await phone.Shows<ProfilePage>()).BindingContext;
            await Phone.Tap(profile.CountrySelectionCommand);
            var modal = await ViewModel<CountrySelectionPage, CountrySelectionViewModel>(phone);
            // The full count is kept so it can be compared after the filter is cleared.
            var all = await Phone.WaitFor(() => modal.Countries.Count, "the countries");

            // "PA" keeps a single country by its code; "Nicar" below keeps one by part of its
            // name.
            await Phone.Tap(modal.CountrySearchCommand, "PA");
            Assert.Equal("Panamá", modal.Countries.Single().Country_Name);
            await Phone.Tap(modal.CountrySearchCommand, null);
            Assert.Equal(all, modal.Countries.Count);
            await Phone.Tap(modal.CountrySearchCommand, "Nicar");
            Assert.Equal("NI", modal.Countries.Single().Country_Code);
            // Tapping the country closes the modal and sets CountrySelected on the profile.
            await Phone.Tap(modal.CountryTapCommand, modal.Countries[0]);

            await phone.Shows<ProfilePage>();
            Assert.Equal("Nicaragua", profile.CountrySelected.Country_Name);
        }

        [Fact]
        public async Task CommercialAgreement_LoadsCouponsOnceAndShowsTheInfoPopupWithItsContacts()
        {
            await using var phone = await SignedIn();
            // Email.Composed is static and shared, so it is cleared to make the count of one below
            // refer to this test only.
            Email.Composed.Clear();
            var category = new CommercialAgreementCategoryType { DRAROLIX_CommercialAgreementCategoryType_Id = 1 };
            // The category id is the navigation parameter that decides which coupons load.
            await Phone.Open<CommercialAgreementViewModel, CommercialAgreementCategoryType>(category);
            var vm = await ViewModel<CommercialAgreementPage, CommercialAgreementViewModel>(phone);
            await Phone.WaitFor(() => vm.CommercialAgreementsCoupons.Count == 3, "the coupons");
            var lenses = vm.CommercialAgreementsCoupons[0];
            // The image URL starts with the server address followed by the coupon image route.
            // StartsWith lets anything follow.
            Assert.StartsWith(phone.Server.Address + "api/CommercialAgreement/GetCommercialCouponImage/3/101", lenses.CouponImageUrl);
            Assert.Equal(("50670001111", "22223333", "ventas@vision.example", true), (lenses.Whatsapp, lenses.Phone, lenses.Email, lenses.IsVisibleDiscountPercentage));
            // Calling Init again with the same category must not add the coupons a second time.
            await Device.InvokeOnMainThreadAsync(() => vm.Init(category));
            Assert.Equal(3, vm.CommercialAgreementsCoupons.Count);

            // The coupon list is reached through the layout: the second child of the page's root
            // StackLayout. Changing that layout breaks this cast.
            var coupons = (CollectionView)((StackLayout)((ContentPage)phone.Current).Content).Children[1];
            // Setting SelectedItem stands in for the user's tap and opens the info popup.
            await Device.InvokeOnMainThreadAsync(() => coupons.SelectedItem = lenses);
            var popup = await Phone.WaitFor(() => PopupNavigation.Instance.PopupStack.OfType<CommercialAgreementCouponInfoPage>().FirstOrDefault(), "the info popup");
            // The popup shares the page's view model, so the contact commands below act on it.
            Assert.Same(vm, popup.BindingContext);
            // Selecting the coupon copies its terms, limitations and contact visibility onto the
            // view model.
            Assert.Equal(("Presentar carné de asociado.", "Un cupón por asociado al mes.", true, true, true),
                (vm.TermAndConditions, vm.Limitations, vm.IsVisibleWhatsapp, vm.vlcIsVisibleEmail, vm.IsVisiblePhone));
            // Each contact command receives its value as parameter.
            await Phone.Tap(vm.WhatsappCommand, vm.Whatsapp);
            await Phone.Tap(vm.EmailCommand, vm.vlcEmail);
            await Phone.Tap(vm.PhoneCommand, vm.Phone);
            // The commands run asynchronously, so the test waits for the phone launch and the one
            // composed email.
            await Phone.WaitFor(() => Launcher.Opened.Any(u => u.Scheme == "tel") && Email.Composed.Count == 1, "the contacts opened");
            // The WhatsApp link carries the coupon's number and a message beginning with
            // CONVENIOS.
            Assert.Contains(Launcher.Opened, u => u.Scheme == "whatsapp" && u.Query.StartsWith("?phone=50670001111&text=CONVENIOS"));
            Assert.Equal("ventas@vision.example", Email.Composed[0].To.Single());
            await Phone.Tap(vm.CloseAdditionalInfoCommand);
            await Phone.WaitFor(() => PopupNavigation.Instance.PopupStack.Count == 0, "the popup closed");
            // Reselecting the coupon that was already opened must open the popup again.
            await Device.InvokeOnMainThreadAsync(() => coupons.SelectedItem = lenses);
            await Phone.WaitFor(() => PopupNavigation.Instance.PopupStack.Count == 1, "the same coupon opened again");
        }

        [Fact]
        public async Task CommercialAgreement_SearchesNameDetailAndAgreementAndShowsAllWithoutHits()
        {
            await using var phone = await SignedIn();
            await Phone.Open<CommercialAgreementViewModel, CommercialAgreementCategoryType>(new CommercialAgreementCategoryType { DRAROLIX_CommercialAgreementCategoryType_Id = 1 });
            var vm = await ViewModel<CommercialAgreementPage, CommercialAgreementViewModel>(phone);
            await Phone.WaitFor(() => vm.CommercialAgreementsCoupons.Count == 3, "the coupons");
            // A search with no text keeps all three coupons.
            await Phone.Tap(vm.SearchCommand);
            Assert.Equal(3, vm.CommercialAgreementsCoupons.Count);

            // Local helper that sets SearchValue on the main thread, runs the search, and returns
            // the coupon names shown.
            async Task<string[]> Search(string text)
            {
                await Device.InvokeOnMainThreadAsync(() => vm.SearchValue = text);
                await Phone.Tap(vm.SearchCommand);
                return vm.CommercialAgreementsCoupons.Select(c => c.CommercialAgreementCoupon_Name).ToArray();
            }
            // An upper-case query still matches, so the comparison ignores case.
            Assert.Equal(new[] { "Limpieza dental" }, await Search("LIMPIEZA"));
            // "optométrica" matches a coupon whose name does not contain it, so the detail text is
            // searched too.
            Assert.Equal(new[] { "Examen de la vista" }, await Search("optométrica"));
            // "visión clara" matches the agreement, which yields two of its coupons.
            Assert.Equal(2, (await Search("visión clara")).Length);
            // A search with no hits shows all coupons instead of an empty list.
            Assert.Equal(3, (await Search("zapatos")).Length);
        }

        [Fact]
        public async Task Beneficiaries_CreateSavesAndShowsTheNewBeneficiary()
        {
            await using var phone = await SignedIn();
            await Phone.Open<CustomerBeneficiaryViewModel>();
            var list = await ViewModel<CustomerBeneficiaryPage, CustomerBeneficiaryViewModel>(phone);
            await Phone.WaitFor(() => list.CUSTBeneficiaryItem.Count == 2, "the beneficiaries");

            await Phone.Tap(list.AddNewChildrenCommand);
            var edit = await ViewModel<CustomerBeneficiaryEditPage, CustomerBeneficiaryEditionViewModel>(phone);
            // The pickers are read only after the beneficiary types have loaded and IsBusy has
            // cleared.
            await Phone.WaitFor(() => edit.CUST_BeneficiaryType_Id.Count == 3 && !edit.IsBusy, "the pickers");
            // A new form starts on the placeholder items of both pickers.
            Assert.Equal(("SELECCIONE RELACION", "TIPO BENEFICIARIO", 3), (edit.SelectedRelationshipTypes.ListValues_Name, edit.SelectedBeneficiaryType.ListValues_Name, edit.CUST_BeneficiaryType_Id.Count));
            await Device.InvokeOnMainThreadAsync(() =>
            {
                edit.Person_FullName = "Sofía Rojas Mora";
                edit.Person_IdNumber = "120001234";
                edit.SelectedRelationshipTypes = edit.RelationshipType[1];
                edit.SelectedBeneficiaryType = edit.CUST_BeneficiaryType_Id[2];
            });
            await Phone.Tap(edit.SaveCommand);

            await phone.Shows<CustomerBeneficiaryPage>();
            var saved = await Phone.WaitFor(() => list.CUSTBeneficiaryItem.FirstOrDefault(b => b.Person_FullName == "Sofía Rojas Mora"), "the new beneficiary");
            // Besides the picked relationship and type, the server records the beneficiary as
            // active, under the customer and audit user checked here.
            Assert.Equal((31, 2, 1, 1001, 7), (saved.Beneficiary_Relationship, saved.CUST_BeneficiaryType_Id, saved.Beneficiary_Active, saved.CUST_Customer_Id, phone.Server.Beneficiaries.Last().Audit_User));
        }

        [Fact]
        public async Task BeneficiaryEdition_RequiresTheFieldsAndUpdatesTheChosenBeneficiary()
        {
            await using var phone = await SignedIn();
            await Phone.Open<CustomerBeneficiaryViewModel>();
            var list = await ViewModel<CustomerBeneficiaryPage, CustomerBeneficiaryViewModel>(phone);
            await Phone.WaitFor(() => list.CUSTBeneficiaryItem.Count == 2, "the beneficiaries");
            await Phone.Tap(list.AddNewChildrenCommand);
            var create = await ViewModel<CustomerBeneficiaryEditPage, CustomerBeneficiaryEditionViewModel>(phone);
            await Phone.WaitFor(() => create.CUST_BeneficiaryType_Id.Count == 3 && !create.IsBusy, "the pickers");
            // Only the id number is filled, so the name is missing.
            await Device.InvokeOnMainThreadAsync(() => create.Person_IdNumber = "1");
            await Phone.Tap(create.SaveCommand);
            await Phone.Alert("Nombre es requerido");
            await Phone.WaitFor(() => !create.IsBusy, "the validation done");
            // No beneficiary type message accompanies this failure.
            Assert.DoesNotContain(PhonePlatform.Alerts, a => a.Message == "Tipo beneficiario es requerido");
            await Device.InvokeOnMainThreadAsync(() => create.Person_FullName = "Ana");
            await Phone.Tap(create.SaveCommand);
            // With the name given, the missing relationship is reported next, with the text as the
            // app spells it.
            await Phone.Alert("Tipo de realacion Genéro es requerido");
            // Cancel returns to the list without saving.
            await Phone.Tap(create.CancelTapCommand);
            await phone.Shows<CustomerBeneficiaryPage>();

            // SelectedItemCommand with the second beneficiary opens the form in edit mode.
            await Phone.Tap(list.SelectedItemCommand, list.CUSTBeneficiaryItem[1]);
            var edit = await ViewModel<CustomerBeneficiaryEditPage, CustomerBeneficiaryEditionViewModel>(phone);
            // Waiting for relationship 32 ensures the picker lists have loaded and been matched to
            // the beneficiary.
            await Phone.WaitFor(() => edit.SelectedRelationshipTypes?.DATA_ListValues_Id == 32, "the relationship picked");
            Assert.Equal(("Luis Mora Vargas", "109990555", 40f, "PÓLIZA DE VIDA"), (edit.Person_FullName, edit.Person_IdNumber, edit.Beneficiary_Percentaje, edit.SelectedBeneficiaryType.ListValues_Name));
            await Device.InvokeOnMainThreadAsync(() => edit.Person_Address = "Heredia centro");
            await Phone.Tap(edit.SaveCommand);
            await phone.Shows<CustomerBeneficiaryPage>();
            // The existing beneficiary 2 is updated. The server count below stays at two, so
            // nothing was inserted.
            await Phone.WaitFor(() => list.CUSTBeneficiaryItem.Any(b => b.CUST_Beneficiary_Id == 2 && b.Person_Address == "Heredia centro"), "the updated beneficiary");
            Assert.Equal(2, phone.Server.Beneficiaries.Count);

            // With the backend stopped, loading the new form's lists fails.
            await phone.StopBackendAsync();
            await Phone.Tap(list.AddNewChildrenCommand);
            var offline = await ViewModel<CustomerBeneficiaryEditPage, CustomerBeneficiaryEditionViewModel>(phone);
            // The failed load shows the generic problem alert but leaves the form open.
            await Phone.Alert("Ocurrió un problema");
            await Device.InvokeOnMainThreadAsync(() => { offline.Person_FullName = "Ana"; offline.Person_IdNumber = "1"; });
            await Phone.Tap(offline.SaveCommand);
            // Validation still runs offline: the relationship message appears a second time in
            // this test.
            await Phone.WaitFor(() => PhonePlatform.Alerts.Count(a => a.Message == "Tipo de realacion Genéro es requerido") == 2, "the relationship required again");
            // No unhandled error was recorded while offline.
            Assert.Empty(PhonePlatform.Errors);
        }

        [Fact]
        public async Task LoansHome_ShowsTheMenuBlocksByScheduleAndOpensTheOption()
        {
            await using var phone = await SignedIn();
            await Phone.Open<LoansHomeViewModel>();
            var vm = await ViewModel<LoansHomePage, LoansHomeViewModel>(phone);
            // The seeded LOAN category has four menu entries.
            await Phone.WaitFor(() => vm.MenuItems.Count == 4, "the LOAN menu");

            // MenuButtonCommand takes the page name. LOANPAY is refused with the schedule message.
            await Phone.Tap(vm.MenuButtonCommand, "LOANPAY");
            await Phone.Alert("Los pagos se reciben de 6:00 a 22:00.");
            // IsBusy clears once the alert is done; the next option is tapped only after that.
            await Phone.WaitFor(() => !vm.IsBusy, "the alert closed");
            await Phone.Tap(vm.MenuButtonCommand, "VIEWLOANS");
            await phone.Shows<LoanOperationsPage>();
        }

        [Fact]
        public async Task LoansHome_AsksForTheTokenRefusesUnknownOptionsAndBlockedCategories()
        {
            // The seed runs against the server before the phone starts. It requires the token,
            // gives the member a secret key, and adds a menu item whose page name the app does not
            // handle.
            await using var phone = await SignedIn(server =>
            {
                server.Parameters.Add(new APP_Parameter { Parameter_KeyWord = "Parameters_TokenMode", Parameter_Value = "Required" });
                server.Members[0].User.TFA_SecretKey = "JBFHX9CSUMMI2IFV";
                server.MenuCategories["LOAN"].MenuItems.Add(new MenuCategoryItem { Title = "Seguros", PageName = "LOANINSURANCE" });
            });
            await Phone.Open<LoansHomeViewModel>();
            var vm = await ViewModel<LoansHomePage, LoansHomeViewModel>(phone);
            await Phone.WaitFor(() => vm.MenuItems.Count == 5, "the LOAN menu");

            // The queued "12x" answers the token prompt and is rejected as not valid.
            PhonePlatform.Answers.Enqueue("12x");
            await Phone.Tap(vm.MenuButtonCommand, "CREATELOANA");
            await Phone.Alert("El código del token no es válido.");
            Assert.Contains(PhonePlatform.Alerts, a => a.Title == "Token");
            await Phone.WaitFor(() => !vm.IsBusy, "the option done");
            // An unknown page name ends in "Opción No Existe".
            await Phone.Tap(vm.MenuButtonCommand, "LOANINSURANCE");
            await Phone.Alert("Opción No Existe");

            // The server's category is disabled after loading, so the next Init shows its
            // observation and leaves the menu empty.
            phone.Server.MenuCategories["LOAN"].IsDisabledBySchedule = true;
            phone.Server.MenuCategories["LOAN"].ERP_MenuItem_Obs = "Créditos en mantenimiento.";
            await Device.InvokeOnMainThreadAsync(() => vm.Init());
            await Phone.Alert("Créditos en mantenimiento.");
            Assert.Empty(vm.MenuItems);
        }

        [Fact]
        public async Task LoanPayment_ChoosesAnEligibleAccountTheAmountFollowsItsBalanceAndPays()
        {
            await using var phone = await SignedIn();
            // The payment screen is opened modally through the navigation service, with the
            // operation id as its parameter.
            await OpenModal<LoanPaymentViewModel, LoanOperationItem>(new LoanOperationItem { LoanOperation_AppId = "OP-2024-0101" });
            var vm = await ViewModel<LoanPaymentPage, LoanPaymentViewModel>(phone);
            // IsButtonEnabled turns on once the eligible accounts are loaded.
            await Phone.WaitFor(() => vm.IsButtonEnabled, "the accounts loaded");
            // Only the accounts 501 and 502 are offered for this loan.
            Assert.Equal(new[] { 501, 502 }, vm.FromSavingsAccount.Select(a => a.SAV_SavingsAccount_Id));

            await Phone.Tap(vm.FromSavingSelectionCommand);
            var modal = await ViewModel<SavingAccountSelectionPage, SavingAccountSelectionViewModel>(phone);
            Assert.Equal(2, modal.SavingsAccounts.Count);
            await Phone.Tap(modal.TapCommand, modal.SavingsAccounts[1]);
            await phone.Shows<LoanPaymentPage>();
            // Choosing account 502 sets the selected id and makes its 1200 the capital available.
            Assert.Equal((502, 1200m), (vm.FromSelectedAccountID.Value, vm.CapitalAvailableAmount));

            // With additional amortization on, 1500 exceeds the 1200 available, so the amount is
            // invalid.
            await Device.InvokeOnMainThreadAsync(() => { vm.IsAdditionalAmortizationAmount = true; vm.Amount.Value = 1500m; });
            await Phone.Tap(vm.ValidateAmountCommand);
            Assert.False(vm.Amount.IsValid);
            await Device.InvokeOnMainThreadAsync(() =>
            {
                vm.Amount.Value = 200m;
                vm.Description.Value = "Abono extraordinario";
                vm.SelectedLoanPaymentItem = vm.LoanPaymentModes[0];
            });
            await Phone.Tap(vm.SaveTapCommand);
            // The success alert names the operation that was paid.
            await Phone.Alert("a la operación OP-2024-0101");
            await phone.Shows<HomePage>();
            // Both server balances reflect the payment of the installment together with the extra
            // 200.
            Assert.Equal((915m, 515m), (phone.Server.SavingsAccounts[1].SavingsAccount_AvailableBalance, phone.Server.LoanBalances["OP-2024-0101"]));
        }

        [Fact]
        public async Task LoanPayment_WithoutAdditionalAmortizationPaysTheInstallmentAloneEvenWithAnAmountLeftTyped()
        {
            await using var phone = await SignedIn();
            await OpenModal<LoanPaymentViewModel, LoanOperationItem>(new LoanOperationItem { LoanOperation_AppId = "OP-2025-0230" });
            var vm = await ViewModel<LoanPaymentPage, LoanPaymentViewModel>(phone);
            await Phone.WaitFor(() => vm.IsButtonEnabled, "the accounts loaded");
            // The amount is typed while additional amortization is on and then switched off, so
            // only the installment may be paid.
            await Device.InvokeOnMainThreadAsync(() =>
            {
                vm.FromSavingSelected = vm.FromSavingsAccount[0];
                vm.IsAdditionalAmortizationAmount = true;
                vm.Amount.Value = 200m;
                vm.IsAdditionalAmortizationAmount = false;
                vm.Description.Value = "Cuota de diciembre";
                vm.SelectedLoanPaymentItem = vm.LoanPaymentModes[0];
            });
            await Phone.Tap(vm.SaveTapCommand);
            // The alert shows the installment of 150 alone; the 200 left typed is ignored.
            await Phone.Alert("Pago de 150.00");
            await phone.Shows<HomePage>();
            Assert.Equal((100m, 2350m), (phone.Server.SavingsAccounts[0].SavingsAccount_AvailableBalance, phone.Server.LoanBalances["OP-2025-0230"]));
        }

        [Fact]
        public async Task LoanPayment_RequiresAccountAndDescriptionAndSaysWhenNoAccountAllowsPayment()
        {
            await using var phone = await SignedIn();
            // An empty operation item is enough to load the accounts and check the required
            // fields.
            await Phone.Open<LoanPaymentViewModel, LoanOperationItem>(new LoanOperationItem());
            var vm = await ViewModel<LoanPaymentPage, LoanPaymentViewModel>(phone);
            await Phone.WaitFor(() => vm.IsButtonEnabled, "the accounts loaded");
            await Phone.Tap(vm.SaveTapCommand);
            // Both required errors are reported on the same tap, and the form is not left busy.
            Assert.Equal(("Cuenta Requerida", "Descripción Requerida"), (vm.FromSelectedAccountID.Errors.Single(), vm.Description.Errors.Single()));
            Assert.False(vm.IsBusy);

            // Disabling loan payment for the account type means the reopened screen finds no
            // eligible account and says so.
            phone.Server.SavingsAccountTypes[0].SavingsOnlineServiceDefinition_AllowLoanPaymentWithSavings = 0;
            await Phone.Open<LoanPaymentViewModel, LoanOperationItem>(new LoanOperationItem());
            await Phone.Alert("No hay cuenta de ahorros que permitan pago");

            // vm still refers to the first screen's view model. It is filled in full before the
            // backend is stopped, so only the request fails.
            await Device.InvokeOnMainThreadAsync(() => { vm.FromSavingSelected = vm.FromSavingsAccount[0]; vm.Description.Value = "Cuota"; vm.SelectedLoanPaymentItem = vm.LoanPaymentModes[0]; });
            await phone.StopBackendAsync();
            await Phone.Tap(vm.SaveTapCommand);
            await Phone.Alert("Ocurrió un problema");
            // After the failed payment, IsBusy clears so the form can be used again.
            await Phone.WaitFor(() => !vm.IsBusy, "the form freed after the failed payment");
        }

        [Fact]
        public async Task LoanRefundSelection_RequiresACheckUpdatesAndSendsTheListBack()
        {
            await using var phone = await SignedIn();
            await Phone.Open<LoanaApplicationRequestViewModel>();
            var request = await ViewModel<LoanaApplicationRequestPage, LoanaApplicationRequestViewModel>(phone);
            // The application id and the loans available for refund are set on the request before
            // the modal opens, because the modal works from them.
            request.LOANA_LoanApplicationId = 77;
            request.LoanAvailableForRefund = phone.Server.LoansForRefund.Select(l => new LoanPaymentInformationItem { LoanOperation_AppId = l.LoanOperation_AppId, Loan_LoanType_Name = l.Loan_LoanType_Name }).ToList();
            await Phone.Tap(request.LoanRefundSelectionTapCommand);
            var modal = await ViewModel<LoanRefundSelectionPage, LoanRefundSelectionViewModel>(phone);

            // Searching by loan type name keeps a single operation.
            await Phone.Tap(modal.SearchCommand, "Vivienda");
            Assert.Equal("OP-2025-0230", modal.LoanRefundList.Single().LoanOperation_AppId);
            await Phone.Tap(modal.SearchCommand, null);
            Assert.Equal(3, modal.LoanRefundList.Count);
            // The list is filtered to "OP-2025", and Update with nothing checked is refused.
            await Phone.Tap(modal.SearchCommand, "OP-2025");
            await Phone.Tap(modal.UpdateCommand);
            await Phone.Alert("Debe seleccionar una operación");

            // The second filtered operation is checked, and is then hidden by the next search.
            // Update still sends it, so checks survive filtering.
            await Device.InvokeOnMainThreadAsync(() => modal.LoanRefundList[1].IsChecked = true);
            await Phone.Tap(modal.SearchCommand, "Vivienda");
            await Phone.Tap(modal.UpdateCommand);
            await phone.Shows<LoanaApplicationRequestPage>();
            // The server stores only the checked operation against application 77.
            Assert.Equal(new[] { "OP-2025-0412" }, phone.Server.LoanApplicationRefunds[77]);
            // The request receives the full list back, with the check on the third loan.
            Assert.Equal(new[] { false, false, true }, request.LoanRefundList.Select(l => l.IsChecked));
        }

        /// <summary>
        /// Starts a phone, running the optional seed on its server, then signs in. Every test
        /// begins here.
        /// </summary>
        private static async Task<Phone> SignedIn(Action<Backend.Server> seed = null)
        {
            var phone = await Phone.StartAsync(seed: seed);
            await phone.SignInAsync();
            return phone;
        }

        /// <summary>
        /// Resolves the navigation service from App.Container and opens the view model modally on
        /// the main thread, as the app does for these screens.
        /// </summary>
        private static Task OpenModal<TViewModel, TParameter>(TParameter parameter) where TViewModel : BaseViewModel
        {
            return Device.InvokeOnMainThreadAsync(() => App.Container.Resolve<drarolix.Services.INavService>().NavigateModalTo<TViewModel, TParameter>(parameter));
        }

        /// <summary>
        /// Waits for the page to be shown, then polls until its BindingContext is the expected view
        /// model, since it may be set after the page appears.
        /// </summary>
        private static async Task<TViewModel> ViewModel<TPage, TViewModel>(Phone phone) where TPage : Page where TViewModel : class
        {
            var page = await phone.Shows<TPage>();
            return await Phone.WaitFor(() => page.BindingContext as TViewModel, typeof(TViewModel).Name);
        }
    }
}
