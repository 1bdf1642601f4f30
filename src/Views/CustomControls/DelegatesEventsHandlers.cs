/*
 * Delegate and event-args type for an item-added event; the args class declares no members, so it
 * carries no data.
 */
using System;
using drarolix.ViewModels;
using Xamarin.Forms;

namespace drarolix.Views.CustomControls
{
    public delegate void RepeaterViewItemAddedEventHandler(object sender, RepeaterViewItemAddedEventArgs args);

    public class RepeaterViewItemAddedEventArgs : EventArgs
    {
    }
}
