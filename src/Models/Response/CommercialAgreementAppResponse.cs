/*
 * Reply carrying the IResponse SessionTag, the commercial agreements and their category types,
 * held as two independent lists.
 */
using drarolix.Models.Base;
using drarolix.Models.Interfases;
using System.Collections.Generic;

namespace drarolix.Models.Response
{
    public class CommercialAgreementAppResponse : IResponse
    {
        public BaseCallInfo SessionTag { get; set; }
        public List<CommercialAgreement> Agreements { get; set; }
        public List<CommercialAgreementCategoryType> Categories { get; set; }
    }
}
