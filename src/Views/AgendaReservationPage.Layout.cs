/*
 * Builds the reservation detail page in code: five frames each hold a label bound to a field of
 * eEventItem, followed by three command buttons, all stacked in a scroll view. Bindings resolve
 * against the page's BindingContext, so the labels show data and the buttons run commands only
 * once that context is assigned. Each time the page appears, it subscribes ResizeComponents to
 * SizeChanged, which sizes the buttons and frames from the current page height.
 */
using drarolix.Controllers;
using drarolix.Models;
using drarolix.Models.Base;
using drarolix.Services;
using drarolix.ViewModels;
using Rg.Plugins.Popup.Services;
using Newtonsoft.Json;
using System;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using ZXing.Net.Mobile.Forms;
using drarolix.Views.Renderers;
using ScreenSize = drarolix.Controllers.ResolutionController;
using ElementsOptions = drarolix.Controllers.ElementScreenController;
using Rg.Plugins.Popup.Extensions;

namespace drarolix.Views
{
    public partial class AgendaReservationPage : GradientContentPage
    {
        public AgendaReservationPage()
        {
            // Runs first so that the frame and button fields exist before anything reads them,
            // such as ResizeComponents.
            InitializeCodeLayout();
            InitializeComponent();
            ScreenSize.ApplyResolution(this);
        }

        #region "Layout"
        private void InitializeCodeLayout()
        {
            AgendaPageInstance = this;
            // The page title follows the Title property of whatever object is bound as the
            // context.
            this.SetBinding(Page.TitleProperty, "Title");

            xTittleFrame = CreateBoundFrame("eEventItem.title");
            xDateFrame = CreateBoundFrame("eEventItem.schedule");
            xSiteFrame = CreateBoundFrame("eEventItem.Site");
            xServiceFrame = CreateBoundFrame("eEventItem.ServiceType");
            xProfessionalFrame = CreateBoundFrame("eEventItem.Professional");

            xProcessButton = new Button();
            xProcessButton.SetBinding(Button.CommandProperty, "InsertAgendaProcessCommand");
            xProcessButton.SetBinding(VisualElement.IsVisibleProperty, "isVisibleIA");

            // Held only in a local, so ResizeComponents cannot reach it and it keeps its default
            // height.
            Button waitingListButton = new Button();
            waitingListButton.SetBinding(Button.CommandProperty, "WaitingListProcessCommand");
            waitingListButton.SetBinding(VisualElement.IsVisibleProperty, "isVisibleWL");

            xBackButton = new Button();
            xBackButton.SetBinding(Button.CommandProperty, "BackProcessCommand");

            Content = new ScrollView
            {
                Content = new StackLayout
                {
                    Children =
                    {
                        xTittleFrame,
                        xDateFrame,
                        xSiteFrame,
                        xServiceFrame,
                        xProfessionalFrame,
                        xProcessButton,
                        waitingListButton,
                        xBackButton
                    }
                }
            };
        }

        /// <summary>
        /// Wraps one label whose text tracks the given binding path; the path is resolved against
        /// the BindingContext the frame inherits from the page.
        /// </summary>
        private static Frame CreateBoundFrame(string path)
        {
            Label label = new Label();
            label.SetBinding(Label.TextProperty, path);
            return new Frame { Content = label };
        }
        #endregion

        #region "Resolution"
        /// <summary>
        /// Recomputes the base resolution, then derives every height from it. For example, with
        /// PgHeight 800 and EhProportion 0.07, the two buttons get 56 and each frame gets 48, which
        /// is eight units shorter.
        /// </summary>
        void ResizeComponents(object sender, EventArgs e)
        {
            ScreenSize.ApplyResolutionBase();
            xProcessButton.HeightRequest = ScreenSize.PgHeight * ElementsOptions.EhProportion;
            xBackButton.HeightRequest = ScreenSize.PgHeight * ElementsOptions.EhProportion;

            xTittleFrame.HeightRequest = ScreenSize.PgHeight * ElementsOptions.EhProportion - 8;
            xDateFrame.HeightRequest = ScreenSize.PgHeight * ElementsOptions.EhProportion - 8;

            xSiteFrame.HeightRequest = ScreenSize.PgHeight * ElementsOptions.EhProportion - 8;
            xServiceFrame.HeightRequest = ScreenSize.PgHeight * ElementsOptions.EhProportion - 8;
            xProfessionalFrame.HeightRequest = ScreenSize.PgHeight * ElementsOptions.EhProportion - 8;
        }
        protected override void OnAppearing()
        {
            base.OnAppearing();
            // Skips the subscription when no page instance has been recorded.
            if (AgendaPageInstance == null)
            {
                return;
            }
            else
            {
                AgendaPageInstance.SizeChanged += ResizeComponents;
            }
        }
        #endregion

    }
}
