/*
 * Committee reply, declared without IResponse: the SessionTag, the customer's committees with fee
 * amounts, one committee, a CommitteeMemberItem list named CommitteeAutorized and its transaction
 * history.
 */
using drarolix.Models.Base;
using System.Collections.Generic;

namespace drarolix.Models.Response
{
    public class CommitteesAppResponse
    {
        public BaseCallInfo SessionTag { get; set; }
        public List<CommitteeWithCustomerFeeAmount> CustomerCommittees { get; set; }
        public CommitteeItem Committee { get; set; }
        public List<CommitteeMemberItem> CommitteeAutorized { get; set; }
        public List<CommitteeTHItem> TransactionHistory { get; set; }
    }
}
