// Stand-in for Acr.UserDialogs: alerts, confirmations and action sheets go to the shown page's
// DisplayAlert/DisplayActionSheet; the loading dialog shows nothing.
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace Acr.UserDialogs
{
    public enum MaskType
    {
        Black,
        Gradient,
        Clear,
        None
    }

    /// <summary>A yes/no answer of the user.</summary>
    public enum ConfirmResult
    {
        Yes,
        No
    }

    public class AlertConfig
    {
        public string Title { get; set; }

        public string Message { get; set; }

        public string OkText { get; set; } = "Ok";
    }

    public class ConfirmConfig
    {
        public string Title { get; set; }

        public string Message { get; set; }

        public string OkText { get; set; } = "Ok";

        public string CancelText { get; set; } = "Cancel";
    }

    public class PromptResult
    {
        public bool Ok { get; set; }

        public string Text { get; set; }
    }

    public interface IProgressDialog : IDisposable
    {
        string Title { get; set; }

        bool IsShowing { get; }

        void Show();

        void Hide();
    }

    public interface IUserDialogs
    {
        Task AlertAsync(string message, string title = null, string okText = null, CancellationToken? cancelToken = null);

        Task AlertAsync(AlertConfig config, CancellationToken? cancelToken = null);

        Task<bool> ConfirmAsync(string message, string title = null, string okText = null, string cancelText = null, CancellationToken? cancelToken = null);

        Task<bool> ConfirmAsync(ConfirmConfig config, CancellationToken? cancelToken = null);

        Task<string> ActionSheetAsync(string title, string cancel, string destructive, CancellationToken? cancelToken = null, params string[] buttons);

        Task<PromptResult> PromptAsync(string message, string title = null, string okText = null, string cancelText = null, string placeholder = "", CancellationToken? cancelToken = null);

        IProgressDialog Loading(string title = null, Action onCancel = null, string cancelText = null, bool show = true, MaskType? maskType = null);

        void ShowLoading(string title = null, MaskType? maskType = null);

        void HideLoading();
    }

    public static class UserDialogs
    {
        public static IUserDialogs Instance { get; set; } = new UserDialogsImpl();
    }

    public class UserDialogsImpl : IUserDialogs
    {
        private IProgressDialog _loading;

        /// <summary>The page the user sees: the top modal page or MainPage, down to the current detail, tab or navigation page.</summary>
        protected static Page ShownPage
        {
            get
            {
                var page = Application.Current?.MainPage;
                page = page?.Navigation.ModalStack.LastOrDefault() ?? page;
                while (true)
                {
                    switch (page)
                    {
                        case FlyoutPage flyout:
                            page = flyout.Detail;
                            break;
                        case NavigationPage navigation:
                            page = navigation.CurrentPage;
                            break;
                        case IPageContainer<Page> container:
                            page = container.CurrentPage;
                            break;
                        default:
                            return page ?? throw new InvalidOperationException("No page is shown.");
                    }
                }
            }
        }

        public Task AlertAsync(string message, string title = null, string okText = null, CancellationToken? cancelToken = null)
        {
            return AlertAsync(new AlertConfig { Message = message, Title = title, OkText = okText ?? new AlertConfig().OkText }, cancelToken);
        }

        /// <summary>
        /// The cancellation token is ignored in this stub, here and in ConfirmAsync;
        /// Acr.UserDialogs dismisses the dialog when the token is cancelled.
        /// </summary>
        public Task AlertAsync(AlertConfig config, CancellationToken? cancelToken = null)
        {
            return Device.InvokeOnMainThreadAsync(() => ShownPage.DisplayAlert(config.Title, config.Message, config.OkText));
        }

        public Task<bool> ConfirmAsync(string message, string title = null, string okText = null, string cancelText = null, CancellationToken? cancelToken = null)
        {
            var config = new ConfirmConfig { Message = message, Title = title };
            config.OkText = okText ?? config.OkText;
            config.CancelText = cancelText ?? config.CancelText;
            return ConfirmAsync(config, cancelToken);
        }

        public Task<bool> ConfirmAsync(ConfirmConfig config, CancellationToken? cancelToken = null)
        {
            return Device.InvokeOnMainThreadAsync(() => ShownPage.DisplayAlert(config.Title, config.Message, config.OkText, config.CancelText));
        }

        public Task<string> ActionSheetAsync(string title, string cancel, string destructive, CancellationToken? cancelToken = null, params string[] buttons)
        {
            return Device.InvokeOnMainThreadAsync(() => ShownPage.DisplayActionSheet(title, cancel, destructive, buttons));
        }

        public async Task<PromptResult> PromptAsync(string message, string title = null, string okText = null, string cancelText = null, string placeholder = "", CancellationToken? cancelToken = null)
        {
            var text = await Device.InvokeOnMainThreadAsync(() => ShownPage.DisplayPromptAsync(title, message, okText ?? "Ok", cancelText ?? "Cancel", placeholder));
            return new PromptResult { Ok = text != null, Text = text };
        }

        /// <summary>
        /// onCancel, cancelText and maskType are ignored, and the dialog only records Show and Hide
        /// in IsShowing.
        /// </summary>
        public IProgressDialog Loading(string title = null, Action onCancel = null, string cancelText = null, bool show = true, MaskType? maskType = null)
        {
            var dialog = new ProgressDialog { Title = title };
            if (show)
            {
                dialog.Show();
            }
            return dialog;
        }

        public void ShowLoading(string title = null, MaskType? maskType = null)
        {
            _loading?.Dispose();
            _loading = Loading(title, null, null, true, maskType);
        }

        public void HideLoading()
        {
            _loading?.Dispose();
            _loading = null;
        }

        private sealed class ProgressDialog : IProgressDialog
        {
            public string Title { get; set; }

            public bool IsShowing { get; private set; }

            public void Show() => IsShowing = true;

            public void Hide() => IsShowing = false;

            public void Dispose() => Hide();
        }
    }
}
