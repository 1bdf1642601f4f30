/*
 * Exercises address editing, agenda booking and cancellation, the digital card popup and the
 * dividends detail against the test backend. Each test signs in through SignedIn and reads the
 * view model of the shown page through ViewModel. Agenda screens get a copy of a server event from
 * Event, so a test can change that copy without touching the server's record. The card is opened
 * through OpenCard, which pushes the popup before loading its data.
 */
using drarolix.Models.Base;
using drarolix.ViewModels;
using drarolix.Views;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;

namespace drarolix.Tests
{
    /// <summary>Address update, agenda reservation and cancellation, digital card, dividends detail.</summary>
    public class AddressAgendaCardDividendsTests
    {
        [Fact]
        public async Task Address_ShowsTheMembersAddressAndSavesTheChange()
        {
            await using var phone = await SignedIn();
            await Phone.Open<AddressViewModel>();
            var address = await ViewModel<AddressPage, AddressViewModel>(phone);
            // The selected third division is the last link in the address chain, so waiting for it
            // means the member's address has loaded in full.
            await Phone.WaitFor(() => address.PoliticalDivision3Selected, "the member's address");
            Assert.Equal(("Domicilio", "Costa Rica", "San José", "Escazú", "San Antonio", "Del parque 200 m al norte, casa 14"),
                (address.AddressTypeSelected.AddressType_Name, address.CountrySelected.Country_Name, address.PoliticalDivision1Selected.PoliticalDivisionL1_Name,
                 address.PoliticalDivision2Selected.PoliticalDivisionL2_Name, address.PoliticalDivision3Selected.PoliticalDivisionL3_Name, address.EntityAddress_DetailedAddress));

            await Device.InvokeOnMainThreadAsync(() =>
            {
                // A different third division within the same canton replaces the current one.
                address.PoliticalDivision3Selected = address.PoliticalDivisionL3.Single(d => d.PoliticalDivisionL3_Name == "San Rafael");
                address.EntityAddress_DetailedAddress = "Frente a la escuela";
            });
            await Phone.Tap(address.SaveCommand);
            // The server updates the member's existing address 1 instead of inserting one; it is
            // found by its new division 111.
            var saved = await Phone.WaitFor(() => phone.Server.Addresses.SingleOrDefault(a => a.SYS_PoliticalDivisionL3_Id == 111), "the updated address");
            Assert.Equal((1, 111, "Frente a la escuela"), (saved.PERS_EntityAddress_Id, saved.SYS_PoliticalDivisionL3_Id, saved.EntityAddress_DetailedAddress));

            await Phone.Tap(address.HomeCommand);
            await phone.Shows<HomePage>();
        }

        [Fact]
        public async Task Address_EachDivisionNarrowsTheNextAndANewAddressNeedsEveryField()
        {
            // The seed clears the addresses, so the form starts empty and Save inserts.
            await using var phone = await SignedIn(server => server.Addresses.Clear());
            await Phone.Open<AddressViewModel>();
            var address = await ViewModel<AddressPage, AddressViewModel>(phone);
            // The form is ready once the four countries have loaded and IsBusy has cleared.
            await Phone.WaitFor(() => address.Country?.Count == 4 && !address.IsBusy, "the address catalogues");
            Assert.Null(address.CountrySelected);

            await Phone.Tap(address.SaveCommand);
            // Both missing fields are reported together in one alert, type first, then country.
            await Phone.Alert("Tipo de dirección es requerido. País es requerido.");

            // Choosing the country narrows the first divisions to that country's; each later
            // choice narrows the next level the same way.
            await Device.InvokeOnMainThreadAsync(() => address.CountrySelected = address.Country.Single(c => c.Country_Name == "Panamá"));
            Assert.Equal("Chiriquí", address.PoliticalDivisionL1.Single().PoliticalDivisionL1_Name);
            await Device.InvokeOnMainThreadAsync(() => address.PoliticalDivision1Selected = address.PoliticalDivisionL1[0]);
            Assert.Equal("David", address.PoliticalDivisionL2.Single().PoliticalDivisionL2_Name);
            await Device.InvokeOnMainThreadAsync(() =>
            {
                address.PoliticalDivision2Selected = address.PoliticalDivisionL2[0];
                address.PoliticalDivision3Selected = address.PoliticalDivisionL3.Single();
                address.AddressTypeSelected = address.AddressType[1];
                address.EntityAddress_DetailedAddress = "Edificio Torres, piso 3";
            });
            await Phone.Tap(address.SaveCommand);
            var saved = await Phone.WaitFor(() => phone.Server.Addresses.SingleOrDefault(), "the inserted address");
            // The inserted address gets id 1 and the ids of the choices made above.
            Assert.Equal((1, 2, 2, 3, 31, 311), (saved.PERS_EntityAddress_Id, saved.PERS_AddressType_Id, saved.SYS_Country_Id, saved.SYS_PoliticalDivisionL1_Id, saved.SYS_PoliticalDivisionL2_Id, saved.SYS_PoliticalDivisionL3_Id));
        }

