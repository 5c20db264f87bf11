using System;

namespace SiProven.Droid.Events
{
    /// <summary>
    /// The date (and time) picked for the question row at Position.
    /// </summary>
    public class OnSelectDateTimeEventArgs : EventArgs
    {
        public DateTime Date { get; set; }

        public int Position { get; set; }
    }
}
