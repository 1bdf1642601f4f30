// Stand-in for the cooperative's back end: the member's address with its catalogues, the agenda
// events with their bookings and cancellation reasons, the member's digital card and the
// dividends.
using drarolix.Models.Base;
using drarolix.Models.Request;
using drarolix.Models.Response;
using Newtonsoft.Json;

namespace Backend
{
    public partial class Server
    {
        public List<AddressType> AddressTypes { get; } = new List<AddressType>
        {
            new AddressType { PERS_AddressType_Id = 1, AddressType_Name = "Domicilio" },
            new AddressType { PERS_AddressType_Id = 2, AddressType_Name = "Trabajo" },
        };

        public List<PoliticalDivisionL1> DivisionsL1 { get; } = new List<PoliticalDivisionL1>
        {
            new PoliticalDivisionL1 { SYS_PoliticalDivisionL1_Id = 1, SYS_Country_Id = 1, PoliticalDivisionL1_Name = "San José" },
            new PoliticalDivisionL1 { SYS_PoliticalDivisionL1_Id = 2, SYS_Country_Id = 1, PoliticalDivisionL1_Name = "Heredia" },
            new PoliticalDivisionL1 { SYS_PoliticalDivisionL1_Id = 3, SYS_Country_Id = 2, PoliticalDivisionL1_Name = "Chiriquí" },
        };

        public List<PoliticalDivisionL2> DivisionsL2 { get; } = new List<PoliticalDivisionL2>
        {
            new PoliticalDivisionL2 { SYS_PoliticalDivisionL2_Id = 11, SYS_PoliticalDivisionL1_Id = 1, PoliticalDivisionL2_Name = "Escazú" },
            new PoliticalDivisionL2 { SYS_PoliticalDivisionL2_Id = 12, SYS_PoliticalDivisionL1_Id = 1, PoliticalDivisionL2_Name = "Desamparados" },
            new PoliticalDivisionL2 { SYS_PoliticalDivisionL2_Id = 21, SYS_PoliticalDivisionL1_Id = 2, PoliticalDivisionL2_Name = "Barva" },
            new PoliticalDivisionL2 { SYS_PoliticalDivisionL2_Id = 31, SYS_PoliticalDivisionL1_Id = 3, PoliticalDivisionL2_Name = "David" },
        };

        public List<PoliticalDivisionL3> DivisionsL3 { get; } = new List<PoliticalDivisionL3>
        {
            new PoliticalDivisionL3 { SYS_PoliticalDivisionL3_Id = 111, SYS_PoliticalDivisionL2_Id = 11, PoliticalDivisionL3_Name = "San Rafael" },
            new PoliticalDivisionL3 { SYS_PoliticalDivisionL3_Id = 112, SYS_PoliticalDivisionL2_Id = 11, PoliticalDivisionL3_Name = "San Antonio" },
            new PoliticalDivisionL3 { SYS_PoliticalDivisionL3_Id = 121, SYS_PoliticalDivisionL2_Id = 12, PoliticalDivisionL3_Name = "San Miguel" },
            new PoliticalDivisionL3 { SYS_PoliticalDivisionL3_Id = 211, SYS_PoliticalDivisionL2_Id = 21, PoliticalDivisionL3_Name = "San Pedro" },
            new PoliticalDivisionL3 { SYS_PoliticalDivisionL3_Id = 311, SYS_PoliticalDivisionL2_Id = 31, PoliticalDivisionL3_Name = "San Pablo" },
        };

        /// <summary>The member's addresses.</summary>
        public List<AddressItem> Addresses { get; } = new List<AddressItem>
        {
            new AddressItem { PERS_EntityAddress_Id = 1, PERS_AddressType_Id = 1, SYS_Country_Id = 1, SYS_PoliticalDivisionL1_Id = 1, SYS_PoliticalDivisionL2_Id = 11, SYS_PoliticalDivisionL3_Id = 112, EntityAddress_DetailedAddress = "Del parque 200 m al norte, casa 14" },
        };

