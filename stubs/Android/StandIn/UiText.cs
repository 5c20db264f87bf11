// Stand-in for the Android host (the char sequences behind Android.Text): written from this app's calls.
using System;
using System.Collections;
using System.Collections.Generic;

namespace Android.StandIn
{
    /// <summary>A Java char sequence over a .NET string; base of SpannableString and the editable text of a TextView.</summary>
    public abstract partial class StandInCharSequence : Java.Lang.Object, Java.Lang.ICharSequence, IEnumerable<char>
    {
        protected StandInCharSequence()
        {
        }

        protected abstract string StandInValue { get; }

        public char CharAt(int index)
        {
            return StandInValue[index];
        }

        public int Length()
        {
            return StandInValue.Length;
        }

        public Java.Lang.ICharSequence SubSequenceFormatted(int start, int end)
        {
            return new Android.Text.SpannableString(StandInValue.Substring(start, end - start));
        }

        public override string ToString()
        {
            return StandInValue ?? string.Empty;
        }

        public IEnumerator<char> GetEnumerator()
        {
            return (StandInValue ?? string.Empty).GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    /// <summary>The editable text of a TextView: always reads the view's current text.</summary>
    public sealed partial class StandInEditable : StandInCharSequence, Android.Text.IEditable
    {
        private readonly Android.Widget.TextView view;

        internal StandInEditable(Android.Widget.TextView view)
        {
            this.view = view;
        }

        protected override string StandInValue => view.Text;

        public void Clear()
        {
            view.Text = string.Empty;
        }

        public Android.Text.IEditable Append(string text)
        {
            view.Text = view.Text + text;
            return this;
        }
    }
}
