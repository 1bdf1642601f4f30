/*
 * Returns a person's id number, full and preferred names, birth and enrollment dates, status,
 * region, company and virtual id, together with photo bytes. Both dates are nullable, so either
 * one may be absent without a placeholder value.
 */
using drarolix.Models.Base;
using drarolix.Models.Interfases;
using System;

namespace drarolix.Models.Response
{
    /// <summary>
    /// The member's person data shown on the digital card; GetCustomerPhoto fills Photo only.
    /// </summary>
    public class PersonInformationAppResponse : IResponse
    {
        public BaseCallInfo SessionTag { get; set; }
        public string Person_IdNumber { get; set; }
        public string FullName { get; set; }
        public string PreferredName { get; set; }
        public DateTime? DateOfBirth { get; set; }
        public DateTime? EnrollmentDate { get; set; }
        public string CustomerStatus { get; set; }
        public string RegionName { get; set; }
        public string CompanyName { get; set; }
        public string VirtualID { get; set; }
        public byte[] Photo { get; set; }
    }
}