        public List<Agenda> AgendaEvents { get; } = new List<Agenda>
        {
            new Agenda { AGENDA_Agenda_Id = 31, title = "Consulta de nutrición", schedule = "15/12/2026 09:00 - 10:00", Site = "Sede Central", ServiceType = "Salud", Professional = "Lic. Ana Mora", Agenda_AvailableSpaces = 2 },
            new Agenda { AGENDA_Agenda_Id = 32, title = "Taller de finanzas personales", schedule = "16/12/2026 18:00 - 20:00", Site = "Sede Heredia", ServiceType = "Capacitación", Professional = "MBA Luis Vargas", Agenda_AvailableSpaces = 0 },
            new Agenda { AGENDA_Agenda_Id = 33, title = "Chequeo médico", schedule = "18/12/2026 08:00 - 08:30", Site = "Sede Central", ServiceType = "Salud", Professional = "Dr. Pablo Céspedes", Agenda_AvailableSpaces = 4 },
        };

        /// <summary>The events the member is booked on, and those whose waiting list the member is on.</summary>
        public List<int> AgendaBookings { get; } = new List<int> { 33 };

        public List<int> AgendaWaitingList { get; } = new List<int>();

        public List<AgendaCancellationResponse> CancellationReasons { get; } = new List<AgendaCancellationResponse>
        {
            new AgendaCancellationResponse { AGENDA_CancellationReason_Id = 1, CancellationReason_Name = "Motivos personales" },
            new AgendaCancellationResponse { AGENDA_CancellationReason_Id = 2, CancellationReason_Name = "Enfermedad" },
            new AgendaCancellationResponse { AGENDA_CancellationReason_Id = 3, CancellationReason_Name = "Choque de horario" },
        };

        /// <summary>The member's cancelled bookings with the reason given.</summary>
        public List<(int AgendaId, string Reason)> AgendaCancellations { get; } = new List<(int, string)>();

        /// <summary>The member's digital card; the photo goes out by GetCustomerPhoto only.</summary>
        public PersonInformationAppResponse Card { get; } = new PersonInformationAppResponse
        {
            Person_IdNumber = "1-1234-0567",
            FullName = "María Rojas Solano",
            PreferredName = "Mary",
            DateOfBirth = new DateTime(1988, 4, 23),
            EnrollmentDate = new DateTime(2015, 2, 1),
            CustomerStatus = "Activo",
            RegionName = "Sede Central",
            CompanyName = "Hospital San Rafael",
            VirtualID = "COOP-1001-7788",
            Photo = BlankImage,
        };

        public List<DividendProcessItem> DividendProcesses { get; } = new List<DividendProcessItem>
        {
            new DividendProcessItem { DIV_DividendProcess_Id = 7, DividendProcess_Name = "Excedentes 2025", DividendOnlineServiceDefinition_ShowTaxAmount = 1, DividendOnlineServiceDefinition_ShowNetAmount = 1, DividendOnlineServiceDefinition_ShowPrepaidAmout = 1, DividendOnlineServiceDefinition_ShowSavingsAmount = 1, DividendOnlineServiceDefinition_ShowCalculationDetail = 1 },
            new DividendProcessItem { DIV_DividendProcess_Id = 6, DividendProcess_Name = "Excedentes 2024", DividendOnlineServiceDefinition_ShowNetAmount = 1 },
        };

        /// <summary>The general figures of each dividend process, by process.</summary>
        public Dictionary<int, DividendGeneralInfo> DividendFigures { get; } = new Dictionary<int, DividendGeneralInfo>
        {
            { 7, new DividendGeneralInfo { Excedente = 150000m, Liquidaciones = 20000m, MovGravados = 10000m, MovExentos = 5000m, Disponible = 115000m, MenosIR = 11500m, ExcedenteNeto = 103500m, Adelantos = 20000m, Ahorros = 30000m, LiquidacionCHK = 53500m, LiquidacionIR = 11500m } },
            { 6, new DividendGeneralInfo { Excedente = 90000m, Disponible = 90000m, ExcedenteNeto = 90000m, LiquidacionCHK = 90000m } },
        };

