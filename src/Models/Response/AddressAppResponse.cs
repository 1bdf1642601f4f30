/*
 * Address lookup reply: the IResponse SessionTag plus lists of address types, countries, three
 * political division levels and addresses. None of the properties has an initializer, so each list
 * is null until assigned.
 */
using drarolix.Models.Base;
using drarolix.Models.Interfases;
using System.Collections.Generic;

namespace drarolix.Models.Response
{
    public class AddressAppResponse : IResponse
    {
        public BaseCallInfo SessionTag { get; set; }
        public List<AddressType> DataAddressType { get; set; }
        public List<CountryItem> DataCountry { get; set; }
        public List<PoliticalDivisionL1> PoliticalDivisionL1 { get; set; }
        public List<PoliticalDivisionL2> PoliticalDivisionL2 { get; set; }
        public List<PoliticalDivisionL3> PoliticalDivisionL3 { get; set; }
        public List<AddressItem> Address { get; set; }
    }
}
