using System.Text.RegularExpressions;
using ServiceStack;

namespace TelviNix.Mobile.Extensions;

public static class StringExtensions
{
    /// <summary>
    /// Null, empty and whitespace-only strings all count as having no value.
    /// </summary>
    public static bool HasValue(this string s)
    {
        return !s.DoesNotHaveValue();
    }

    public static bool DoesNotHaveValue(this string s)
    {
        return string.IsNullOrWhiteSpace(s);
    }

    /// <summary>
    /// A null source yields false, since the lifted comparison of a null int with zero is false.
    /// </summary>
    public static bool Contains(this string source, string toCheck, StringComparison comp)
    {
        return source?.IndexOf(toCheck, comp) >= 0;
    }

    /// <summary>
    /// Each pass strips the first start/end span and then searches again, so every span is removed.
    /// Null or blank delimiters return the input unchanged.
    /// </summary>
    public static string RemoveBetween(this string s, string start, string end, bool inclusive = true, bool ignoreCase = false)
    {
        if (!s.HasValue() || !start.HasValue() || !end.HasValue())
        {
            return s;
        }

        var between = s.Between(start, end, inclusive, ignoreCase);
        while (between.HasValue())
        {
            // Replace removes every copy of the found span in one pass, not just the first one.
            s = s.Replace(between, string.Empty);

            between = s.Between(start, end, inclusive, ignoreCase);
        }

        return s;
    }

    /// <summary>
    /// Only the first start marker and the first end marker after it are used. With inclusive false
    /// the result is the inclusive span with every copy of start and end removed.
    /// </summary>
    public static string Between(this string s, string start, string end, bool inclusive = true, bool ignoreCase = false)
    {
        if (!s.HasValue() || !start.HasValue() || !end.HasValue()) return string.Empty;

        if (inclusive)
        {
            var comp = ignoreCase ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal;

            var startIndex = s.IndexOf(start, comp);

            if (startIndex == -1)
            {
                return string.Empty;
            }

            // The search for end begins just after the start marker, so the start marker itself
            // cannot match as the end.
            var endOffset = s.Substring(startIndex + start.Length).IndexOf(end, comp);

            if (endOffset == -1)
            {
                return string.Empty;
            }

            // For example, with "a[bc]d", start "[" and end "]", startIndex is 1 and endOffset is
            // 2, so endIndex is 5 and "[bc]" is returned.
            var endIndex = endOffset + startIndex + start.Length + end.Length;

            var length = endIndex - startIndex;

            return s.Substring(startIndex, length);
        }

        // Non-inclusive calls use the inclusive search with the same ignoreCase setting.
        var span = s.Between(start, end, true, ignoreCase);
        return ignoreCase
            ? span.ReplaceIgnoreCase(start, string.Empty).ReplaceIgnoreCase(end, string.Empty)
            : span.Replace(start, string.Empty).Replace(end, string.Empty);
    }

    public static string ValueOr(this string s, string valueToUseIfEmptyOrNull)
    {
        return s.HasValue() ? s : valueToUseIfEmptyOrNull;
    }

    public static string FormatUsing(this string s, params object[] args)
    {
        return string.Format(s, args);
    }

    public static string Strip(this string value, string characters)
    {
        return value.Replace(characters, "");
    }

    /// <summary>
    /// NumberStyles.Any accepts thousands separators, currency symbols and parentheses, so
    /// "(1,000)" parses as -1000.
    /// </summary>
    public static int? ToInvariantNullableInteger(this string s)
    {
        if (int.TryParse(s, System.Globalization.NumberStyles.Any,
                System.Globalization.CultureInfo.InvariantCulture, out var parsed))
        {
            return parsed;
        }
        return null;
    }

    public static decimal? ToNullableDecimal(this string s)
    {
        // Uses the current culture, so "1.5" can fail or parse as a different value on devices
        // with a comma decimal separator.
        if (decimal.TryParse(s, out var parsed))
        {
            return parsed;
        }
        return null;
    }

    public static decimal? ToInvariantNullableDecimal(this string s)
    {
        if (decimal.TryParse(s, System.Globalization.NumberStyles.Any,
                System.Globalization.CultureInfo.InvariantCulture, out var parsed))
        {
            return parsed;
        }
        return null;
    }
    
    public static decimal? ToCurrentCultureNullableDecimal(this string s)
    {
        if (decimal.TryParse(s, System.Globalization.NumberStyles.Any,
                System.Globalization.CultureInfo.CurrentCulture, out var parsed))
        {
            return parsed;
        }
        return null;
    }

    public static decimal ToDecimalOrDefault(this string s, decimal defaultValue = 0.0m)
    {
        var success = decimal.TryParse(s, out var value);
        return success ? value : defaultValue;
    }

