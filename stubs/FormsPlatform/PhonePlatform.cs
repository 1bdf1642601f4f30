// Stand-in for the phone's Xamarin.Forms platform (what the Android renderers do for the pages):
// shows the pages (IsPlatformEnabled, Appearing/Disappearing), shows the popups, and answers the
// alerts and action sheets. The start prints them through Log; a test answers from Answers.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using Rg.Plugins.Popup.Contracts;
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace FormsPlatform
{
    /// <summary>An alert or action sheet the app asked, with the answer it got.</summary>
    public sealed class AskedAlert
    {
        public Page Page { get; internal set; }

        public string Title { get; internal set; }

        public string Message { get; internal set; }

        public IReadOnlyList<string> Buttons { get; internal set; }

        /// <summary>bool for an alert (true = accept), the chosen button's text for an action sheet.</summary>
        public object Answer { get; internal set; }
    }

    public static class PhonePlatform
    {
        private static readonly object Gate = new object();
        private static readonly PropertyInfo PlatformEnabled =
            typeof(VisualElement).GetProperty("IsPlatformEnabled", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
        private static readonly List<AskedAlert> _alerts = new List<AskedAlert>();
        private static readonly List<Page> _shown = new List<Page>();
        private static readonly List<Exception> _errors = new List<Exception>();
        private static readonly HashSet<object> _watched = new HashSet<object>();
        private static List<Page> _visible = new List<Page>();
        private static bool _initialized;

        /// <summary>Where shown pages, popups and alerts are written; the start sets Console.WriteLine.</summary>
        public static Action<string> Log { get; set; }

        /// <summary>
        /// The user's next answers: bool (or the button's text) for an alert, the button's text for an
        /// action sheet. With none queued, the first button is taken (an alert's accept button).
        /// </summary>
        public static ConcurrentQueue<object> Answers { get; } = new ConcurrentQueue<object>();

        /// <summary>Every alert and action sheet asked so far, in order.</summary>
        public static IReadOnlyList<AskedAlert> Alerts => Snapshot(_alerts);

        /// <summary>Every page and popup that appeared so far, in order.</summary>
        public static IReadOnlyList<Page> Shown => Snapshot(_shown);

        /// <summary>Exceptions thrown on the main thread (a phone would close the app).</summary>
        public static IReadOnlyList<Exception> Errors => Snapshot(_errors);

        /// <summary>The page the user sees: the top modal page or MainPage, down to the current detail/tab/navigation page.</summary>
        public static Page CurrentPage => Chain(TopPage()).LastOrDefault();

        /// <summary>Sets up Forms the way the phone's start does; later calls do nothing.</summary>
        public static void Init()
        {
            lock (Gate)
            {
                if (_initialized)
                {
                    return;
                }
                _initialized = true;
            }
            Device.PlatformServices = new PhoneServices(new MainLoop());
            Device.Info = new PhoneDeviceInfo();
            Device.SetIdiom(TargetIdiom.Phone);
            DependencyService.RegisterSingleton<ISystemResourcesProvider>(new PhoneResources());
            DependencyService.RegisterSingleton<IPopupPlatform>(new PopupPlatform());
            MessagingCenter.Subscribe<Page, AlertArguments>(Gate, Page.AlertSignalName, (page, args) =>
                Answer(page, args.Title, args.Message, new[] { args.Accept, args.Cancel }.Where(b => b != null).ToList(),
                    a => a == null ? args.Accept != null : a is bool b ? b : Equals(a, args.Accept),
                    r => args.SetResult((bool)r)));
            MessagingCenter.Subscribe<Page, ActionSheetArguments>(Gate, Page.ActionSheetSignalName, (page, args) =>
            {
                var buttons = new[] { args.Destruction }.Concat(args.Buttons ?? Enumerable.Empty<string>()).Concat(new[] { args.Cancel }).Where(b => b != null).ToList();
                Answer(page, args.Title, null, buttons,
                    a => (string)a ?? args.Buttons?.FirstOrDefault() ?? buttons.FirstOrDefault(),
                    r => args.SetResult((string)r));
            });
            // A prompt takes the queued text (null = cancel); with none queued it is cancelled.
            MessagingCenter.Subscribe<Page, PromptArguments>(Gate, Page.PromptSignalName, (page, args) =>
                Answer(page, args.Title, args.Message, new List<string> { args.Accept, args.Cancel }, a => a as string,
                    r => args.SetResult((string)r)));
        }

        /// <summary>
        /// Shows the app as the phone's activity does once it has created it: its pages from now
        /// on, then its start (OnStart).
        /// </summary>
        public static void LoadApplication(Application application)
        {
            Application.Current = application;
            Watch(application);
            application.SendStart();
        }

        /// <summary>Clears the answers, the asked alerts, the shown pages and the errors.</summary>
        public static void Reset()
        {
            lock (Gate)
            {
                while (Answers.TryDequeue(out _))
                {
                }
                _alerts.Clear();
                _shown.Clear();
                _errors.Clear();
            }
        }

        internal static void Write(string line) => Log?.Invoke(line);

        internal static void Crash(Exception e)
        {
            lock (Gate)
            {
                _errors.Add(e);
            }
            Write("Unhandled exception: " + e);
        }

        private static IReadOnlyList<T> Snapshot<T>(List<T> list)
        {
            lock (Gate)
            {
                return list.ToList();
            }
        }

        private static void Answer(Page page, string title, string message, List<string> buttons, Func<object, object> choose, Action<object> setResult)
        {
            Answers.TryDequeue(out var answer);
            var asked = new AskedAlert { Page = page, Title = title, Message = message, Buttons = buttons, Answer = choose(answer) };
            // The user answers after the dialog is up, not inside the call that opened it.
            Device.BeginInvokeOnMainThread(() =>
            {
                lock (Gate)
                {
                    _alerts.Add(asked);
                }
                var button = asked.Answer is bool accepted ? (accepted ? buttons.First() : buttons.Last()) : asked.Answer;
                Write($"Alert: {title} | {message} [{string.Join(", ", buttons)}] -> {button}");
                setResult(asked.Answer);
            });
        }

        private static void Watch(object item)
        {
            lock (Gate)
            {
                if (item == null || !_watched.Add(item))
                {
                    return;
                }
            }
            if (item is Application app)
            {
                app.PropertyChanged += (s, e) =>
                {
                    if (e.PropertyName == nameof(Application.MainPage))
                    {
                        Refresh();
                    }
                };
                app.ModalPushed += (s, e) => Refresh();
                app.ModalPopped += (s, e) => Refresh();
                Refresh();
            }
            else if (item is Page page)
            {
                page.PropertyChanged += (s, e) =>
                {
                    if (e.PropertyName == nameof(NavigationPage.CurrentPage) || e.PropertyName == nameof(FlyoutPage.Detail) || e.PropertyName == nameof(FlyoutPage.Flyout))
                    {
                        Refresh();
                    }
                };
                if (page is NavigationPage navigation)
                {
                    navigation.Pushed += (s, e) => Refresh();
                    navigation.Popped += (s, e) => Refresh();
                    navigation.PoppedToRoot += (s, e) => Refresh();
                }
            }
        }

        private static Page TopPage()
        {
            var main = Application.Current?.MainPage;
            return main?.Navigation.ModalStack.LastOrDefault() ?? main;
        }

        // The pages on screen, outermost first.
        private static List<Page> Chain(Page page)
        {
            var chain = new List<Page>();
            while (page != null)
            {
                chain.Add(page);
                if (page is FlyoutPage flyout)
                {
                    if (flyout.Flyout != null)
                    {
                        chain.Add(flyout.Flyout);
                    }
                    page = flyout.Detail;
                }
                else if (page is NavigationPage navigation)
                {
                    page = navigation.CurrentPage;
                }
                else if (page is IPageContainer<Page> container)
                {
                    page = container.CurrentPage;
                }
                else
                {
                    page = null;
                }
            }
            return chain;
        }

        // Every page that has a renderer: the pages in the stacks, tabs and flyouts, shown or not.
        private static IEnumerable<Page> Descendants(Page page)
        {
            if (page == null)
            {
                yield break;
            }
            yield return page;
            IEnumerable<Page> children =
                page is FlyoutPage flyout ? new[] { flyout.Flyout, flyout.Detail } :
                page is NavigationPage navigation ? navigation.Navigation.NavigationStack :
                page is MultiPage<Page> multi ? multi.Children :
                Enumerable.Empty<Page>();
            foreach (var child in children.ToList())
            {
                foreach (var descendant in Descendants(child))
                {
                    yield return descendant;
                }
            }
        }

        internal static void Enable(Page page)
        {
            if (!page.IsPlatformEnabled())
            {
                PlatformEnabled.SetValue(page, true);
            }
        }

        private static bool IsPlatformEnabled(this VisualElement element) => (bool)PlatformEnabled.GetValue(element);

        private static void Refresh()
        {
            var main = Application.Current?.MainPage;
            foreach (var page in main == null ? Enumerable.Empty<Page>() : new[] { main }.Concat(main.Navigation.ModalStack).SelectMany(Descendants).ToList())
            {
                Watch(page);
                Enable(page);
            }
            List<Page> gone, come;
            lock (Gate)
            {
                var visible = Chain(TopPage());
                gone = _visible.Except(visible).Reverse().ToList();
                come = visible.Except(_visible).ToList();
                _visible = visible;
                _shown.AddRange(come);
            }
            foreach (var page in gone)
            {
                page.SendDisappearing();
            }
            foreach (var page in come)
            {
                Write($"Page: {page.GetType().Name} \"{page.Title}\"");
            }
            foreach (var page in come)
            {
                page.SendAppearing();
            }
        }

        /// <summary>Shows a popup above the pages, as the popup library's platform part does.</summary>
        private sealed class PopupPlatform : IPopupPlatform
        {
            public Task AddAsync(PopupPage page)
            {
                Enable(page);
                lock (Gate)
                {
                    _shown.Add(page);
                }
                Write($"Popup: {page.GetType().Name} \"{page.Title}\"");
                page.SendAppearing();
                return Task.CompletedTask;
            }

            public Task RemoveAsync(PopupPage page)
            {
                Write($"Popup closed: {page.GetType().Name}");
                page.SendDisappearing();
                return Task.CompletedTask;
            }
        }
    }
}