        [Fact]
        public async Task AgendaReservation_BooksTheMemberAndGoesBack()
        {
            await using var phone = await SignedIn();
            await Phone.Open<AgendaReservationViewModel, Agenda>(Event(phone, 31));
            var reservation = await ViewModel<AgendaReservationPage, AgendaReservationViewModel>(phone);
            // An event with free spaces offers the reservation and hides the waiting list.
            Assert.Equal(("Consulta de nutrición", "Sede Central", true, false),
                (reservation.eEventItem.title, reservation.eEventItem.Site, reservation.isVisibleIA, reservation.isVisibleWL));

            await Phone.Tap(reservation.InsertAgendaProcessCommand);
            await phone.Shows<HomePage>();
            Assert.Contains(31, phone.Server.AgendaBookings);
            // The booking takes a space, leaving 1 on the server's first event.
            Assert.Equal(1, phone.Server.AgendaEvents[0].Agenda_AvailableSpaces);
        }

        [Fact]
        public async Task AgendaReservation_AFullEventOffersTheWaitingListOnceAndRefusalsStay()
        {
            await using var phone = await SignedIn();
            await Phone.Open<AgendaReservationViewModel, Agenda>(Event(phone, 32));
            var full = await ViewModel<AgendaReservationPage, AgendaReservationViewModel>(phone);
            // A full event offers only the waiting list.
            Assert.Equal((false, true), (full.isVisibleIA, full.isVisibleWL));
            await Phone.Tap(full.WaitingListProcessCommand);
            await phone.Shows<HomePage>();
            Assert.Equal(new[] { 32 }, phone.Server.AgendaWaitingList);

            await Phone.Open<AgendaReservationViewModel, Agenda>(Event(phone, 32));
            var again = await ViewModel<AgendaReservationPage, AgendaReservationViewModel>(phone);
            await Phone.Tap(again.WaitingListProcessCommand);
            // Joining the same list twice is refused, and the page stays open.
            await Phone.Alert("Ya está en la lista de espera de este evento.");
            Assert.IsType<AgendaReservationPage>(phone.Current);

            // The places ran out after the list was read: the server refuses the booking.
            var stale = Event(phone, 32);
            // The copy claims a free space that the server no longer has, so the booking button is
            // shown and the server refuses it.
            stale.Agenda_AvailableSpaces = 1;
            await Phone.Open<AgendaReservationViewModel, Agenda>(stale);
            // The new page is recognised by a BindingContext other than the previous view model.
            await Phone.WaitFor(() => phone.Current.BindingContext != again, "the stale event's page");
            await Phone.Tap(((AgendaReservationViewModel)phone.Current.BindingContext).InsertAgendaProcessCommand);
            await Phone.Alert("No quedan espacios disponibles en este evento.");
            Assert.DoesNotContain(32, phone.Server.AgendaBookings);
        }

