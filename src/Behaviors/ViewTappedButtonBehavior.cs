/*
 * Lets any view act as a button by adding a tap recognizer that the behavior owns. Each tap can
 * first play a horizontal flip, then runs Command with a null parameter. The command resolves
 * against the view model through the binding context that the base class copies from the view.
 */
using System;
using System.Windows.Input;
using Xamarin.Forms;

namespace drarolix.Behaviors
{
    public enum AnimationType
    {
        None,
        FlipHorizontal
    }

    /// <summary>
    /// Makes a view act as a button: a tap runs Command, and the view plays AnimationType.
    /// </summary>
    public class ViewTappedButtonBehavior : BindableBehavior<View>
    {
        public static readonly BindableProperty CommandProperty =
            BindableProperty.Create(nameof(Command), typeof(ICommand), typeof(ViewTappedButtonBehavior));

        public static readonly BindableProperty AnimationTypeProperty =
            BindableProperty.Create(nameof(AnimationType), typeof(AnimationType), typeof(ViewTappedButtonBehavior), AnimationType.None);

        /// <summary>
        /// There is one recognizer per behavior instance, so the instance added on attach is the
        /// same one removed on detach.
        /// </summary>
        private readonly TapGestureRecognizer _Tap = new TapGestureRecognizer();

        public ICommand Command
        {
            get { return (ICommand)GetValue(CommandProperty); }
            set { SetValue(CommandProperty, value); }
        }

        public AnimationType AnimationType
        {
            get { return (AnimationType)GetValue(AnimationTypeProperty); }
            set { SetValue(AnimationTypeProperty, value); }
        }

        protected override void OnAttachedTo(View bindable)
        {
            base.OnAttachedTo(bindable);
            _Tap.Tapped += OnTapped;
            bindable.GestureRecognizers.Add(_Tap);
        }

        protected override void OnDetachingFrom(View bindable)
        {
            bindable.GestureRecognizers.Remove(_Tap);
            _Tap.Tapped -= OnTapped;
            base.OnDetachingFrom(bindable);
        }

        private void OnTapped(object sender, EventArgs e)
        {
            if (AnimationType == AnimationType.FlipHorizontal)
            {
                // The command swaps the visible face at once; the turn is only shown.
                AssociatedObject.RotationY = 90;
                // The task is discarded, so the command below is not held back for the 250 ms turn
                // from edge-on (90°) back to flat.
                _ = AssociatedObject.RotateYTo(0, 250, Easing.SinOut);
            }
            // A command that reports it cannot run is skipped, but by then the flip has already
            // played.
            if (Command != null && Command.CanExecute(null))
            {
                Command.Execute(null);
            }
        }
    }
}
