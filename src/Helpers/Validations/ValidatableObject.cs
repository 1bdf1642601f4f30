/*
 * Holds one value with its list of rules and reports each change through property-change events,
 * so a page can bind to Value, Errors and IsValid.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;

namespace drarolix.Helpers.Validations
{
    /// <summary>
    /// A bindable value with its rules; Validate fills Errors with the messages of the rules that
    /// fail and sets IsValid.
    /// </summary>
    public class ValidatableObject<T> : IValidity
    {
        private T _Value;
        private List<string> _Errors = new List<string>();
        private bool _IsValid = true;

        public event PropertyChangedEventHandler PropertyChanged;

        public List<IValidationRule<T>> Validations { get; } = new List<IValidationRule<T>>();

        public T Value
        {
            get => _Value;
            set { _Value = value; OnPropertyChanged(); }
        }

        public List<string> Errors
        {
            get => _Errors;
            set { _Errors = value; OnPropertyChanged(); }
        }

        public bool IsValid
        {
            get => _IsValid;
            set { _IsValid = value; OnPropertyChanged(); }
        }

        public bool Validate()
        {
            // Checks every rule against the current value and keeps the messages of the failing
            // rules in rule order. Assigning a new list raises a change, which editing the list in
            // place would not.
            Errors = Validations.Where(x => !x.Check(Value)).Select(x => x.ValidationMessage).ToList();
            // With no rules, Errors is empty and the value counts as valid.
            IsValid = !Errors.Any();
            return IsValid;
        }

        protected void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
