/*
 * Builds, in code, the list cell for one monthly dividend entry: a grid whose wide column holds
 * three caption and value rows bound to the item, plus a separator, and whose narrow column holds
 * a timeline bar with a bullet. Colors and styles come from ResolveResource, which searches the
 * parentValues elements and then the application resources.
 */
using drarolix.Models;
using drarolix.Models.Base;
using drarolix.ViewModels;
using drarolix.Views.Renderers;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace drarolix.Views
{
    public partial class DividendsDetailPage : GradientContentPage
    {
        private sealed partial class DetailItemTemplateLoader
        {
            internal DividendsDetailPage root;
            /// <summary>
            /// Searched in array order for resources. It may be null, and entries that are not
            /// VisualElement are skipped.
            /// </summary>
            internal object[] parentValues;

            /// <summary>
            /// Each call builds a new view tree, so no view is shared between cells.
            /// </summary>
            internal object LoadDataTemplate()
            {
                var grid = new Grid
                {
                    ColumnSpacing = 0,
                    RowSpacing = 0
                };
                // Column 0 is 20 units wide for the timeline and bullet, and column 1 takes the
                // rest of the width.
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(20) });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
                // The three star rows split the remaining height equally. Row 3 is the 1-unit
                // separator and row 4 is a 25-unit gap, giving five rows (0 to 4).
                grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
                grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
                grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
                grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1) });
                grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(25) });

                // The arguments after the view are column then row, so this goes in column 1, row
                // 0.
                grid.Children.Add(CreateDetailRow("Año:", new Binding("MonthlyDistribution_Year")), 1, 0);
                grid.Children.Add(CreateDetailRow("Mes:", new Binding("MonthlyDistribution_Month")), 1, 1);
                // N2 gives two decimals with group separators, so 1234.5 shows as 1,234.50 under
                // an en-US culture.
                grid.Children.Add(CreateDetailRow("Monto:", new Binding("MonthlyDistribution_DividendsAmount", stringFormat: "{0:N2}")), 1, 2);

                var separator = new BoxView
                {
                    Margin = new Thickness(10, 0),
                    BackgroundColor = (Color)ResolveResource("SeparatorColor"),
                    HeightRequest = 1
                };
                grid.Children.Add(separator, 1, 3);

                var timeline = new BoxView
                {
                    BackgroundColor = (Color)ResolveResource("TimelineColor"),
                    HorizontalOptions = LayoutOptions.Center,
                    IsVisible = true,
                    VerticalOptions = LayoutOptions.Fill,
                    WidthRequest = 3
                };
                // Spanning all five rows makes the bar run the full height of the cell.
                Grid.SetRowSpan(timeline, 5);
                Grid.SetColumn(timeline, 0);
                grid.Children.Add(timeline);

                var bullet = new Image
                {
                    Source = "Bullet.png"
                };
                // With no row set, the bullet sits in row 0. It is added after the timeline, so it
                // is drawn on top of it.
                Grid.SetColumn(bullet, 0);
                grid.Children.Add(bullet);

                return new ViewCell { View = grid };
            }

            private StackLayout CreateDetailRow(string caption, BindingBase valueBinding)
            {
                var row = new StackLayout
                {
                    Margin = new Thickness(10, 0),
                    Orientation = StackOrientation.Horizontal
                };

                row.Children.Add(new Label
                {
                    Style = (Style)ResolveResource("ClassTimeLabel"),
                    Text = caption
                });

                var value = new Label
                {
                    HorizontalOptions = LayoutOptions.EndAndExpand,
                    Style = (Style)ResolveResource("ContentStyle")
                };
                // The binding resolves against the cell's BindingContext, which is the list item.
                value.SetBinding(Label.TextProperty, valueBinding);
                row.Children.Add(value);

                return row;
            }

            private object ResolveResource(string key)
            {
                if (parentValues != null)
                {
                    foreach (var parent in parentValues)
                    {
                        // The first match is returned, so earlier entries override later ones and
                        // the application resources.
                        if (parent is VisualElement element && element.Resources != null && element.Resources.TryGetValue(key, out var resource))
                            return resource;
                    }
                }

                object appResource = null;
                // If there is no current Application or it has no resources, appResource stays
                // null.
                Application.Current?.Resources?.TryGetValue(key, out appResource);
                return appResource;
            }
        }
    }
}
