using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using JetBrains.Annotations;

namespace West
{
    public static class StringHelpers
    {
        public static string Keep(this string source, [NotNull] Predicate<char> p)
        {
            if (p == null) throw new ArgumentNullException("p");
            // A null or empty source is returned unchanged. p is checked first, so a null p throws
            // even for empty input.
            if (String.IsNullOrEmpty(source))
            {
                return source;
            }
            var sb = new StringBuilder();
            foreach (char c in source)
            {
                if (p(c))
                {
                    sb.Append(c);
                }
            }
            return sb.ToString();
        }

        /// <summary>Returns true if <paramref name="value"/> is not null and not empty.</summary>
        public static bool IsNotNullOrEmpty(this string value)
        {
            return !String.IsNullOrEmpty(value);
        }

        /// <summary>Returns true if <paramref name="value"/> is either null or empty.</summary>
        public static bool IsNullOrEmpty(this string value)
        {
            return String.IsNullOrEmpty(value);
        }

        /// <summary>Joins the text of the given <paramref name="items"/> with <paramref name="separator"/>.</summary>
        public static string StringJoin<T>(this IEnumerable<T> items, string separator)
        {
            return String.Join(separator, items);
        }

        public static string Strip(this string source, [NotNull] Predicate<char> p)
        {
            if (p == null) throw new ArgumentNullException("p");
            // A null or empty source is returned unchanged, after p has been checked.
            if (String.IsNullOrEmpty(source))
            {
                return source;
            }
            var sb = new StringBuilder();
            foreach (char c in source)
            {
                if (p(c) == false)
                {
                    sb.Append(c);
                }
            }
            return sb.ToString();
        }

        public static string StripUnsafeCharacters(this string s)
        {
            if (s == null)
            {
                return null;
            }
            StringBuilder sb = null;

            for (int i = 0; i < s.Length; i++)
            {
                var c = s[i];

                // Characters above 511 and control characters become '.', so "a\tb" gives "a.b".
                // Each UTF-16 unit is tested on its own, so a surrogate pair becomes "..".
                if (c > 511 || Char.IsControl(c))
                {
                    // The builder is created only at the first replacement, seeded with the
                    // untouched prefix. With nothing to replace, the original instance is returned
                    // without allocating.
                    if (sb == null)
                    {
                        sb = new StringBuilder(s.Substring(0, i));
                    }
                    sb.Append('.');
                }
                else if (sb != null)
                {
                    sb.Append(c);
                }
            }

            return sb != null ? sb.ToString() : s;
        }

        /// <summary>
        /// Converts the string to a boolean value.
        /// </summary>
        /// <param name="text">The string to convert to.</param>
        /// <param name="defaultValue">The value to return when the string does not parse correctly.</param>
        /// <returns>Returns the parsed value on success, defaultValue on failure.</returns>
        public static bool ToBoolean(this string text, bool defaultValue)
        {
            bool value;
            // Accepts only "true" or "false", in any case, with surrounding white space. "1" and
            // "yes" give defaultValue, and so does null.
            return bool.TryParse(text, out value) ? value : defaultValue;
        }

        public static decimal ToDecimal(this string text, decimal defaultValue)
        {
            decimal value;
            // Invariant culture, so "1,5" is not 1.5. NumberStyles.Any also accepts thousands
            // separators and exponents, so "1,500" gives 1500.
            return !String.IsNullOrEmpty(text) && Decimal.TryParse(text, NumberStyles.Any, CultureInfo.InvariantCulture, out value)
                       ? value
                       : defaultValue;
        }

        public static double ToDouble(this string text, double defaultValue)
        {
            double value;
            return !String.IsNullOrEmpty(text) && Double.TryParse(text, NumberStyles.Any, CultureInfo.InvariantCulture, out value)
                       ? value
                       : defaultValue;
        }

        public static int ToInt32(this string text, int defaultValue)
        {
            int value;
            // Uses the current culture and integer style, so "1.0" and "1,000" fall back to
            // defaultValue, as does an out-of-range value.
            return !String.IsNullOrEmpty(text) && Int32.TryParse(text, out value) ? value : defaultValue;
        }

        public static long ToInt64(this string text, long defaultValue)
        {
            long value;
            return !String.IsNullOrEmpty(text) && Int64.TryParse(text, out value) ? value : defaultValue;
        }

        /// <summary>
        /// Converts the byte array to a hexadecimal string.
        /// </summary>
        public static string ToHex(this byte[] bytes)
        {
            StringBuilder sb = new StringBuilder();
            foreach (byte t in bytes)
            {
                // Two lowercase hex digits per byte, so {0x0A, 0xFF} gives "0aff".
                sb.AppendFormat("{0:x2}", t);
            }
            return sb.ToString();
        }

        /// <summary>Truncates a string to a given length, adding ellipsis if necessary.</summary>
        /// <param name="value">The string value to test.</param>
        /// <param name="length">The maximum length that the result can be.</param>
        public static string Truncate(this string value, int length)
        {
            // A length of 3 or less throws, since the ellipsis alone takes three characters.
            // "Hello world" with length 8 gives "Hello..." (5 + 3). Null, or text already within
            // length, is returned unchanged.
            if (length <= 3) throw new ArgumentOutOfRangeException("length");
            return value != null && value.Length > length ? value.Substring(0, length - 3) + "..." : value;
        }
    }
}
