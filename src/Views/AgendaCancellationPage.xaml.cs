/*
 * Builds, in code, a page for cancelling attendance at an event. It shows a gradient header, five
 * read-only cards bound to the event's details, a picker of cancellation reasons, and process and
 * back buttons bound to commands. InitializeComponent assembles the layout, using CreateInfoFrame
 * and CreateValueLabel for each card and GetResource for colors and styles. All values and
 * commands resolve against the page's BindingContext.
 */
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Lottie.Forms;
using FFImageLoading.Forms;
using FFImageLoading.Transformations;
using drarolix.Controls;
using drarolix.Helpers;
using drarolix.Views.Renderers;
using drarolix.ViewModels;

namespace drarolix.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AgendaCancellationPage : GradientContentPage
    {
        private const string IconFontFamily = "MaterialFontIcons";

        private AgendaCancellationPage AgendaCancellationPageInstance;
        private Frame xTitleFrame, xDateFrame, xSiteFrame, xServiceFrame, xProfessionalFrame, xCancellationFrame;
        private Button xCancellationButton, xBackButton;

        public AgendaCancellationPage()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Resources is replaced by a dictionary holding only the template selector, so every color
        /// and style lookup below falls through to the application dictionary.
        /// </summary>
        private void InitializeComponent()
        {
            Resources = new ResourceDictionary();
            Resources.Add("MessageTemplateSelector", new SurveyTemplateSelector());

            AgendaCancellationPageInstance = this;

            SetBinding(TitleProperty, new Binding("Title"));
            SetDynamicResource(EndColorProperty, "EndColor");
            NavigationPage.SetHasNavigationBar(this, false);
            SetDynamicResource(StartColorProperty, "StartColor");

            var rootGrid = new Grid
            {
                RowDefinitions = (RowDefinitionCollection)new RowDefinitionCollectionTypeConverter().ConvertFromInvariantString("Auto,*"),
                ColumnDefinitions = (ColumnDefinitionCollection)new ColumnDefinitionCollectionTypeConverter().ConvertFromInvariantString("Auto,*")
            };

            var helpTap = new TapGestureRecognizer();
            helpTap.Tapped += TapGestureRecognizer_Tapped;
            var helpImage = new Image
            {
                Margin = new Thickness(0, 0, 2, 0),
                HorizontalOptions = LayoutOptions.End,
                Source = new FontImageSource
                {
                    FontFamily = IconFontFamily,
                    Glyph = "\uDB81\uDE25",
                    Color = GetResource<Color>("HelpColor"),
                    Size = 20
                }
            };
            helpImage.GestureRecognizers.Add(helpTap);
            rootGrid.Children.Add(helpImage, 1, 0);

            var contentGrid = new Grid
            {
                ColumnDefinitions = (ColumnDefinitionCollection)new ColumnDefinitionCollectionTypeConverter().ConvertFromInvariantString("*, auto, auto"),
                ColumnSpacing = 0,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                RowDefinitions = (RowDefinitionCollection)new RowDefinitionCollectionTypeConverter().ConvertFromInvariantString("*, *, auto, auto,  auto"),
                VerticalOptions = LayoutOptions.Start
            };
            Grid.SetColumnSpan(contentGrid, 2);

            var flex = new FlexLayout
            {
                Margin = new Thickness(10),
                AlignContent = FlexAlignContent.Start,
                Direction = FlexDirection.Column,
                JustifyContent = FlexJustify.Start
            };
            Grid.SetRow(flex, 0);

            var headerGradient = new LinearGradientBrush
            {
                StartPoint = new Point(0, 0),
                EndPoint = new Point(1, 0)
            };
            headerGradient.GradientStops.Add(new GradientStop { Color = GetResource<Color>("SecondColor"), Offset = 0.1f });
            headerGradient.GradientStops.Add(new GradientStop { Color = GetResource<Color>("FirstColor"), Offset = 1f });

            var headerFrame = new Frame
            {
                Style = GetResource<Style>("HeaderFormsTitle"),
                Background = headerGradient,
                Content = new Label
                {
                    Style = GetResource<Style>("HeaderTitle"),
                    Text = "CANCELAR ASISTENCIA"
                }
            };
            flex.Children.Add(headerFrame);

            xTitleFrame = CreateInfoFrame("\uDB82\uDD91", "Evento", true, CreateValueLabel("eEventItem.title"));
            flex.Children.Add(xTitleFrame);

            xDateFrame = CreateInfoFrame("\uDB80\uDCED", "Horario", true, CreateValueLabel("eEventItem.schedule"));
            flex.Children.Add(xDateFrame);

            xSiteFrame = CreateInfoFrame("\uDB80\uDF4E", "Lugar", true, CreateValueLabel("eEventItem.Site"));
            flex.Children.Add(xSiteFrame);

            xServiceFrame = CreateInfoFrame("\uDB82\uDCA7", "Servicio", true, CreateValueLabel("eEventItem.ServiceType"));
            flex.Children.Add(xServiceFrame);

            xProfessionalFrame = CreateInfoFrame("\uDB83\uDCE3", "Profesional/Contacto", true, CreateValueLabel("eEventItem.Professional"));
            flex.Children.Add(xProfessionalFrame);

            var reasonPicker = new Picker
            {
                Margin = new Thickness(-15, 0, 10, 10),
                ItemDisplayBinding = new Binding("CancellationReason_Name"),
                VerticalOptions = LayoutOptions.Center
            };
            reasonPicker.SetBinding(Picker.ItemsSourceProperty, new Binding("CancellationList"));
            reasonPicker.SetBinding(Picker.SelectedItemProperty, new Binding("SelectedCancellation"));

            xCancellationFrame = CreateInfoFrame("\uDB81\uDF3A", "Razón Cancelación", false, reasonPicker);
            flex.Children.Add(xCancellationFrame);

            var buttonsGrid = new Grid { ColumnSpacing = 0, RowSpacing = 0 };
            buttonsGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            buttonsGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });

            xCancellationButton = new Button
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Text = "PROCESAR",
                Style = GetResource<Style>("ButtonStackPrincipal"),
                VerticalOptions = LayoutOptions.Start
            };
            xCancellationButton.SetBinding(Button.CommandProperty, new Binding("InsertCancellationProcessCommand"));
            xCancellationButton.SetBinding(IsEnabledProperty, new Binding("IsEnabledCR"));
            buttonsGrid.Children.Add(xCancellationButton, 0, 0);

            xBackButton = new Button
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Text = "REGRESAR",
                Style = GetResource<Style>("ButtonStackAlternative"),
                VerticalOptions = LayoutOptions.Start
            };
            xBackButton.SetBinding(Button.CommandProperty, new Binding("BackProcessCommand"));
            buttonsGrid.Children.Add(xBackButton, 1, 0);

            flex.Children.Add(buttonsGrid);
            contentGrid.Children.Add(flex);
            rootGrid.Children.Add(contentGrid, 0, 1);

            Content = new ScrollView
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Content = rootGrid
            };
        }

        /// <summary>
        /// The card puts the icon in a fixed 60-unit column and stacks the caption over the
        /// supplied value view in the second column, with the rows sized 0.4 to 0.6 of the card
        /// height.
        /// </summary>
        private Frame CreateInfoFrame(string glyph, string caption, bool boldCaption, View value)
        {
            var grid = new Grid { ColumnSpacing = 0, RowSpacing = 0 };
            grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(0.4, GridUnitType.Star) });
            grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(0.6, GridUnitType.Star) });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(60) });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });

            var icon = new Image
            {
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.Center,
                Source = new FontImageSource
                {
                    FontFamily = IconFontFamily,
                    Glyph = glyph,
                    Size = 22,
                    Color = GetResource<Color>("ButtonAlternateBackgroundColor")
                }
            };
            // The icon is added at row 0, column 0 by default, so spanning both rows centers it
            // beside the caption and value.
            Grid.SetRowSpan(icon, 2);
            grid.Children.Add(icon);

            var captionLabel = new Label
            {
                Margin = new Thickness(0),
                FontSize = 16,
                Text = caption,
                TextColor = GetResource<Color>("FontAwesomeProfileColor"),
                VerticalOptions = LayoutOptions.End
            };
            // Only the cancellation-reason card passes false, so its caption keeps normal weight.
            if (boldCaption)
            {
                captionLabel.FontAttributes = FontAttributes.Bold;
            }
            grid.Children.Add(captionLabel, 1, 0);

            grid.Children.Add(value, 1, 1);

            return new Frame
            {
                Margin = new Thickness(0, 5, 0, 5),
                Padding = new Thickness(0),
                BorderColor = Color.FromHex("#B2B2B2"),
                CornerRadius = 10f,
                Content = grid
            };
        }

        /// <summary>
        /// The path, for example "eEventItem.title", is resolved relative to the page's
        /// BindingContext.
        /// </summary>
        private Label CreateValueLabel(string bindingPath)
        {
            var label = new Label
            {
                Margin = new Thickness(0, 10, 10, 10),
                FontSize = 12,
                TextColor = GetResource<Color>("FontAwesomeProfileColor"),
                VerticalOptions = LayoutOptions.End
            };
            label.SetBinding(Label.TextProperty, new Binding(bindingPath));
            return label;
        }

        /// <summary>
        /// Page resources are checked first, then the application's, and the value found is cast
        /// directly to T.
        /// </summary>
        private T GetResource<T>(string key)
        {
            if (Resources != null && Resources.TryGetValue(key, out var localValue))
            {
                return (T)localValue;
            }

            Application.Current.Resources.TryGetValue(key, out var appValue);
            return (T)appValue;
        }
    }
}
