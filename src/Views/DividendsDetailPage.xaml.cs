/*
 * Builds a page for one dividend process in code, with the process card, a summary of amounts, a
 * list of movements and a calculation detail list, all bound to a view model. The constructor
 * builds the layout first, then creates the view model, gives it a callback and asks it to load
 * data for the given id before making it the binding context. Most amount rows and the detail
 * section show or hide from integer flags on the process, turned into booleans by a converter.
 */
using drarolix.Converters;
using drarolix.ViewModels;
using drarolix.Views.CustomControls;
using Rg.Plugins.Popup.Extensions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace drarolix.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DividendsDetailPage : Renderers.GradientContentPage
    {
        private DividendsDetailViewModel ViewModel;

        public DividendsDetailPage(int dividendId)
        {
            InitializeComponent();

            ViewModel = new DividendsDetailViewModel(Navigation);

            // The callback is set before GetData so the view model can call it when loading ends.
            // UpdateView then clears IsBusy, which lets the empty-state grid become visible.
            ViewModel.UpdateView = UpdateView;
            ViewModel.GetData(dividendId);

            BindingContext = ViewModel;

            Title = "DETALLE DE PROCESO";
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // Opened through the navigation service, the page gets its view model as binding context.
            (ViewModel ?? (DividendsDetailViewModel)BindingContext).OnAppearing();
        }

        public void UpdateView()
        {
            ViewModel.IsBusy = false;
        }

        /// <summary>
        /// Headers sit in fixed-height rows of 25, 25 and 50 between the auto-sized sections, and
        /// the detail list takes the last row.
        /// </summary>
        private void InitializeComponent()
        {
            Title = "DETALLE DE PROCESO";
            SetDynamicResource(Renderers.GradientContentPage.EndColorProperty, "EndColor");
            SetDynamicResource(Renderers.GradientContentPage.StartColorProperty, "StartColor");

            var mainGrid = new Grid
            {
                Padding = new Thickness(0),
                ColumnSpacing = 0,
                RowSpacing = 0,
                RowDefinitions =
                {
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = 25 },
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = 25 },
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = 50 },
                    new RowDefinition { Height = GridLength.Auto }
                }
            };

            var processItem = new DividendsProcessItem();
            processItem.SetBinding(BindingContextProperty, "DividendProcess");
            processItem.ShowArrowSelection = false;
            var processSection = new StackLayout { Padding = new Thickness(10, 10, 10, 10), Children = { processItem } };
            mainGrid.Children.Add(processSection, 0, 0);

            var summaryHeader = new StackLayout
            {
                Padding = new Thickness(20, 10, 10, 30),
                Children = { new Label { Style = GetResource<Style>("PageHeaderLabel"), Text = "Resumen" } }
            };
            mainGrid.Children.Add(summaryHeader, 0, 1);

            var summaryGrid = CreateAmountsGrid(8);
            summaryGrid.Children.Add(CreateAmountRow("Excedente: ", "GeneralInfo.Excedente", new Thickness(20, 0, 0, 0)), 0, 0);
            var lessLabel = new Label { Margin = new Thickness(20, 0, 0, 0), Style = GetResource<Style>("LabelBoldStack"), Text = "MENOS" };
            summaryGrid.Children.Add(new StackLayout { Orientation = StackOrientation.Horizontal, Children = { lessLabel } }, 0, 1);
            summaryGrid.Children.Add(CreateAmountRow("Liquidaciones:", "GeneralInfo.Liquidaciones", new Thickness(30, 0, 0, 0)), 0, 2);
            summaryGrid.Children.Add(CreateAmountRow("Movs Gravados:", "GeneralInfo.MovGravados", new Thickness(30, 0, 0, 0)), 0, 3);
            summaryGrid.Children.Add(CreateAmountRow("Movs Excentos:", "GeneralInfo.MovExentos", new Thickness(30, 0, 0, 0)), 0, 4);
            summaryGrid.Children.Add(CreateAmountRow("Disponible:", "GeneralInfo.Disponible", new Thickness(30, 0, 0, 0)), 0, 5);
            var taxRow = CreateAmountRow("Menos IR:", "GeneralInfo.MenosIR", new Thickness(30, 0, 0, 0));
            BindVisibility(taxRow, "DividendProcess.DividendOnlineServiceDefinition_ShowTaxAmount");
            summaryGrid.Children.Add(taxRow, 0, 6);
            var netRow = CreateAmountRow("Excedente Neto:", "GeneralInfo.ExcedenteNeto", new Thickness(30, 0, 0, 0));
            BindVisibility(netRow, "DividendProcess.DividendOnlineServiceDefinition_ShowNetAmount");
            summaryGrid.Children.Add(netRow, 0, 7);
            summaryGrid.Children.Add(CreateSeparator(), 0, 2, 8, 9);
            mainGrid.Children.Add(summaryGrid, 0, 2);

            var movementsHeader = new StackLayout
            {
                Padding = new Thickness(20, 10, 10, 30),
                Children = { new Label { Style = GetResource<Style>("PageHeaderLabel"), Text = "Movimientos" } }
            };
            mainGrid.Children.Add(movementsHeader, 0, 3);

            var movementsGrid = CreateAmountsGrid(6);
            var prepaidRow = CreateAmountRow("Adelantos: ", "GeneralInfo.Adelantos", new Thickness(0));
            prepaidRow.Margin = new Thickness(20, 0, 0, 0);
            BindVisibility(prepaidRow, "DividendProcess.DividendOnlineServiceDefinition_ShowPrepaidAmout");
            movementsGrid.Children.Add(prepaidRow, 0, 0);
            var capitalizationRow = CreateAmountRow("Capitalizaciones:", "GeneralInfo.Capitalizacion", new Thickness(0));
            capitalizationRow.Margin = new Thickness(20, 0, 0, 0);
            BindVisibility(capitalizationRow, "DividendProcess.DividendOnlineServiceDefinition_ShowCapitalizationAmount");
            movementsGrid.Children.Add(capitalizationRow, 0, 1);
            var savingsRow = CreateAmountRow("Ahorros:", "GeneralInfo.Ahorros", new Thickness(0));
            savingsRow.Margin = new Thickness(20, 0, 0, 0);
            BindVisibility(savingsRow, "DividendProcess.DividendOnlineServiceDefinition_ShowSavingsAmount");
            movementsGrid.Children.Add(savingsRow, 0, 2);
            var otherRow = CreateAmountRow("Otros Movs:", "GeneralInfo.OtrosMovs", new Thickness(0));
            otherRow.Margin = new Thickness(20, 0, 0, 0);
            BindVisibility(otherRow, "DividendProcess.DividendOnlineServiceDefinition_ShowOtherTransactionAmount");
            movementsGrid.Children.Add(otherRow, 0, 3);
            var settlementRow = CreateAmountRow("Liquidación:", "GeneralInfo.LiquidacionCHK", new Thickness(0));
            settlementRow.Margin = new Thickness(20, 0, 0, 0);
            movementsGrid.Children.Add(settlementRow, 0, 4);
            var incomeTaxRow = CreateAmountRow("Impuesto de Renta:", "GeneralInfo.LiquidacionIR", new Thickness(0));
            incomeTaxRow.Margin = new Thickness(20, 0, 0, 0);
            BindVisibility(incomeTaxRow, "DividendProcess.DividendOnlineServiceDefinition_ShowTaxAmount");
            movementsGrid.Children.Add(incomeTaxRow, 0, 5);
            movementsGrid.Children.Add(CreateSeparator(), 0, 2, 6, 7);
            mainGrid.Children.Add(movementsGrid, 0, 4);

            var calculationHeader = new StackLayout
            {
                Padding = new Thickness(10, 10, 10, 30),
                Children = { new Label { Style = GetResource<Style>("PageHeaderLabel"), Text = "DETALLE DE PROCESO" } }
            };
            BindVisibility(calculationHeader, "DividendProcess.DividendOnlineServiceDefinition_ShowCalculationDetail");
            mainGrid.Children.Add(calculationHeader, 0, 5);

            var detailSection = new Grid { RowDefinitions = { new RowDefinition { Height = GridLength.Star } } };
            BindVisibility(detailSection, "DividendProcess.DividendOnlineServiceDefinition_ShowCalculationDetail");

            var detailContent = new Grid();

            var emptyLabel = new Label { HorizontalOptions = LayoutOptions.CenterAndExpand };
            emptyLabel.SetBinding(IsVisibleProperty, "CustomerDividendsDetail.Count", converter: new InverseCountToBoolConverter());
            emptyLabel.Style = GetResource<Style>("ContentStyle");
            emptyLabel.Text = "NO HAY DETALLE";
            emptyLabel.VerticalOptions = LayoutOptions.Center;
            var emptyState = new Grid();
            emptyState.SetBinding(IsVisibleProperty, "IsBusy", converter: new ReverseBooleanConverter());
            emptyState.Children.Add(emptyLabel);
            detailContent.Children.Add(emptyState);

            var detailList = new ListView(ListViewCachingStrategy.RecycleElement)
            {
                HasUnevenRows = true,
                SelectionMode = ListViewSelectionMode.None,
                SeparatorVisibility = SeparatorVisibility.None
            };
            detailList.SetBinding(ListView.ItemsSourceProperty, "CustomerDividendsDetail");
            var detailLoader = new DetailItemTemplateLoader { root = this };
            var detailTemplate = new DataTemplate(() => detailLoader.LoadDataTemplate());
            detailLoader.parentValues = new object[] { detailTemplate, detailList, detailContent, detailSection, mainGrid, this };
            detailList.ItemTemplate = detailTemplate;
            detailContent.Children.Add(detailList);

            detailSection.Children.Add(detailContent, 0, 0);
            mainGrid.Children.Add(detailSection, 0, 6);

            Content = mainGrid;
        }

        private static Grid CreateAmountsGrid(int amountRows)
        {
            var grid = new Grid
            {
                ColumnSpacing = 0,
                RowSpacing = 0,
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = GridLength.Auto },
                    new ColumnDefinition { Width = GridLength.Star }
                }
            };
            // For amountRows 8 the grid gets 8 star rows plus a 1-unit row at index 8, where the
            // separator spans both columns.
            for (int row = 0; row < amountRows; row++)
                grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
            grid.RowDefinitions.Add(new RowDefinition { Height = 1 });
            return grid;
        }

        private static StackLayout CreateAmountRow(string caption, string valuePath, Thickness captionMargin)
        {
            var captionLabel = new Label { Margin = captionMargin, Style = GetResource<Style>("LabelBoldStack"), Text = caption };
            var valueLabel = new Label { Style = GetResource<Style>("LabelStack") };
            // N2 formats with the current culture, so 1234.5 shows as 1,234.50 under en-US.
            valueLabel.SetBinding(Label.TextProperty, valuePath, stringFormat: "{0:N2}");
            return new StackLayout { Orientation = StackOrientation.Horizontal, Children = { captionLabel, valueLabel } };
        }

        private static BoxView CreateSeparator()
        {
            return new BoxView
            {
                Margin = new Thickness(20, 0, 20, 0),
                BackgroundColor = GetResource<Color>("SeparatorColor"),
                HeightRequest = 1
            };
        }

        private static void BindVisibility(View view, string path)
        {
            view.SetBinding(IsVisibleProperty, path, converter: new IntegerToBoolConverter());
        }

        private static T GetResource<T>(string key)
        {
            // Reads the application-wide resources, so Application.Current must exist before the
            // page is built.
            return (T)Application.Current.Resources[key];
        }
    }
}
