using System;
using System.Collections.Generic;

namespace SiProven.Droid.Events
{
    /// <summary>
    /// Raised when an answer that feeds formulas changes. Value is the new answer (or the formula
    /// text), Items the positions of the formula rows to recompute.
    /// </summary>
    public class FormulaEventArgs : EventArgs
    {
        public string Value { get; private set; }

        public List<int> Items { get; private set; }

        public FormulaEventArgs(string value, List<int> indexes)
        {
            Value = value;
            Items = indexes ?? new List<int>();
        }
    }
}
