/*
 * Builds a popup that shows a two-sided digital card, entirely in code. Every displayed value is
 * bound by property name to the page's binding context. The front and back cards sit in the same
 * grid row, and their visibility is bound to IsFront and IsBack. Tapping either card runs a flip
 * behavior bound to GotoDigitalCardCommand. The static helpers supply platform font sizes and
 * caption-plus-value text spans.
 */
using FFImageLoading.Forms;
using FFImageLoading.Transformations;
using Rg.Plugins.Popup.Animations;
using Rg.Plugins.Popup.Enums;
using Rg.Plugins.Popup.Pages;
using drarolix.Behaviors;
using System;
using Xamarin.Forms;
using Xamarin.Forms.PancakeView;
using Xamarin.Forms.Xaml;
using ZXing.Common;
using ZXing.Net.Mobile.Forms;

namespace drarolix.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DigitalCardPage : PopupPage
    {
        public DigitalCardPage()
        {
            InitializeCardLayout();
            // Builds the whole view tree and assigns Content; this is the local method below, not
            // generated XAML code.
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            Title = "Tarjeta Virtual";
            Visual = VisualMarker.Material;
            Animation = new ScaleAnimation
            {
                DurationIn = 400,
                DurationOut = 300,
                EasingIn = Easing.SinOut,
                EasingOut = Easing.SinIn,
                HasBackgroundAnimation = true,
                PositionIn = MoveAnimationOptions.Center,
                PositionOut = MoveAnimationOptions.Center,
                ScaleIn = 1.2,
                ScaleOut = 0.8
            };

            var resources = Application.Current.Resources;
            var separatorColor = (Color)resources["SeparatorColor"];
            var cardTextColor = (Color)resources["DigitalCardTextColor"];
            double smallSize = Device.GetNamedSize(NamedSize.Small, typeof(Label));

            // Header
            var titleLabel = new Label
            {
                FontSize = 22,
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                HorizontalTextAlignment = TextAlignment.Center,
                Text = "Carné Virtual",
                TextColor = Color.Black
            };
            var titleStack = new StackLayout
            {
                Margin = new Thickness(35, 15, 35, 10),
                Orientation = StackOrientation.Horizontal,
                Children = { titleLabel }
            };
            Grid.SetRow(titleStack, 0);

            var separator = new BoxView
            {
                BackgroundColor = separatorColor,
                HeightRequest = 1
            };
            Grid.SetRow(separator, 1);

            // Front of the card
            var frontBackground = new CachedImage
            {
                Aspect = Aspect.AspectFill,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Source = ImageSource.FromFile("DigitalCard"),
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            Grid.SetRow(frontBackground, 0);
            Grid.SetRowSpan(frontBackground, 2);

            var photo = new CachedImage
            {
                Aspect = Aspect.AspectFill,
                DownsampleToViewSize = true,
                HorizontalOptions = LayoutOptions.StartAndExpand,
                VerticalOptions = LayoutOptions.Start,
                WidthRequest = 66
            };
            photo.SetBinding(CachedImage.SourceProperty, "PhotoSource");
            photo.Transformations.Add(new CircleTransformation());
            Grid.SetRow(photo, 0);
            Grid.SetColumn(photo, 0);

            var companyLabel = new Label
            {
                Margin = new Thickness(0, 10, 0, 0),
                Padding = new Thickness(0),
                FontSize = PlatformFontSize(8, 10),
                HorizontalOptions = LayoutOptions.Center,
                HorizontalTextAlignment = TextAlignment.Center,
                TextColor = cardTextColor,
                TextTransform = TextTransform.Uppercase,
                VerticalOptions = LayoutOptions.Start
            };
            companyLabel.SetBinding(IsVisibleProperty, "IsCompanyNameVisible");
            companyLabel.SetBinding(Label.TextProperty, "CompanyName");
            Grid.SetRow(companyLabel, 0);
            Grid.SetColumn(companyLabel, 1);

            var barcode = new ZXingBarcodeImageView
            {
                BackgroundColor = Color.Transparent,
                BarcodeFormat = ZXing.BarcodeFormat.QR_CODE,
                HorizontalOptions = LayoutOptions.StartAndExpand,
                BarcodeOptions = new EncodingOptions
                {
                    Width = 250,
                    Height = 250
                }
            };
            barcode.SetBinding(ZXingBarcodeImageView.BarcodeValueProperty, "VirtualID");
            Grid.SetRow(barcode, 1);
            Grid.SetRowSpan(barcode, 3);
            Grid.SetColumn(barcode, 0);

            var idNumberLabel = new Label
            {
                Padding = new Thickness(0),
                FontAttributes = FontAttributes.Bold,
                FontSize = PlatformFontSize(12, 14),
                TextColor = cardTextColor
            };
            idNumberLabel.SetBinding(Label.TextProperty, "Person_IdNumber");

            var fullNameLabel = new Label
            {
                Padding = new Thickness(0),
                FontSize = PlatformFontSize(8, 10),
                LineBreakMode = LineBreakMode.WordWrap,
                TextColor = cardTextColor
            };
            fullNameLabel.SetBinding(Label.TextProperty, "FullName");
            Grid.SetRow(fullNameLabel, 1);
            Grid.SetColumn(fullNameLabel, 1);

            var enrollmentLabel = new Label
            {
                Padding = new Thickness(0),
                FontAttributes = FontAttributes.Bold,
                FontSize = PlatformFontSize(8, 10),
                TextColor = cardTextColor,
                FormattedText = new FormattedString
                {
                    Spans =
                    {
                        CreateCaptionSpan("Fecha Afiliación: "),
                        CreateBoundSpan("EnrollmentDate", true)
                    }
                }
            };

            var statusLabel = new Label
            {
                FontSize = smallSize,
                HorizontalOptions = LayoutOptions.Start,
                TextColor = cardTextColor,
                VerticalOptions = LayoutOptions.Center,
                FormattedText = new FormattedString
                {
                    Spans =
                    {
                        CreateCaptionSpan("Estado: "),
                        CreateBoundSpan("CustomerStatus", true)
                    }
                }
            };

            var detailsStack = new StackLayout
            {
                Children = { idNumberLabel, fullNameLabel, enrollmentLabel, statusLabel }
            };
            Grid.SetRow(detailsStack, 1);
            Grid.SetRowSpan(detailsStack, 3);
            Grid.SetColumn(detailsStack, 1);

            var frontContent = new Grid
            {
                Padding = new Thickness(5, 2),
                ColumnSpacing = 0,
                RowSpacing = 0,
                RowDefinitions =
                {
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = GridLength.Star },
                    new RowDefinition { Height = GridLength.Star },
                    new RowDefinition { Height = GridLength.Auto }
                },
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = new GridLength(0.35, GridUnitType.Star) },
                    new ColumnDefinition { Width = new GridLength(0.65, GridUnitType.Star) }
                },
                Children = { photo, companyLabel, barcode, detailsStack }
            };
            Grid.SetRow(frontContent, 1);

            var frontLayout = new Grid
            {
                ColumnSpacing = 0,
                RowSpacing = 0,
                RowDefinitions =
                {
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = GridLength.Star }
                },
                Children = { frontBackground, frontContent }
            };

            var frontCard = new PancakeView
            {
                Margin = new Thickness(35, 35, 44, 35),
                Padding = new Thickness(0),
                BackgroundColor = Color.White,
                CornerRadius = new CornerRadius(15),
                HeightRequest = 180,
                Content = frontLayout
            };
            frontCard.SetBinding(IsVisibleProperty, "IsFront");
            frontCard.Behaviors.Add(CreateFlipBehavior());
            Grid.SetRow(frontCard, 2);

            // Back of the card
            var backBackground = new CachedImage
            {
                Aspect = Aspect.AspectFill,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            backBackground.SetBinding(CachedImage.SourceProperty, "DigitalCardBackImage");
            Grid.SetRowSpan(backBackground, 5);

            var backLayout = new Grid
            {
                RowSpacing = 0,
                RowDefinitions =
                {
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = GridLength.Auto }
                },
                Children =
                {
                    backBackground,
                    CreateBackLabel(0, 15, "Número de Identificación: ", "Person_IdNumber", LayoutOptions.Center, cardTextColor, smallSize),
                    CreateBackLabel(1, 0, "Fecha de Nacimiento: ", "DateOfBirth", LayoutOptions.Center, cardTextColor, smallSize),
                    CreateBackLabel(2, 0, "Fecha de Afiliación: ", "EnrollmentDate", LayoutOptions.Center, cardTextColor, smallSize),
                    CreateBackLabel(3, 0, "Sede a la que pertenece: ", "RegionName", LayoutOptions.Center, cardTextColor, smallSize),
                    CreateBackLabel(4, 0, "Conocido Como: ", "PreferredName", LayoutOptions.Start, cardTextColor, smallSize)
                }
            };

            var backCard = new PancakeView
            {
                Margin = new Thickness(35, 35, 44, 35),
                Padding = new Thickness(0),
                BackgroundColor = Color.White,
                CornerRadius = new CornerRadius(15),
                HeightRequest = 180,
                Content = backLayout
            };
            backCard.SetBinding(IsVisibleProperty, "IsBack");
            backCard.Behaviors.Add(CreateFlipBehavior());
            Grid.SetRow(backCard, 2);

            // Container
            var cardGrid = new Grid
            {
                RowDefinitions =
                {
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = new GridLength(1) },
                    new RowDefinition { Height = GridLength.Auto }
                },
                Children = { titleStack, separator, frontCard, backCard }
            };

            var container = new PancakeView
            {
                BackgroundColor = Color.White,
                CornerRadius = new CornerRadius(60),
                Content = cardGrid
            };

            var root = new StackLayout
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Spacing = 0,
                Children = { container }
            };
            CompressedLayout.SetIsHeadless(root, true);

            Content = root;
        }

        private static double PlatformFontSize(double android, double iOS)
        {
            // iOS gets the second value and every other platform gets the first, so
            // PlatformFontSize(8, 10) gives 10 on iOS and 8 elsewhere.
            return Device.RuntimePlatform == Device.iOS ? iOS : android;
        }

        private static Span CreateCaptionSpan(string text)
        {
            return new Span
            {
                FontAttributes = FontAttributes.Bold,
                FontSize = PlatformFontSize(8, 10),
                Text = text
            };
        }

        private static Span CreateBoundSpan(string path, bool bold)
        {
            var span = new Span
            {
                FontAttributes = bold ? FontAttributes.Bold : FontAttributes.None,
                FontSize = PlatformFontSize(8, 10)
            };
            // The path resolves against the inherited binding context, so the span stays empty
            // until that context has the property.
            span.SetBinding(Span.TextProperty, path);
            return span;
        }

        private static Label CreateBackLabel(int row, double topMargin, string caption, string path, LayoutOptions verticalOptions, Color textColor, double fontSize)
        {
            var label = new Label
            {
                Margin = new Thickness(15, topMargin, 5, 5),
                FontSize = fontSize,
                HorizontalOptions = LayoutOptions.Start,
                TextColor = textColor,
                VerticalOptions = verticalOptions,
                FormattedText = new FormattedString
                {
                    Spans =
                    {
                        CreateCaptionSpan(caption),
                        CreateBoundSpan(path, false)
                    }
                }
            };
            // Rows 0–4 stack the labels over the background image, which spans all five rows.
            Grid.SetRow(label, row);
            return label;
        }

        private static ViewTappedButtonBehavior CreateFlipBehavior()
        {
            var behavior = new ViewTappedButtonBehavior();
            behavior.SetValue(ViewTappedButtonBehavior.AnimationTypeProperty, AnimationType.FlipHorizontal);
            // The tap runs whatever command the context exposes under this name, after the
            // horizontal flip animation set above.
            behavior.SetBinding(ViewTappedButtonBehavior.CommandProperty, "GotoDigitalCardCommand");
            return behavior;
        }
    }
}
