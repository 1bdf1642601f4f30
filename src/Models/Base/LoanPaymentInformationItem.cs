/*
 * Holds a selectable loan row with its app id, type name and balance. Setting IsChecked raises
 * PropertyChanged, which lets bound views update their check state.
 */
using System.ComponentModel;

namespace drarolix.Models.Base
{
    public class LoanPaymentInformationItem : INotifyPropertyChanged
    {
        private bool _IsChecked;

        public event PropertyChangedEventHandler PropertyChanged;

        public string LoanOperation_AppId { get; set; }
        public string Loan_LoanType_Name { get; set; }
        public decimal LoanOperation_Balance { get; set; }

        public bool IsChecked
        {
            get => _IsChecked;
            set
            {
                _IsChecked = value;
                // Raised on every set, even when the value does not change.
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(IsChecked)));
            }
        }
    }
}
