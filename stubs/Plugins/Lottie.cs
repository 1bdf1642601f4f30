// Stands in for Lottie.Forms (AnimationView, which plays a Lottie file). No frames are drawn.
// Rule: an animation has no frames, so playing it finishes at once. It is played by PlayAnimation(),
// or, with AutoPlay (on by default, as in the real view), when the page holding the view appears.
// Finishing raises OnFinishedAnimation and runs FinishedAnimationCommand on the Forms dispatcher,
// whatever RepeatMode and RepeatCount say, and only once for each Animation value, so what waits on
// the animation goes on.
using System;
using System.ComponentModel;
using System.Windows.Input;
using Xamarin.Forms;

namespace Lottie.Forms
{
    public enum RepeatMode
    {
        Infinite,
        Restart
    }

    public class AnimationView : View
    {
        public static readonly BindableProperty AnimationProperty =
            BindableProperty.Create(nameof(Animation), typeof(string), typeof(AnimationView));
        public static readonly BindableProperty AutoPlayProperty =
            BindableProperty.Create(nameof(AutoPlay), typeof(bool), typeof(AnimationView), true);
        public static readonly BindableProperty RepeatModeProperty =
            BindableProperty.Create(nameof(RepeatMode), typeof(RepeatMode), typeof(AnimationView), RepeatMode.Restart);
        public static readonly BindableProperty RepeatCountProperty =
            BindableProperty.Create(nameof(RepeatCount), typeof(int), typeof(AnimationView), 0);
        public static readonly BindableProperty IsAnimatingProperty =
            BindableProperty.Create(nameof(IsAnimating), typeof(bool), typeof(AnimationView), false);
        public static readonly BindableProperty FinishedAnimationCommandProperty =
            BindableProperty.Create(nameof(FinishedAnimationCommand), typeof(ICommand), typeof(AnimationView));

        Element watched;
        Page page;
        string finished;

        public event EventHandler OnFinishedAnimation;

        public string Animation
        {
            get => (string)GetValue(AnimationProperty);
            set => SetValue(AnimationProperty, value);
        }

        public bool AutoPlay
        {
            get => (bool)GetValue(AutoPlayProperty);
            set => SetValue(AutoPlayProperty, value);
        }

        public RepeatMode RepeatMode
        {
            get => (RepeatMode)GetValue(RepeatModeProperty);
            set => SetValue(RepeatModeProperty, value);
        }

        public int RepeatCount
        {
            get => (int)GetValue(RepeatCountProperty);
            set => SetValue(RepeatCountProperty, value);
        }

        public bool IsAnimating
        {
            get => (bool)GetValue(IsAnimatingProperty);
            private set => SetValue(IsAnimatingProperty, value);
        }

        public ICommand FinishedAnimationCommand
        {
            get => (ICommand)GetValue(FinishedAnimationCommandProperty);
            set => SetValue(FinishedAnimationCommandProperty, value);
        }

        public void PlayAnimation()
        {
            if (string.IsNullOrEmpty(Animation) || IsAnimating || finished == Animation)
                return;
            IsAnimating = true;
            Device.BeginInvokeOnMainThread(Finish);
        }

        public void StopAnimation()
        {
            IsAnimating = false;
        }

        void Finish()
        {
            // Stopped before it could finish.
            if (!IsAnimating)
                return;
            IsAnimating = false;
            finished = Animation;
            OnFinishedAnimation?.Invoke(this, EventArgs.Empty);
            var command = FinishedAnimationCommand;
            if (command != null && command.CanExecute(null))
                command.Execute(null);
        }

        protected override void OnParentSet()
        {
            base.OnParentSet();
            WatchForPage();
        }

        // Follows the parents up to the page; while the top one has no parent yet, waits for it to get one.
        void WatchForPage()
        {
            if (watched != null)
                watched.PropertyChanged -= OnWatchedPropertyChanged;
            if (page != null)
                page.Appearing -= OnPageAppearing;
            watched = null;
            page = null;
            Element element = this;
            while (element.Parent != null && !(element is Page))
                element = element.Parent;
            if (element is Page found)
            {
                page = found;
                page.Appearing += OnPageAppearing;
            }
            else
            {
                watched = element;
                watched.PropertyChanged += OnWatchedPropertyChanged;
            }
        }

        void OnWatchedPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(Parent))
                WatchForPage();
        }

        void OnPageAppearing(object sender, EventArgs e)
        {
            if (AutoPlay)
                PlayAnimation();
        }
    }
}
