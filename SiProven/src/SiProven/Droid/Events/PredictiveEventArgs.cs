using System;
using System.Collections.Generic;
using SiProVen.Shared.Entities;

namespace SiProven.Droid.Events
{
    /// <summary>
    /// The options chosen in the predictive search dialog: one for a single choice, all the
    /// checked ones for a multiple choice.
    /// </summary>
    public class PredictiveEventArgs : EventArgs
    {
        public List<Opcion> Opciones { get; set; } = new List<Opcion>();

        public int Position { get; set; }

        public bool IsMultiple { get; set; }
    }
}
