/*
 * Builds the event-detail page in code and binds it to its binding context by property path.
 * InitializeComponent nests a header, five icon/caption/value frames from CreateInfoFrame and a
 * row of three command buttons inside grids within a ScrollView. Styles and colors come from
 * LookupStaticResource, which checks page resources before application resources. Named elements
 * are registered in the page's name scope and also kept in fields.
 */
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;
using drarolix.Controls;
using drarolix.ViewModels;

namespace drarolix.Views
{
    public partial class AgendaReservationPage : Renderers.GradientContentPage
    {
        /// <summary>
        /// Set to this page at the end of InitializeComponent; the same element is registered under
        /// this name in the name scope.
        /// </summary>
        private AgendaReservationPage AgendaPageInstance;
        private Frame xTittleFrame, xDateFrame, xSiteFrame, xServiceFrame, xProfessionalFrame;
        private Button xProcessButton, xBackButton;

        /// <summary>
        /// The frame and button fields stay null until this method's final assignments. Only
        /// StartColor and EndColor are dynamic resources, so only they follow later resource
        /// changes; every style and color looked up here is read once.
        /// </summary>
        private void InitializeComponent()
        {
            INameScope nameScope = NameScope.GetNameScope(this) ?? new NameScope();
            NameScope.SetNameScope(this, nameScope);

            Resources = new ResourceDictionary();
            Resources.Add("MessageTemplateSelector", new SurveyTemplateSelector());

            this.SetBinding(TitleProperty, "Title");
            SetDynamicResource(Renderers.GradientContentPage.EndColorProperty, "EndColor");
            NavigationPage.SetHasNavigationBar(this, false);
            SetDynamicResource(Renderers.GradientContentPage.StartColorProperty, "StartColor");

            var closeImage = new Image
            {
                Margin = new Thickness(0, 0, 2, 0),
                HorizontalOptions = LayoutOptions.End,
                Source = new FontImageSource
                {
                    FontFamily = "MaterialFontIcons",
                    Glyph = "\uDB81\uDE25",
                    Color = LookupStaticResource<Color>("BlackColor"),
                    Size = 20
                }
            };
            Grid.SetRow(closeImage, 0);
            Grid.SetColumn(closeImage, 1);
            var closeTap = new TapGestureRecognizer();
            closeTap.Tapped += TapGestureRecognizer_Tapped;
            closeImage.GestureRecognizers.Add(closeTap);

            var headerBrush = new LinearGradientBrush
            {
                StartPoint = new Point(0, 0),
                EndPoint = new Point(1, 0)
            };
            headerBrush.GradientStops.Add(new GradientStop(LookupStaticResource<Color>("SecondColor"), 0.1f));
            headerBrush.GradientStops.Add(new GradientStop(LookupStaticResource<Color>("FirstColor"), 1f));

            var headerFrame = new Frame
            {
                Style = LookupStaticResource<Style>("HeaderFormsTitle"),
                Background = headerBrush,
                Content = new Label
                {
                    Style = LookupStaticResource<Style>("HeaderTitle"),
                    Text = "EVENTO"
                }
            };

            var titleFrame = CreateInfoFrame("\uDB82\uDD91", "Evento", "eEventItem.title");
            var dateFrame = CreateInfoFrame("\uDB80\uDCED", "Horario", "eEventItem.schedule");
            var siteFrame = CreateInfoFrame("\uDB80\uDF4E", "Lugar", "eEventItem.Site");
            var serviceFrame = CreateInfoFrame("\uDB82\uDCA7", "Servicio", "eEventItem.ServiceType");
            var professionalFrame = CreateInfoFrame("\uDB83\uDCE3", "Profesional/Contacto", "eEventItem.Professional");

            var processButton = new Button
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Text = "RESERVAR",
                Style = LookupStaticResource<Style>("ButtonStackPrincipal"),
                VerticalOptions = LayoutOptions.Start
            };
            Grid.SetColumn(processButton, 0);
            processButton.SetBinding(Button.CommandProperty, "InsertAgendaProcessCommand");
            processButton.SetBinding(VisualElement.IsVisibleProperty, "isVisibleIA");

            var waitingListButton = new Button
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Text = "REGISTRO LISTA ESPERA",
                FontSize = 13,
                Style = LookupStaticResource<Style>("ButtonStackPrincipal"),
                VerticalOptions = LayoutOptions.Start
            };
            Grid.SetColumn(waitingListButton, 0);
            waitingListButton.SetBinding(Button.CommandProperty, "WaitingListProcessCommand");
            waitingListButton.SetBinding(VisualElement.IsVisibleProperty, "isVisibleWL");

