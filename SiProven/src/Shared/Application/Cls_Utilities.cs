using System;
using System.Globalization;

namespace SiProVen.Shared.Application
{
    public static class Cls_Utilities
    {
        /// <summary>
        /// Converts value to T, or returns default(T) (null for nullable types) when it cannot.
        /// Numbers in strings are read with the current culture, then the invariant one; enums
        /// from their number or name. For T = string, format (e.g. "dd/MM/yyyy") formats a
        /// DateTime, or a string holding a date, with literal separators.
        /// </summary>
        public static T ParseTo<T>(this object value, string format = null)
        {
            try
            {
                if (value == null)
                {
                    return default(T);
                }
                var type = Nullable.GetUnderlyingType(typeof(T)) ?? typeof(T);
                if (type == typeof(string))
                {
                    return (T)(object)ToText(value, format);
                }
                if (type.IsEnum)
                {
                    return (T)(value is string name ? Enum.Parse(type, name.Trim(), true) : Enum.ToObject(type, Convert.ToInt64(value)));
                }
                if (value is string text)
                {
                    text = text.Trim();
                    if (text.Length == 0)
                    {
                        return default(T);
                    }
                    try
                    {
                        return (T)Convert.ChangeType(text, type, CultureInfo.CurrentCulture);
                    }
                    catch (FormatException)
                    {
                        return (T)Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
                    }
                }
                return (T)Convert.ChangeType(value, type, CultureInfo.CurrentCulture);
            }
            catch
            {
                return default(T);
            }
        }

        private static string ToText(object value, string format)
        {
            if (format != null)
            {
                if (value is string date && DateTime.TryParse(date, CultureInfo.CurrentCulture, DateTimeStyles.None, out var parsed))
                {
                    value = parsed;
                }
                if (value is IFormattable formattable)
                {
                    return formattable.ToString(format, CultureInfo.InvariantCulture);
                }
            }
            return Convert.ToString(value, CultureInfo.CurrentCulture);
        }
    }

    /// <summary>Intent-extra keys.</summary>
    public static class Scope
    {
        /// <summary>The survey opens read-only.</summary>
        public const string ReadOnly = "SIPROVEN_SCOPE_READONLY";
    }

    public enum EnumLogLevel
    {
        Debug,
        Info,
        Verbose,
        Warning,
        Error,
        Wtf
    }
}
