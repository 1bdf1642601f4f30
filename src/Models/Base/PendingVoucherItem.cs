/*
 * Holds a pending voucher's reference id, description and amount. PublicServicePaymentAppResponse
 * lists these items, and setting Selected raises PropertyChanged so bound views can update.
 */
using System.ComponentModel;

namespace drarolix.Models.Base
{
    public class PendingVoucherItem : INotifyPropertyChanged
    {
        private bool _Selected;

        public event PropertyChangedEventHandler PropertyChanged;

        public string ReferenceId { get; set; }
        public string Description { get; set; }
        public decimal Amount { get; set; }

        public bool Selected
        {
            get => _Selected;
            set
            {
                _Selected = value;
                // Raised on every set, even when the value does not change.
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Selected)));
            }
        }
    }
}
