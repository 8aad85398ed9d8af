/*
 * Fills "{key}" and "{key:format}" placeholders in a string with values from a dictionary,
 * formatting IFormattable values with the given provider.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace Welletec.Pilot.SDK.Controls3
{
    public static class DictionaryStringFormatterEx
    {
        public static string Format(this string format, IReadOnlyDictionary<string, object> attributes, IFormatProvider defaultFormatProvider, bool allowSkipMissingAttributes = true)
        {
            var builder = new StringBuilder(format);

            // The lazy match stops at the first closing brace, so "{A}{B}" yields "A" and "B".
            var parameters = Regex.Matches(format, @"\{(.+?)\}")
                .Cast<Match>()
                .Select(match => match.Groups[1].Value)
                .ToList();

            foreach (var parameter in parameters)
            {
                // Splits at the first colon only, so "Date:HH:mm" gives key "Date" and format
                // "HH:mm".
                var parts = parameter.Split(new[]{':'}, 2);
                if (parts.Length == 0)
                    continue;

                // A missing or null value becomes an empty string when skipping is allowed;
                // otherwise it is null, and the whole result is empty.
                var attrValue = attributes.ContainsKey(parts[0]) && attributes[parts[0]] != null ? attributes[parts[0]] : allowSkipMissingAttributes ? string.Empty : null;

                if (attrValue == null)
                    return string.Empty;

                var formattable = attrValue as IFormattable;

                var replaceKey = "{" + parameter + "}";

                var formatStr = parts.Length == 2 ? parts[1] : string.Empty;

                if (formattable != null)
                {
                    // Replace swaps every occurrence, so a repeated placeholder is filled on its
                    // first pass and later passes find nothing.
                    builder.Replace(replaceKey, formattable.ToString(formatStr, defaultFormatProvider));
                }
                else
                {
                    builder.Replace(replaceKey, attrValue?.ToString());
                }
            }

            // Trims trailing whitespace, e.g. "{A} {B}" with B skipped gives "x", not "x ".
            return builder.ToString().TrimEnd();
        }
    }
}