        [Fact]
        public async Task AgendaCancellation_NeedsAReasonThenCancelsTheBooking()
        {
            await using var phone = await SignedIn();
            await Phone.Open<AgendaCancellationViewModel, Agenda>(Event(phone, 33));
            var cancellation = await ViewModel<AgendaCancellationPage, AgendaCancellationViewModel>(phone);
            await Phone.WaitFor(() => cancellation.CancellationList?.Count == 3, "the cancellation reasons");
            // The cancel button stays disabled until a reason is chosen.
            Assert.Equal(("Chequeo médico", false), (cancellation.eEventItem.title, cancellation.IsEnabledCR));

            await Device.InvokeOnMainThreadAsync(() => cancellation.SelectedCancellation = cancellation.CancellationList[1]);
            Assert.True(cancellation.IsEnabledCR);
            await Phone.Tap(cancellation.InsertCancellationProcessCommand);
            await phone.Shows<HomePage>();
            Assert.Equal((33, "Enfermedad"), phone.Server.AgendaCancellations.Single());
            // The cancellation frees the space, giving 5, and removes the booking.
            Assert.Equal((5, false), (phone.Server.AgendaEvents[2].Agenda_AvailableSpaces, phone.Server.AgendaBookings.Contains(33)));
        }

        [Fact]
        public async Task AgendaCancellation_OfAnEventNotBookedShowsTheRefusalAndStays()
        {
            await using var phone = await SignedIn();
            // Event 31 has no booking in this test, so the server refuses the cancellation.
            await Phone.Open<AgendaCancellationViewModel, Agenda>(Event(phone, 31));
            var cancellation = await ViewModel<AgendaCancellationPage, AgendaCancellationViewModel>(phone);
            await Phone.WaitFor(() => cancellation.CancellationList?.Count == 3, "the cancellation reasons");
            await Device.InvokeOnMainThreadAsync(() => cancellation.SelectedCancellation = cancellation.CancellationList[0]);
            await Phone.Tap(cancellation.InsertCancellationProcessCommand);
            await Phone.Alert("No tiene una reserva en este evento.");
            Assert.IsType<AgendaCancellationPage>(phone.Current);
            Assert.Empty(phone.Server.AgendaCancellations);
        }

        [Fact]
        public async Task DigitalCard_ShowsTheMembersCardAndFlips()
        {
            await using var phone = await SignedIn();
            var card = await OpenCard();
            // The photo arrives after the data, so it is what the test waits for.
            await Phone.WaitFor(() => card.PhotoSource, "the member's photo");
            Assert.Equal(("Hospital San Rafael", true, "COOP-1001-7788", "1-1234-0567", "María Rojas Solano", "01/02/2015", "Activo", "23/04/1988", "Sede Central", "Mary"),
                (card.CompanyName, card.IsCompanyNameVisible, card.VirtualID, card.Person_IdNumber, card.FullName, card.EnrollmentDate, card.CustomerStatus, card.DateOfBirth, card.RegionName, card.PreferredName));
            Assert.NotNull(card.DigitalCardBackImage);

            // The card starts on its front; each GotoDigitalCardCommand swaps front and back.
            Assert.Equal((true, false), (card.IsFront, card.IsBack));
            await Phone.Tap(card.GotoDigitalCardCommand);
            Assert.Equal((false, true), (card.IsFront, card.IsBack));
            await Phone.Tap(card.GotoDigitalCardCommand);
            Assert.True(card.IsFront);
        }

        [Fact]
        public async Task DigitalCard_HidesTheCompanyTheMemberHasNone()
        {
            // A member without a company gets the company name hidden.
            await using var phone = await SignedIn(server => server.Card.CompanyName = null);
            var card = await OpenCard();
            await Phone.WaitFor(() => card.FullName, "the card");
            Assert.False(card.IsCompanyNameVisible);
        }

