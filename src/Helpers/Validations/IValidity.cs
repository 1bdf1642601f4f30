/*
 * Contract for an object with a settable IsValid flag that raises property-change notifications.
 */
using System.ComponentModel;

namespace drarolix.Helpers.Validations
{
    public interface IValidity : INotifyPropertyChanged
    {
        bool IsValid { get; set; }
    }
}
