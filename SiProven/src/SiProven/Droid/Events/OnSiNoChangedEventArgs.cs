using System;

namespace SiProven.Droid.Events
{
    /// <summary>
    /// A yes/no answer tapped on the row at Position; Value is true for yes.
    /// </summary>
    public class OnSiNoChangedEventArgs : EventArgs
    {
        public int Position { get; set; }

        public bool? Value { get; set; }
    }
}
