using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace SiProVen.Shared.Extensions
{
    public static class Extensions
    {
        /// <summary>The date format sent to the server and stored in date columns: yyyy-MM-ddTHH:mm:ss.</summary>
        public static string ToStandardFormat(this DateTime value)
        {
            return value.ToString("yyyy-MM-ddTHH:mm:ss", CultureInfo.InvariantCulture);
        }

        public static bool IsBetween(this int value, int min, int max, bool inclusive)
        {
            return inclusive ? value >= min && value <= max : value > min && value < max;
        }

        /// <summary>The first value minus all the others (0 when empty).</summary>
        public static float MinusAll(this IEnumerable<float> values)
        {
            return Fold(values, (a, b) => a - b);
        }

        /// <summary>The product of all values (0 when empty).</summary>
        public static float Factorial(this IEnumerable<float> values)
        {
            return Fold(values, (a, b) => a * b);
        }

        /// <summary>The first value divided by each of the others (0 when empty).</summary>
        public static float DivisionAll(this IEnumerable<float> values)
        {
            return Fold(values, (a, b) => a / b);
        }

        private static float Fold(IEnumerable<float> values, Func<float, float, float> step)
        {
            var list = values.ToList();
            return list.Count == 0 ? 0f : list.Skip(1).Aggregate(list[0], step);
        }
    }
}