            var backButton = new Button
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Text = "REGRESAR",
                Style = LookupStaticResource<Style>("ButtonStackAlternative"),
                VerticalOptions = LayoutOptions.Start
            };
            Grid.SetColumn(backButton, 1);
            backButton.SetBinding(Button.CommandProperty, "BackProcessCommand");

            var buttonGrid = new Grid
            {
                ColumnSpacing = 0,
                RowSpacing = 0,
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = GridLength.Star },
                    new ColumnDefinition { Width = GridLength.Star }
                }
            };
            buttonGrid.Children.Add(processButton);
            buttonGrid.Children.Add(waitingListButton);
            buttonGrid.Children.Add(backButton);

            var contentFlex = new FlexLayout
            {
                Margin = new Thickness(10),
                AlignContent = FlexAlignContent.Start,
                Direction = FlexDirection.Column,
                JustifyContent = FlexJustify.Start
            };
            Grid.SetRow(contentFlex, 0);
            contentFlex.Children.Add(headerFrame);
            contentFlex.Children.Add(titleFrame);
            contentFlex.Children.Add(dateFrame);
            contentFlex.Children.Add(siteFrame);
            contentFlex.Children.Add(serviceFrame);
            contentFlex.Children.Add(professionalFrame);
            contentFlex.Children.Add(buttonGrid);

            var bodyGrid = new Grid
            {
                ColumnSpacing = 0,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Start,
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = GridLength.Star },
                    new ColumnDefinition { Width = GridLength.Auto },
                    new ColumnDefinition { Width = GridLength.Auto }
                },
                RowDefinitions =
                {
                    new RowDefinition { Height = GridLength.Star },
                    new RowDefinition { Height = GridLength.Star },
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = GridLength.Auto }
                }
            };
            Grid.SetRow(bodyGrid, 1);
            Grid.SetColumn(bodyGrid, 0);
            Grid.SetColumnSpan(bodyGrid, 2);
            bodyGrid.Children.Add(contentFlex);

            var rootGrid = new Grid
            {
                RowDefinitions =
                {
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = GridLength.Star }
                },
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = GridLength.Auto },
                    new ColumnDefinition { Width = GridLength.Star }
                }
            };
            rootGrid.Children.Add(closeImage);
            rootGrid.Children.Add(bodyGrid);

            RegisterElementName(nameScope, "AgendaPageInstance", this);
            RegisterElementName(nameScope, "xTittleFrame", titleFrame);
            RegisterElementName(nameScope, "xDateFrame", dateFrame);
            RegisterElementName(nameScope, "xSiteFrame", siteFrame);
            RegisterElementName(nameScope, "xServiceFrame", serviceFrame);
            RegisterElementName(nameScope, "xProfessionalFrame", professionalFrame);
            RegisterElementName(nameScope, "xProcessButton", processButton);
            RegisterElementName(nameScope, "xBackButton", backButton);

            AgendaPageInstance = this;
            xTittleFrame = titleFrame;
            xDateFrame = dateFrame;
            xSiteFrame = siteFrame;
            xServiceFrame = serviceFrame;
            xProfessionalFrame = professionalFrame;
            xProcessButton = processButton;
            xBackButton = backButton;

            Content = new ScrollView
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Content = rootGrid
            };
        }

        /// <summary>
        /// Lays out a 60-unit icon column spanning both rows beside a star column with the caption
        /// above the value, with rows splitting height 0.4 to 0.6.
        /// </summary>
        private Frame CreateInfoFrame(string glyph, string caption, string valuePath)
        {
            var icon = new Image
            {
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.Center,
                Source = new FontImageSource
                {
                    FontFamily = "MaterialFontIcons",
                    Glyph = glyph,
                    Size = 22,
                    Color = LookupStaticResource<Color>("ButtonAlternateBackgroundColor")
                }
            };
            Grid.SetRowSpan(icon, 2);

            var captionLabel = new Label
            {
                Margin = new Thickness(0),
                FontSize = 16,
                Text = caption,
                TextColor = LookupStaticResource<Color>("FontAwesomeProfileColor"),
                VerticalOptions = LayoutOptions.End,
                FontAttributes = FontAttributes.Bold
            };
            Grid.SetRow(captionLabel, 0);
            Grid.SetColumn(captionLabel, 1);

            var valueLabel = new Label
            {
                Margin = new Thickness(0, 10, 10, 10),
                FontSize = 12,
                TextColor = LookupStaticResource<Color>("FontAwesomeProfileColor"),
                VerticalOptions = LayoutOptions.End
            };
            // Resolved against the inherited binding context, so "eEventItem.Site" reads Site from
            // that context's eEventItem.
            valueLabel.SetBinding(Label.TextProperty, valuePath);
            Grid.SetRow(valueLabel, 1);
            Grid.SetColumn(valueLabel, 1);

            var grid = new Grid
            {
                ColumnSpacing = 0,
                RowSpacing = 0,
                RowDefinitions =
                {
                    new RowDefinition { Height = new GridLength(0.4, GridUnitType.Star) },
                    new RowDefinition { Height = new GridLength(0.6, GridUnitType.Star) }
                },
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = new GridLength(60) },
                    new ColumnDefinition { Width = GridLength.Star }
                }
            };
            grid.Children.Add(icon);
            grid.Children.Add(captionLabel);
            grid.Children.Add(valueLabel);

            return new Frame
            {
                Margin = new Thickness(0, 5, 0, 5),
                Padding = new Thickness(0),
                BorderColor = Color.FromHex("#B2B2B2"),
                CornerRadius = 10,
                Content = grid
            };
        }

        private static void RegisterElementName(INameScope nameScope, string name, Element element)
        {
            nameScope.RegisterName(name, element);
            // An existing StyleId is kept; the registered name fills it only when unset.
            if (element.StyleId == null)
            {
                element.StyleId = name;
            }
        }

        /// <summary>
        /// Page resources win over application resources; a missing key returns default(T), and a
        /// value of another type throws on the cast.
        /// </summary>
        private T LookupStaticResource<T>(string key)
        {
            object value;
            if (Resources != null && Resources.TryGetValue(key, out value))
            {
                return (T)value;
            }
            // Application.Current can be null when no application is running, in which case this
            // lookup is skipped.
            if (Application.Current != null && Application.Current.Resources.TryGetValue(key, out value))
            {
                return (T)value;
            }
            return default(T);
        }
    }
}
