using System;
using Android.Views;

namespace SiProven.Droid.Events
{
    /// <summary>
    /// A context-menu choice on a gallery image: the question row (Position), the image inside
    /// that row (ItemPosition) and the menu item chosen.
    /// </summary>
    public class ContextualMenuEventArgs : EventArgs
    {
        public int Position { get; set; }

        public int ItemPosition { get; set; }

        public IMenuItem Item { get; set; }
    }
}