        /// <summary>The monthly distribution of each dividend process, by process.</summary>
        public Dictionary<int, List<DividendDetailItem>> DividendMonths { get; } = new Dictionary<int, List<DividendDetailItem>>
        {
            {
                7, new List<DividendDetailItem>
                {
                    new DividendDetailItem { MonthlyDistribution_Year = 2025, MonthlyDistribution_Month = 10, MonthlyDistribution_DividendsAmount = 48000m },
                    new DividendDetailItem { MonthlyDistribution_Year = 2025, MonthlyDistribution_Month = 11, MonthlyDistribution_DividendsAmount = 50500m },
                    new DividendDetailItem { MonthlyDistribution_Year = 2025, MonthlyDistribution_Month = 12, MonthlyDistribution_DividendsAmount = 51500m },
                }
            },
        };

        public AddressAppResponse AddressOperations(AddressAppRequest request)
        {
            switch (request.Action)
            {
                case AddressAction.GetParams:
                    return Ok(new AddressAppResponse { DataAddressType = AddressTypes, DataCountry = Countries, PoliticalDivisionL1 = DivisionsL1, PoliticalDivisionL2 = DivisionsL2, PoliticalDivisionL3 = DivisionsL3 });
                case AddressAction.GetAddress:
                    return Ok(new AddressAppResponse { Address = Addresses.ToList() });
            }
            var data = request.Data ?? new AddressItem();
            var missing = Missing<AddressAppResponse>(("Tipo de dirección", data.PERS_AddressType_Id), ("País", data.SYS_Country_Id), ("Provincia", data.SYS_PoliticalDivisionL1_Id),
                ("Cantón", data.SYS_PoliticalDivisionL2_Id), ("Distrito", data.SYS_PoliticalDivisionL3_Id), ("Dirección exacta", data.EntityAddress_DetailedAddress));
            if (missing != null)
            {
                return missing;
            }
            // Each division must lie in the one chosen above it.
            if (!DivisionsL1.Any(d => d.SYS_PoliticalDivisionL1_Id == data.SYS_PoliticalDivisionL1_Id && d.SYS_Country_Id == data.SYS_Country_Id)
                || !DivisionsL2.Any(d => d.SYS_PoliticalDivisionL2_Id == data.SYS_PoliticalDivisionL2_Id && d.SYS_PoliticalDivisionL1_Id == data.SYS_PoliticalDivisionL1_Id)
                || !DivisionsL3.Any(d => d.SYS_PoliticalDivisionL3_Id == data.SYS_PoliticalDivisionL3_Id && d.SYS_PoliticalDivisionL2_Id == data.SYS_PoliticalDivisionL2_Id))
            {
                return Fail<AddressAppResponse>("La división política elegida no pertenece a la de nivel superior.");
            }
            if (request.Action == AddressAction.UpdateAddress)
            {
                var index = Addresses.FindIndex(a => a.PERS_EntityAddress_Id == data.PERS_EntityAddress_Id);
                if (index < 0)
                {
                    return Fail<AddressAppResponse>("La dirección no existe.");
                }
                Addresses[index] = data;
            }
            else
            {
                data.PERS_EntityAddress_Id = Addresses.Select(a => a.PERS_EntityAddress_Id).DefaultIfEmpty().Max() + 1;
                Addresses.Add(data);
            }
            return Ok(new AddressAppResponse { Address = new List<AddressItem> { data } });
        }

        public AgendaCancellationReasonResponse GetCancellationReason(AgendaAppRequest request)
        {
            return Ok(new AgendaCancellationReasonResponse { VloListCancellationReason = CancellationReasons });
        }

