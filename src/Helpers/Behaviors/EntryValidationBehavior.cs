using System.Windows.Input;
using Xamarin.Forms;

namespace drarolix.Helpers.Behaviors
{
    /// <summary>
    /// Marks an entry as valid or invalid while its text changes: a valid text gets ValidStyle and
    /// TextColor, an invalid one InvalidStyle and ErrorColor. An entry is valid when it holds
    /// text; when it is, ValidateCommand runs.
    /// </summary>
    public class EntryValidationBehavior : Behavior<Entry>
    {
        public Color TextColor { get; set; }

        public Color ErrorColor { get; set; }

        public double ErrorSize { get; set; }

        public Style ValidStyle { get; set; }

        public Style InvalidStyle { get; set; }

        public ICommand ValidateCommand { get; set; }

        protected override void OnAttachedTo(Entry bindable)
        {
            base.OnAttachedTo(bindable);
            bindable.TextChanged += OnTextChanged;
        }

        protected override void OnDetachingFrom(Entry bindable)
        {
            bindable.TextChanged -= OnTextChanged;
            base.OnDetachingFrom(bindable);
        }

        protected virtual bool IsValid(string text)
        {
            return !string.IsNullOrWhiteSpace(text);
        }

        private void OnTextChanged(object sender, TextChangedEventArgs e)
        {
            var entry = (Entry)sender;
            var valid = IsValid(e.NewTextValue);
            entry.Style = valid ? ValidStyle : InvalidStyle;
            entry.TextColor = valid ? TextColor : ErrorColor;
            if (valid && ValidateCommand != null && ValidateCommand.CanExecute(null))
            {
                ValidateCommand.Execute(null);
            }
        }
    }
}
