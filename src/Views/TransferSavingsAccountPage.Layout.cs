namespace drarolix.Views {
    using System.Collections.Generic;
    using System.Reflection;
    using Xamarin.Forms;
    using drarolix.Behaviors;
    using drarolix.Converters;
    
    
    public partial class TransferSavingsAccountPage : drarolix.Views.Renderers.GradientContentPage {

        private Button xSavingSelectionButton, xSecondSavingSelectionButton, xConfirmButton, xCancelButton;
        private Entry txtFromCapitalBalance, txtFromInterestBalance, txtToCapitalBalance, xDescriptionEntry, xAmountTransactionEntry, xInterestAmountTransactionEntry;
        private ScrollView scrollView;

        /// <summary>
        /// Resources must be assigned before the first FindStaticResource, which reads the
        /// converters from it. Each interest balance row shows only while both
        /// IsInterestBalanceVisible and IsInterestAmountEnabled are true.
        /// </summary>
        private void InitializeComponent() {
            xSavingSelectionButton = new Button();
            txtFromCapitalBalance = new Entry();
            txtFromInterestBalance = new Entry();
            xSecondSavingSelectionButton = new Button();
            txtToCapitalBalance = new Entry();
            xDescriptionEntry = new Entry();
            xAmountTransactionEntry = new Entry();
            xInterestAmountTransactionEntry = new Entry();
            xConfirmButton = new Button();
            xCancelButton = new Button();

            var nameScope = global::Xamarin.Forms.Internals.NameScope.GetNameScope(this) ?? new global::Xamarin.Forms.Internals.NameScope();
            global::Xamarin.Forms.Internals.NameScope.SetNameScope(this, nameScope);
            RegisterElement(nameScope, "xSavingSelectionButton", xSavingSelectionButton);
            RegisterElement(nameScope, "txtFromCapitalBalance", txtFromCapitalBalance);
            RegisterElement(nameScope, "txtFromInterestBalance", txtFromInterestBalance);
            RegisterElement(nameScope, "xSecondSavingSelectionButton", xSecondSavingSelectionButton);
            RegisterElement(nameScope, "txtToCapitalBalance", txtToCapitalBalance);
            RegisterElement(nameScope, "xDescriptionEntry", xDescriptionEntry);
            RegisterElement(nameScope, "xAmountTransactionEntry", xAmountTransactionEntry);
            RegisterElement(nameScope, "xInterestAmountTransactionEntry", xInterestAmountTransactionEntry);
            RegisterElement(nameScope, "xConfirmButton", xConfirmButton);
            RegisterElement(nameScope, "xCancelButton", xCancelButton);

            Resources = new ResourceDictionary
            {
                { "ReverseBooleanConverter", new ReverseBooleanConverter() },
                { "CurrencyConverter", new CurrencyConverter() },
            };
            Title = "Traslado de Ahorro";
            SetDynamicResource(drarolix.Views.Renderers.GradientContentPage.EndColorProperty, "EndColor");
            SetDynamicResource(drarolix.Views.Renderers.GradientContentPage.StartColorProperty, "StartColor");
            Visual = VisualMarker.Material;

            var currencyConverter = (IValueConverter)FindStaticResource("CurrencyConverter");

            // Header
            var headerLabel = new Label
            {
                Style = (Style)FindStaticResource("HeaderTitle"),
                Text = "Traslado de Ahorro",
            };
            var headerFrame = new Frame
            {
                Style = (Style)FindStaticResource("HeaderFormsTitle"),
                Background = new LinearGradientBrush
                {
                    StartPoint = new Point(0, 0),
                    EndPoint = new Point(1, 0),
                    GradientStops =
                    {
                        new GradientStop { Offset = 0.1f, Color = (Color)FindStaticResource("SecondColor") },
                        new GradientStop { Offset = 1f, Color = (Color)FindStaticResource("FirstColor") },
                    },
                },
                Content = headerLabel,
            };

            // Help icon
            var helpTap = new TapGestureRecognizer();
            helpTap.Tapped += TapGestureRecognizer_Tapped;
            var helpImage = new Image
            {
                Margin = new Thickness(0, 0, 2, 0),
                HorizontalOptions = LayoutOptions.End,
                Source = new FontImageSource
                {
                    FontFamily = "MaterialFontIcons",
                    Glyph = "\uDB81\uDE25",
                    Size = 20,
                    Color = (Color)FindStaticResource("HelpColor"),
                },
            };
            Grid.SetRow(helpImage, 0);
            Grid.SetColumn(helpImage, 1);
            helpImage.GestureRecognizers.Add(helpTap);

            // Source account
            xSavingSelectionButton.SetBinding(VisualElement.IsEnabledProperty, new Binding("IsButtonEnabled"));
            var fromAccountGrid = CreateAccountGrid("CUENTA ORIGEN", xSavingSelectionButton, "FromSavingSelectionCommand", "FromSavingSelected.SavingsAccount_Number", "FromSelectedAccountID.Errors");

            txtFromCapitalBalance.Placeholder = "Saldo Disponible para Traslado";
            txtFromCapitalBalance.Style = (Style)FindStaticResource("EntryMoneyFormat");
            txtFromCapitalBalance.SetBinding(Entry.TextProperty, new Binding("FromSavingSelected.SavingsAccount_AvailableBalance", BindingMode.TwoWay, currencyConverter));
            var fromCapitalGrid = CreateFieldGrid("FALabelMoneyBillAlt", 1, txtFromCapitalBalance);

            txtFromInterestBalance.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsInterestAmountEnabled"));
            txtFromInterestBalance.Placeholder = "Saldo Interés Actual";
            txtFromInterestBalance.Style = (Style)FindStaticResource("EntryMoneyFormat");
            txtFromInterestBalance.SetBinding(Entry.TextProperty, new Binding("FromSavingSelected.SavingsAccount_InterestBalance", BindingMode.OneWay, currencyConverter));
            var fromInterestGrid = CreateFieldGrid("FALabelMoneyBillAlt", 1, txtFromInterestBalance);
            fromInterestGrid.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsInterestBalanceVisible"));

            // Destination account
            var toAccountGrid = CreateAccountGrid("CUENTA DESTINO", xSecondSavingSelectionButton, "ToSavingSelectionCommand", "ToSavingSelected.SavingsAccount_Number", "ToSelectedAccountID.Errors");

            txtToCapitalBalance.Placeholder = "Saldo Actual Cuenta Destino";
            txtToCapitalBalance.Style = (Style)FindStaticResource("EntryMoneyFormat");
            txtToCapitalBalance.SetBinding(Entry.TextProperty, new Binding("ToSavingSelected.SavingsAccount_CapitalBalance", BindingMode.TwoWay, currencyConverter));
            var toCapitalGrid = CreateFieldGrid("FALabelMoneyBillAlt", 1, txtToCapitalBalance);

            // Description
            xDescriptionEntry.Placeholder = "Detalle de Traslado";
            xDescriptionEntry.Style = (Style)FindStaticResource("EntryNormalText");
            xDescriptionEntry.SetBinding(Entry.TextProperty, new Binding("Description.Value", BindingMode.TwoWay));
            AddValidation(xDescriptionEntry, "Description.IsValid", "ValidateDescriptionCommand");
            var descriptionGrid = CreateFieldGrid("FALabelEdit", 2, xDescriptionEntry, CreateValidationLabel("Description.Errors", 1));

            // Capital amount
            xAmountTransactionEntry.Placeholder = "Monto de Capital a Transferir";
            xAmountTransactionEntry.Style = (Style)FindStaticResource("EntryMoneyFormat");
            xAmountTransactionEntry.SetBinding(Entry.TextProperty, new Binding("Amount.Value", BindingMode.TwoWay, currencyConverter));
            AddValidation(xAmountTransactionEntry, "Amount.IsValid", "ValidateAmountCommand");
            var amountGrid = CreateFieldGrid("FALabelMoneyBillAlt", 2, xAmountTransactionEntry, CreateValidationLabel("Amount.Errors", 1));

            // Interest amount
            xInterestAmountTransactionEntry.Placeholder = "Monto de Interés a Transferir";
            xInterestAmountTransactionEntry.Style = (Style)FindStaticResource("EntryMoneyFormat");
            xInterestAmountTransactionEntry.SetBinding(Entry.TextProperty, new Binding("InterestAmount.Value", BindingMode.TwoWay, currencyConverter));
            AddValidation(xInterestAmountTransactionEntry, "InterestAmount.IsValid", "ValidateInterestAmountCommand");
            var interestAmountGrid = CreateFieldGrid("FALabelMoneyBillAlt", 2, xInterestAmountTransactionEntry, CreateValidationLabel("InterestAmount.Errors", 1));
            interestAmountGrid.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsInterestAmountEnabled"));

            var formLayout = new FlexLayout
            {
                Margin = new Thickness(10),
                AlignContent = FlexAlignContent.Start,
                Direction = FlexDirection.Column,
                JustifyContent = FlexJustify.Start,
            };
            Grid.SetRow(formLayout, 0);
            formLayout.Children.Add(fromAccountGrid);
            formLayout.Children.Add(fromCapitalGrid);
            formLayout.Children.Add(fromInterestGrid);
            formLayout.Children.Add(toAccountGrid);
            formLayout.Children.Add(toCapitalGrid);
            formLayout.Children.Add(descriptionGrid);
            formLayout.Children.Add(amountGrid);
            formLayout.Children.Add(interestAmountGrid);

            // Actions
            var buttonsLayout = new StackLayout { Orientation = StackOrientation.Horizontal };
            Grid.SetRow(buttonsLayout, 1);
            xConfirmButton.SetBinding(Button.CommandProperty, new Binding("SaveSavingTapCommand"));
            xConfirmButton.Style = (Style)FindStaticResource("ButtonConfirmProcess");
            xConfirmButton.Text = "Calcular Traslado";
            buttonsLayout.Children.Add(xConfirmButton);
            xCancelButton.SetBinding(Button.CommandProperty, new Binding("CancelSavingTapCommand"));
            xCancelButton.Style = (Style)FindStaticResource("ButtonCancelProcess");
            xCancelButton.Text = "Cancelar";
            buttonsLayout.Children.Add(xCancelButton);

            var bodyGrid = new Grid
            {
                ColumnSpacing = 0,
                RowSpacing = 0,
                RowDefinitions =
                {
                    new RowDefinition { Height = GridLength.Star },
                    new RowDefinition { Height = GridLength.Auto },
                },
            };
            Grid.SetRow(bodyGrid, 1);
            Grid.SetColumn(bodyGrid, 0);
            Grid.SetColumnSpan(bodyGrid, 2);
            bodyGrid.Children.Add(formLayout);
            bodyGrid.Children.Add(buttonsLayout);

            var contentGrid = new Grid
            {
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = GridLength.Auto },
                    new ColumnDefinition { Width = GridLength.Star },
                },
                RowDefinitions =
                {
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = GridLength.Star },
                },
            };
            contentGrid.Children.Add(helpImage);
            contentGrid.Children.Add(bodyGrid);

            var innerLayout = new StackLayout
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Spacing = 0,
                VerticalOptions = LayoutOptions.FillAndExpand,
            };
            CompressedLayout.SetIsHeadless(innerLayout, true);
            innerLayout.Children.Add(headerFrame);
            innerLayout.Children.Add(contentGrid);

            scrollView = new ScrollView
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Content = innerLayout,
            };

            var rootLayout = new StackLayout
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Spacing = 0,
                VerticalOptions = LayoutOptions.FillAndExpand,
            };
            CompressedLayout.SetIsHeadless(rootLayout, true);
            rootLayout.Children.Add(scrollView);

            Content = rootLayout;
        }

        /// <summary>
        /// Registering the name lets FindByName find the control; StyleId takes the name only when
        /// nothing has set it already.
        /// </summary>
        private static void RegisterElement(global::Xamarin.Forms.Internals.INameScope nameScope, string name, Element element) {
            nameScope.RegisterName(name, element);
            if (element.StyleId == null)
                element.StyleId = name;
        }

        /// <summary>
        /// The page dictionary is tried first, then the application's. A missing key throws
        /// KeyNotFoundException while the page is being built, so every style key must exist.
        /// </summary>
        private object FindStaticResource(string key) {
            if (Resources != null && Resources.TryGetValue(key, out var value))
                return value;
            if (Application.Current != null && Application.Current.Resources != null && Application.Current.Resources.TryGetValue(key, out value))
                return value;
            throw new KeyNotFoundException($"StaticResource not found for key {key}");
        }

        /// <summary>
        /// Rows 0 and 1 split the star height 0.4 to 0.6, so 100 units give 40 and 60. Row 2 holds
        /// the validation label at its natural height.
        /// </summary>
        private Grid CreateAccountGrid(string title, Button selectionButton, string commandPath, string numberPath, string errorsPath) {
            var grid = new Grid
            {
                ColumnSpacing = 0,
                RowSpacing = 0,
                RowDefinitions =
                {
                    new RowDefinition { Height = new GridLength(0.4, GridUnitType.Star) },
                    new RowDefinition { Height = new GridLength(0.6, GridUnitType.Star) },
                    new RowDefinition { Height = GridLength.Auto },
                },
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = 50 },
                    new ColumnDefinition { Width = GridLength.Star },
                },
            };
            var icon = new Label();
            // The icon spans the two star rows in column 0.
            Grid.SetRowSpan(icon, 2);
            icon.Style = (Style)FindStaticResource("FALabelCaretCircleRight");
            grid.Children.Add(icon);
            grid.Children.Add(new Label { Style = (Style)FindStaticResource("LabelForm"), Text = title });
            selectionButton.SetBinding(Button.CommandProperty, new Binding(commandPath));
            selectionButton.Style = (Style)FindStaticResource("ButtonOpenPopupSelection");
            selectionButton.SetBinding(Button.TextProperty, new Binding(numberPath));
            grid.Children.Add(selectionButton);
            grid.Children.Add(CreateValidationLabel(errorsPath, 2));
            return grid;
        }

        /// <summary>
        /// For example, rowCount 2 gives two auto rows, the second for a validation label that
        /// CreateValidationLabel places at row 1.
        /// </summary>
        private Grid CreateFieldGrid(string iconStyleKey, int rowCount, params View[] views) {
            var grid = new Grid
            {
                ColumnSpacing = 0,
                RowSpacing = 0,
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = 50 },
                    new ColumnDefinition { Width = GridLength.Star },
                },
            };
            // Use 1 for a plain field and 2 when the field has a validation label.
            for (var i = 0; i < rowCount; i++)
                grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            grid.Children.Add(new Label { Style = (Style)FindStaticResource(iconStyleKey) });
            foreach (var view in views)
                grid.Children.Add(view);
            return grid;
        }

        private Label CreateValidationLabel(string errorsPath, int row) {
            var label = new Label();
            Grid.SetRow(label, row);
            Grid.SetColumn(label, 1);
            label.Style = (Style)FindStaticResource("ValidationErrorLabelStyle");
            // Only the first error is shown; FirstValidationErrorConverter is not in the page
            // dictionary, so it must come from the application resources.
            label.SetBinding(Label.TextProperty, new Binding(errorsPath, converter: (IValueConverter)FindStaticResource("FirstValidationErrorConverter")));
            return label;
        }

        /// <summary>
        /// The entry line turns ErrorColor while IsValid is false. The validate command runs on
        /// each text change and again when the entry loses focus.
        /// </summary>
        private void AddValidation(Entry entry, string isValidPath, string commandPath) {
            var trigger = new DataTrigger(typeof(Entry))
            {
                Binding = new Binding(isValidPath),
                Value = "False",
            };
            trigger.Setters.Add(new Setter { Property = LineColorBehavior.LineColorProperty, Value = FindStaticResource("ErrorColor") });
            entry.Triggers.Add(trigger);
            entry.Behaviors.Add(CreateCommandBehavior(commandPath, "TextChanged"));
            entry.Behaviors.Add(CreateCommandBehavior(commandPath, "Unfocused"));
        }

        private static EventToCommandBehavior CreateCommandBehavior(string commandPath, string eventName) {
            var behavior = new EventToCommandBehavior();
            behavior.SetBinding(EventToCommandBehavior.CommandProperty, new Binding(commandPath));
            behavior.SetValue(EventToCommandBehavior.EventNameProperty, eventName);
            return behavior;
        }
    }
}