        [Fact]
        public async Task DividendsDetail_ShowsTheProcessFiguresAndMonthsAndTheRefusalOfAnUnknownProcess()
        {
            await using var phone = await SignedIn();
            // The process id is passed as an int navigation parameter.
            await Phone.Open<DividendsDetailViewModel, int>(7);
            var detail = await ViewModel<DividendsDetailPage, DividendsDetailViewModel>(phone);
            await Phone.WaitFor(() => detail.CustomerDividendsDetail.Count == 3 && !detail.IsBusy, "the monthly detail");
            Assert.Equal(("Excedentes 2025", 1, 150000m, 103500m, 53500m), (detail.DividendProcess.DividendProcess_Name,
                detail.DividendProcess.DividendOnlineServiceDefinition_ShowCalculationDetail, detail.GeneralInfo.Excedente, detail.GeneralInfo.ExcedenteNeto, detail.GeneralInfo.LiquidacionCHK));
            Assert.Equal(51500m, detail.CustomerDividendsDetail[2].MonthlyDistribution_DividendsAmount);

            // An unknown process id is refused with an alert.
            await Phone.Open<DividendsDetailViewModel, int>(99);
            await Phone.Alert("El proceso de excedentes no existe.");
        }

        [Fact]
        public async Task DividendsDetail_PageBuiltWithTheIdLoadsAProcessWithoutMonths()
        {
            await using var phone = await SignedIn();
            // Building the page with the id creates and loads its view model without navigation.
            var page = await Device.InvokeOnMainThreadAsync(() => new DividendsDetailPage(6));
            var detail = (DividendsDetailViewModel)page.BindingContext;
            await Phone.WaitFor(() => detail.DividendProcess != null && !detail.IsBusy, "the process");
            Assert.Equal(("Excedentes 2024", 0, 90000m), (detail.DividendProcess.DividendProcess_Name, detail.DividendProcess.DividendOnlineServiceDefinition_ShowCalculationDetail, detail.GeneralInfo.ExcedenteNeto));
            // This process has no monthly rows.
            Assert.Empty(detail.CustomerDividendsDetail);
        }

        private static async Task<Phone> SignedIn(Action<Backend.Server> seed = null)
        {
            var phone = await Phone.StartAsync(seed: seed);
            await phone.SignInAsync();
            return phone;
        }

        private static async Task<TViewModel> ViewModel<TPage, TViewModel>(Phone phone) where TPage : Page where TViewModel : class
        {
            var page = await phone.Shows<TPage>();
            return await Phone.WaitFor(() => page.BindingContext as TViewModel, typeof(TViewModel).Name);
        }

        /// <summary>A copy of the server's event, as the agenda list hands it on.</summary>
        private static Agenda Event(Phone phone, int id)
        {
            // Single throws if the id is not among the server's seeded events.
            var item = phone.Server.AgendaEvents.Single(e => e.AGENDA_Agenda_Id == id);
            // A new object is returned, so changes to it, as in the stale-event test, leave the
            // server's event unchanged.
            return new Agenda { AGENDA_Agenda_Id = id, title = item.title, schedule = item.schedule, Site = item.Site, ServiceType = item.ServiceType, Professional = item.Professional, Agenda_AvailableSpaces = item.Agenda_AvailableSpaces };
        }

        /// <summary>Opens the card popup as the app opens its popups: the page bound to the view model, then its data loaded.</summary>
        private static async Task<DigitalCardViewModel> OpenCard()
        {
            // The view model is resolved and the popup is pushed on the main thread, bound before
            // it appears.
            var card = await Device.InvokeOnMainThreadAsync(async () =>
            {
                var viewModel = App.Container.Resolve<DigitalCardViewModel>();
                await PopupNavigation.Instance.PushAsync(new DigitalCardPage { BindingContext = viewModel });
                return viewModel;
            });
            // Init runs after the push, loading the card data into a view model the page already
            // shows.
            await Device.InvokeOnMainThreadAsync(card.Init);
            Assert.IsType<DigitalCardPage>(PopupNavigation.Instance.PopupStack.Last());
            return card;
        }
    }
}
