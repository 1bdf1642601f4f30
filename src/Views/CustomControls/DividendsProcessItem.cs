/*
 * A row control built in code: one label bound to the binding context's DividendProcess_Name, and
 * a ">" label whose visibility follows this control's own ShowArrowSelection property, which
 * defaults to true.
 */
using drarolix.Models.Base;
using Xamarin.Forms;

namespace drarolix.Views.CustomControls
{
    /// <summary>
    /// One dividend process (its DividendProcessItem is the binding context): the name, with an
    /// arrow when the item leads to a selection.
    /// </summary>
    public class DividendsProcessItem : ContentView
    {
        public static readonly BindableProperty ShowArrowSelectionProperty =
            BindableProperty.Create(nameof(ShowArrowSelection), typeof(bool), typeof(DividendsProcessItem), true);

        public bool ShowArrowSelection
        {
            get { return (bool)GetValue(ShowArrowSelectionProperty); }
            set { SetValue(ShowArrowSelectionProperty, value); }
        }

        public DividendsProcessItem()
        {
            var name = new Label { HorizontalOptions = LayoutOptions.StartAndExpand, VerticalOptions = LayoutOptions.Center };
            name.SetBinding(Label.TextProperty, nameof(DividendProcessItem.DividendProcess_Name));
            var arrow = new Label { Text = ">", VerticalOptions = LayoutOptions.Center };
            // The binding's source is the control itself rather than the inherited binding
            // context, so the arrow follows ShowArrowSelection and not a property of the item.
            arrow.SetBinding(IsVisibleProperty, new Binding(nameof(ShowArrowSelection), source: this));
            Content = new StackLayout { Orientation = StackOrientation.Horizontal, Children = { name, arrow } };
        }
    }
}
