// Stand-in for the Android host (Java.Text: Format, DateFormat, SimpleDateFormat, Normalizer): written from this app's calls.
using System;
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;

namespace Java.Text
{
    public abstract partial class Format : Java.Lang.Object
    {
    }

    public abstract partial class DateFormat : Format
    {
        public abstract string Format(Java.Util.Date date);
    }

    public partial class SimpleDateFormat : DateFormat
    {
        private readonly string pattern;

        public SimpleDateFormat(string pattern)
        {
            // Java throws IllegalArgumentException on an unknown pattern letter; this stub never
            // checks the pattern.
            this.pattern = pattern;
        }

        /// <summary>Formats in local time; Java's pattern letters (y M d H h m s S a E) map to .NET's.</summary>
        public override string Format(Java.Util.Date date)
        {
            DateTime local = DateTimeOffset.FromUnixTimeMilliseconds(date.Time).LocalDateTime;
            string net = Regex.Replace(pattern, "'[^']*'|S+|a+|E+|u+|[yMdHhms]+|.", m =>
            {
                string p = m.Value;
                switch (p[0])
                {
                    case '\'':
                        return p.Length == 2 ? "\\'" : "\"" + p.Substring(1, p.Length - 2) + "\"";
                    case 'S':
                        return new string('f', Math.Min(p.Length, 7));
                    case 'a':
                        return "tt";
                    case 'E':
                        return p.Length >= 4 ? "dddd" : "ddd";
                    case 'y':
                    case 'M':
                    case 'd':
                    case 'H':
                    case 'h':
                    case 'm':
                    case 's':
                        return p.Length == 1 ? "%" + p : p;
                    default:
                        return char.IsLetterOrDigit(p[0]) ? p : "\\" + p;
                }
            });
            return local.ToString(net, CultureInfo.CurrentCulture);
        }
    }

    public partial class Normalizer : Java.Lang.Object
    {
        public static string Normalize(string src, Form form)
        {
            // Null input gives null here, where Java throws NullPointerException.
            return src?.Normalize(form == Form.Nfd ? NormalizationForm.FormD : NormalizationForm.FormC);
        }

        public sealed partial class Form : Java.Lang.Enum
        {
            public static readonly Form Nfc = new Form("NFC");
            public static readonly Form Nfd = new Form("NFD");

            private Form(string name) : base(name)
            {
            }
        }
    }
}