    /// <summary>
    /// Splits on single spaces only, so runs of spaces give empty words that are kept and the
    /// spacing survives the join.
    /// </summary>
    public static string ToTitleCase(this string input)
    {
        var words = input.Split(' ');
        var result = new List<string>();

        foreach (var word in words)
        {
            // Words that are already all capitals, such as acronyms, are left unchanged. A word
            // with no letters, such as "123", fails the IsUpper check and falls through to the
            // lowercasing branch.
            if (word.Length == 0 || IsAllCapitals(word))
            {
                result.Add(word);
            }
            else if (word.Length == 1)
            {
                result.Add(word.ToUpper());
            }
            else
            {
                result.Add(char.ToUpper(word[0]) + word.Remove(0, 1).ToLower());
            }
        }

        return string.Join(" ", result);
    }

    private static bool IsAllCapitals(string input) => input.ToCharArray().All(Char.IsUpper);

    /// <summary>
    /// Checks whether or not two strings are equal; If equal referencing each other, or if equal in value when trimmed and compared in a case insensitive manner.
    /// </summary>
    /// <param name="source">The first string to compare</param>
    /// <param name="other">The second string to compare</param>
    /// <returns>Value indicating whether or not two given strings are equal in a scrubbed sense.</returns>
    public static bool AreEqualWhenScrubbed(this string source, string other)
    {
        if (source == null)
        {
            return other == null;
        }

        // Identical references, including two nulls, count as equal. Otherwise the strings must
        // match after trimming, ignoring case.
        if (source != other && source.Trim().Equals(other?.Trim(), StringComparison.OrdinalIgnoreCase) == false)
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Inspects error message and determines if a new access token is needed (InvalidCredential or ExpiredToken)
    /// </summary>
    /// <param name="errorDescription">The error message.</param>
    /// <returns>True|False based on match.</returns>
    public static bool IsUnauthorizedError(this string errorDescription)
    {
        // Covers every code that IsUserLockedOutError and IsInvalidOrExpiredAuthError cover
        // together.
        return errorDescription is "InvalidCredentials" or "InvalidToken" or "ExpiredToken" or "UserLockedOut" or "Unauthorized";
    }
    
    public static bool IsUserLockedOutError(this string errorDescription)
    {
        return errorDescription is "Unauthorized" or "UserLockedOut";
    }    
    
    public static bool IsInvalidOrExpiredAuthError(this string errorDescription)
    {
        return errorDescription is "InvalidCredentials" or "InvalidToken" or "ExpiredToken"; 
    }

    public static string ToBluetoothAddressFormat(this string source)
    {
        // A 17-character string is taken to be already formatted, because six two-digit groups
        // plus five colons make 17.
        if (source.Length == 17) return source;

        // Each inserted colon shifts the text after it, so the step of 3 lands after every next
        // pair. For example, "AABBCCDDEEFF" becomes "AA:BB:CC:DD:EE:FF".
        for (var i = 2; i < source.Length; i += 3)
        {
            source = source.Insert(i, ":");
        }

        return source;
    }

    public static string ToSqlQuotedCsv(this IEnumerable<string> values)
    {
        // An empty input returns null rather than an empty string.
        if (values.None()) return null;

        var quotedValues = new List<string>();
        foreach (var s in values)
        {
            var val = s;
            if (val.Contains("'"))
            {
                // Single quotes are doubled, which is SQL's escape for a quote inside a literal.
                val = val.Replace("'", "''");
            }
            val = $"'{val}'";
            quotedValues.Add(val);
        }

        return quotedValues.ToCsv().Trim();
    }


    /// <summary>
    /// Takes CSV string of values and converts the sequence to a IEnumerable[int]
    /// </summary>
    /// <param name="csvOfInts">The comma-delimited string of values.</param>
    /// <returns>An integer sequenct of the parsed values.</returns>
    public static IEnumerable<int> ToIntegerList(this string csvOfInts)
    {
        if (csvOfInts.DoesNotHaveValue())
        {
            return Enumerable.Empty<int>();
        }

        // Parsing is deferred until the sequence is enumerated, and a token that is not a number
        // throws at that point, not here.
        return csvOfInts.Split(new[] {',' }, StringSplitOptions.RemoveEmptyEntries)
            .Select(s =>
            {
                var safeInt = int.Parse(s.Trim());
                return safeInt;
            });
    }

    /// <summary>
    /// Takes a delimited string of values, like '1|2|3|4', and converts the result to a [int list] that excludes
    /// any values that cannot be parsed, or are empty strings, etc.
    /// </summary>
    /// <param name="input">The delimited string of values.</param>
    /// <param name="delimiter">The value delimiter.</param>
    /// <returns>A list of integer values.</returns>
    public static IEnumerable<int> ToSafeIntegerList(this string input, char delimiter)
    {
        if (string.IsNullOrWhiteSpace(input))
        {
            return Enumerable.Empty<int>();
        }

        var inputArray = input.Split(delimiter);

        var safeList = new List<int>();

        foreach (var element in inputArray)
        {
            // Tokens that do not parse, including empty ones, are skipped without error.
            var success = int.TryParse(element, out var result);

            if (success) safeList.Add(result);
        }

        return safeList;
    }

    /// <summary>
    /// Removes everything except numbers from phone number string
    /// </summary>
    /// <param name="phone">The phone number to sanitize.</param>
    /// <returns>The sanitized US-based phone number.</returns>
    public static string SanitizePhoneNumber(this string phone)
    {
        if (phone.DoesNotHaveValue()) return null;

        // Everything from "ext" onward is dropped. A match at index 0 is
        // ignored, and the whole string is kept.
        var extIndex = phone.ToLower().IndexOf("ext", StringComparison.InvariantCultureIgnoreCase);
        if (extIndex > 0) 
            phone = phone.Substring(0, extIndex);

        return Regex.Replace(phone, "[^0-9]", "");
    }

    /// <summary>
    /// Converts a string value to a bool.
    /// </summary>
    /// <param name="value">The string value to convert</param>
    /// <returns>True or false</returns>
    public static bool ToBoolean(this string value)
    {
        return bool.TryParse(value, out var result) && result;
    }
    
    /// <summary>
    /// Converts a string value to a bool, intened for use in parsing of dynamic forms, that return some weird value for a bool TrueFalseField; '0|1' instead of 0 and 1
    /// </summary>
    /// <param name="value">The string value to convert</param>
    /// <returns>True or false</returns>
    public static bool ToBoolean(this string value, bool convertDynamicFormValues)
    {
        // Only the exact text "1" is mapped to true here. Other values fall back to bool.TryParse,
        // which accepts only "true" or "false" in any case.
        if (convertDynamicFormValues && "1".Equals(value, StringComparison.OrdinalIgnoreCase))
            return true;
        
        return bool.TryParse(value, out var result) && result;
    }

    public static bool ContainsIgnoreCase(this String s, string filter)
    {
        // Uses the current culture's comparison, so matches can vary with the device language.
        return System.Globalization.CultureInfo.CurrentCulture.CompareInfo.IndexOf(s, filter, System.Globalization.CompareOptions.IgnoreCase) >= 0;
    }

    public static string ReplaceIgnoreCase(this string input, string search, string replacement)
    {
        string result = Regex.Replace(
            input,
            Regex.Escape(search),
            // ReSharper disable once StringLiteralTypo
            replacement.Replace("$", "$$"), RegexOptions.IgnoreCase
        );
        return result;
    }

    /// <summary>
    /// Trailing trimChars are removed only from the last occurrence of startingAt onward. The text
    /// before that point is kept as is.
    /// </summary>
    public static string TrimAfter(this string strToTrim, string startingAt, params char[] trimChars)
    {
        if (!strToTrim.HasValue()) return strToTrim;
        // This check is ordinal while LastIndexOf uses the current culture, so the two lookups can
        // disagree for some strings.
        if (!strToTrim.Contains(startingAt)) return strToTrim;

        var lastIndex = strToTrim.LastIndexOf(startingAt, StringComparison.CurrentCulture); // Find where to start trimming
        var removableChars = strToTrim.Substring(lastIndex).TrimEnd(trimChars); // select chars to remove from back
        return strToTrim.Substring(0, lastIndex) + removableChars; // return string + the un-removable chars
    }

    public static bool DoesNotEqual(this string thisString, string thatString, StringComparison stringComparison)
    {
        var equal = thisString.Equals(thatString, stringComparison);
        return !equal;
    }

    public static int WordCount(this string sentence)
    {
        if (sentence.DoesNotHaveValue())
        {
            return 0;
        }

        // Every single space counts as a break, so "a  b" counts as 3 words.
        string[] words = sentence.Split(' ');
        return words.Length;
    }

    /// <summary>
    /// The ellipsis is added after maxLength characters, so the result is maxLength + 1 long.
    /// </summary>
    public static string EllipsizeWhenLength(this string sentence, int maxLength)
    {
        if (sentence.Length <= maxLength)
            return sentence;
        else
            return sentence.Substring(0, maxLength) + "…";
    }

    public static IEnumerable<string> SplitCsv(this string source)
    {
        return source.Split(new [] { "," }, StringSplitOptions.RemoveEmptyEntries);
    }

    public static string JoinIgnoreEmpty(this IEnumerable<string> values, string separator)
    {
        // Empty, null and whitespace entries are left out, so no doubled separators appear.
        return values.None() ? string.Empty : string.Join(separator, values.Where(v => v.HasValue()));
    }

    public static string Repeat(this string value, int count)
    {
        if (count <= 0)
        {
            return string.Empty;
        }

        return string.Concat(Enumerable.Repeat(value, count));
    }
}

// ability to retrieve struct instead of reference type using linq
// from:
// https://stackoverflow.com/questions/4048654/using-linq-with-structs
public static class StructExtensions
{
    /// <summary>
    /// Casting to T? lets "no match" come back as null instead of default(T), which could be
    /// mistaken for a real element.
    /// </summary>
    public static T? StructFirstOrDefault<T>(this IEnumerable<T> items, Func<T, bool> predicate) where T : struct
    {
        return items.Where(predicate).Cast<T?>().FirstOrDefault();
    }

    public static T? StructSingleOrDefault<T>(this IEnumerable<T> items, Func<T, bool> predicate) where T : struct
    {
        return items.Where(predicate).Cast<T?>().SingleOrDefault();
    }
}
