// Stand-in for the Android host (Android.Text): written from this app's calls.
using System;
using System.Collections.Generic;
using System.Net;
using System.Text.RegularExpressions;
using Android.Runtime;

namespace Android.Text
{
    [Flags]
    public enum InputTypes
    {
        Null = 0,
        ClassText = 1,
        ClassNumber = 2,
        ClassPhone = 3,
        ClassDatetime = 4,
        NumberVariationPassword = 16,
        TextVariationEmailAddress = 32,
        TextVariationPassword = 128,
        TextVariationVisiblePassword = 144,
        NumberFlagSigned = 4096,
        NumberFlagDecimal = 8192,
        TextFlagCapWords = 8192,
        TextFlagCapSentences = 16384,
        TextFlagMultiLine = 131072,
        TextFlagNoSuggestions = 524288
    }

    [Flags]
    public enum SpanTypes
    {
        InclusiveExclusive = 17,
        InclusiveInclusive = 18,
        ExclusiveExclusive = 33,
        ExclusiveInclusive = 34
    }

    [Flags]
    public enum FromHtmlOptions
    {
        ModeLegacy = 0,
        ModeCompact = 63
    }

    public partial interface ISpanned : Java.Lang.ICharSequence
    {
    }

    public partial interface ISpannable : ISpanned
    {
        void SetSpan(Java.Lang.Object what, int start, int end, SpanTypes flags);

        void RemoveSpan(Java.Lang.Object what);
    }

    public partial interface IEditable : Java.Lang.ICharSequence
    {
    }

    public partial interface ITextWatcher : IJavaObject
    {
        void AfterTextChanged(IEditable s);

        void BeforeTextChanged(Java.Lang.ICharSequence s, int start, int count, int after);

        void OnTextChanged(Java.Lang.ICharSequence s, int start, int before, int count);
    }

    public partial class SpannableString : Android.StandIn.StandInCharSequence, ISpannable
    {
        private readonly string value;

        public SpannableString(string source)
        {
            value = source ?? string.Empty;
        }

        public SpannableString(Java.Lang.ICharSequence source)
        {
            value = source?.ToString() ?? string.Empty;
            // Spans are copied only from a SpannableString here, unlike Android, which copies them
            // from any spanned source.
            if (source is SpannableString spannable)
            {
                StandInSpans.AddRange(spannable.StandInSpans);
            }
        }

        protected override string StandInValue => value;

        /// <summary>The spans set on the text (what, start, end).</summary>
        public List<(Java.Lang.Object What, int Start, int End)> StandInSpans { get; } = new List<(Java.Lang.Object, int, int)>();

        public void SetSpan(Java.Lang.Object what, int start, int end, SpanTypes flags)
        {
            // Flags are ignored, the range is not checked, and setting the same object twice adds
            // a second entry here, unlike Android, which moves the existing span.
            StandInSpans.Add((what, start, end));
        }

        public void RemoveSpan(Java.Lang.Object what)
        {
            StandInSpans.RemoveAll(s => ReferenceEquals(s.What, what));
        }
    }

    /// <summary>Returns the text of the HTML without its tags (no styling on a console).</summary>
    public partial class Html : Java.Lang.Object
    {
        public static ISpanned FromHtml(string source)
        {
            return FromHtml(source, FromHtmlOptions.ModeLegacy);
        }

        public static ISpanned FromHtml(string source, FromHtmlOptions flags)
        {
            string text = source ?? string.Empty;
            text = Regex.Replace(text, @"<\s*br\s*/?\s*>", "\n", RegexOptions.IgnoreCase);
            text = Regex.Replace(text, @"<\s*/\s*(p|div|h[1-6]|li)\s*>", "\n", RegexOptions.IgnoreCase);
            text = Regex.Replace(text, @"<[^>]*>", string.Empty);
            text = WebUtility.HtmlDecode(text);
            return new SpannableString(text.TrimEnd('\n'));
        }
    }

    public partial class TextUtils : Java.Lang.Object
    {
        public static bool IsEmpty(string str)
        {
            return string.IsNullOrEmpty(str);
        }

        public static bool IsEmpty(Java.Lang.ICharSequence str)
        {
            return str == null || str.ToString().Length == 0;
        }

        public static string Join(string delimiter, IEnumerable<object> tokens)
        {
            return string.Join(delimiter, tokens);
        }
    }

    public partial class TextPaint : Android.Graphics.Paint
    {
        public TextPaint()
        {
        }

        protected TextPaint(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }
    }

    public partial class TextChangedEventArgs : EventArgs
    {
        public TextChangedEventArgs(IEnumerable<char> text, int start, int beforeCount, int afterCount)
        {
            Text = text;
            Start = start;
            BeforeCount = beforeCount;
            AfterCount = afterCount;
        }

        public IEnumerable<char> Text { get; private set; }

        public int Start { get; private set; }

        public int BeforeCount { get; private set; }

        public int AfterCount { get; private set; }
    }

    public partial class AfterTextChangedEventArgs : EventArgs
    {
        public AfterTextChangedEventArgs(IEditable editable)
        {
            Editable = editable;
        }

        public IEditable Editable { get; private set; }
    }
}