        public AgendaResponse InsertCustomerOnAgenda(AgendaCustomerRequest request)
        {
            var item = AgendaEvents.FirstOrDefault(e => e.AGENDA_Agenda_Id == request.ID);
            if (item == null)
            {
                return Fail<AgendaResponse>("El evento no existe.");
            }
            if (AgendaBookings.Contains(item.AGENDA_Agenda_Id))
            {
                return Fail<AgendaResponse>("Ya tiene una reserva en este evento.");
            }
            if (item.Agenda_AvailableSpaces <= 0)
            {
                return Fail<AgendaResponse>("No quedan espacios disponibles en este evento.");
            }
            item.Agenda_AvailableSpaces--;
            AgendaBookings.Add(item.AGENDA_Agenda_Id);
            return Ok(new AgendaResponse { VloListAgenda = new List<Agenda> { item } });
        }

        public AgendaResponse InsertCustomerOnWaitingList(AgendaCustomerRequest request)
        {
            var item = AgendaEvents.FirstOrDefault(e => e.AGENDA_Agenda_Id == request.ID);
            if (item == null)
            {
                return Fail<AgendaResponse>("El evento no existe.");
            }
            if (item.Agenda_AvailableSpaces > 0)
            {
                return Fail<AgendaResponse>("El evento aún tiene espacios disponibles.");
            }
            if (AgendaWaitingList.Contains(item.AGENDA_Agenda_Id))
            {
                return Fail<AgendaResponse>("Ya está en la lista de espera de este evento.");
            }
            AgendaWaitingList.Add(item.AGENDA_Agenda_Id);
            return Ok(new AgendaResponse { VloListAgenda = new List<Agenda> { item } });
        }

        /// <summary>Cancels the member's booking on the event with one of the listed reasons.</summary>
        public AgendaResponse UpdateCustomerOnAgenda(AgendaCustomerRequest request)
        {
            var missing = Missing<AgendaResponse>(("Razón de cancelación", request.CancellationReason_Name));
            if (missing != null)
            {
                return missing;
            }
            if (!CancellationReasons.Any(r => r.CancellationReason_Name == request.CancellationReason_Name))
            {
                return Fail<AgendaResponse>("La razón de cancelación no existe.");
            }
            var item = AgendaEvents.FirstOrDefault(e => e.AGENDA_Agenda_Id == request.ID);
            if (item == null || !AgendaBookings.Remove(item.AGENDA_Agenda_Id))
            {
                return Fail<AgendaResponse>("No tiene una reserva en este evento.");
            }
            item.Agenda_AvailableSpaces++;
            AgendaCancellations.Add((item.AGENDA_Agenda_Id, request.CancellationReason_Name));
            return Ok(new AgendaResponse { VloListAgenda = new List<Agenda> { item } });
        }

        public PersonInformationAppResponse GetCustomerPersonInfo(BaseRequest request)
        {
            var card = JsonConvert.DeserializeObject<PersonInformationAppResponse>(JsonConvert.SerializeObject(Card));
            card.Photo = null;
            return Ok(card);
        }

        public PersonInformationAppResponse GetCustomerPhoto(BaseRequest request)
        {
            return Card.Photo == null ? Fail<PersonInformationAppResponse>("El asociado no tiene foto.") : Ok(new PersonInformationAppResponse { Photo = Card.Photo });
        }

        public DividendsAppResponse GetCustomerDividends(BaseRequest request)
        {
            return Ok(new DividendsAppResponse { Dividends = DividendProcesses.ToList() });
        }

        public DividendsAppResponse GetDividendsGeneralInfo(DividendsAppRequest request)
        {
            return DividendFigures.TryGetValue(request.ID, out var figures)
                ? Ok(new DividendsAppResponse { GeneralInfo = figures })
                : Fail<DividendsAppResponse>("El proceso de excedentes no existe.");
        }

        public DividendsAppResponse GetCustomerDividendsDetailInfo(DividendsAppRequest request)
        {
            if (!DividendProcesses.Any(p => p.DIV_DividendProcess_Id == request.ID))
            {
                return Fail<DividendsAppResponse>("El proceso de excedentes no existe.");
            }
            return Ok(new DividendsAppResponse { DividendsDetail = DividendMonths.TryGetValue(request.ID, out var months) ? months : new List<DividendDetailItem>() });
        }
    }
}
