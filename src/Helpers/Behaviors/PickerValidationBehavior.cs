using System;
using Xamarin.Forms;

namespace drarolix.Helpers.Behaviors
{
    /// <summary>
    /// Shows a picker in ErrorColor while nothing is chosen and in TextColor once an item is.
    /// </summary>
    public class PickerValidationBehavior : Behavior<Picker>
    {
        public Color TextColor { get; set; }

        public Color ErrorColor { get; set; }

        protected override void OnAttachedTo(Picker bindable)
        {
            base.OnAttachedTo(bindable);
            bindable.SelectedIndexChanged += OnSelectedIndexChanged;
        }

        protected override void OnDetachingFrom(Picker bindable)
        {
            bindable.SelectedIndexChanged -= OnSelectedIndexChanged;
            base.OnDetachingFrom(bindable);
        }

        private void OnSelectedIndexChanged(object sender, EventArgs e)
        {
            var picker = (Picker)sender;
            picker.TextColor = picker.SelectedIndex >= 0 ? TextColor : ErrorColor;
        }
    }
}
