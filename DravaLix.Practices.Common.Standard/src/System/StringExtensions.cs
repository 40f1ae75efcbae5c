/*
 * String extension helpers for text rewriting, HTML and CSV output, slugs, compression, Base64,
 * hashing and parsing. Each method works on its own. TakeFirst relies on IsNullOrEmpty from the
 * enumerable extensions, since a string is a sequence of chars, and CleanScriptTags uses Guard for
 * its null check.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.IO;
using System.IO.Compression;
using System.Security.Cryptography;
using DravaLix.Practices.Common.Standard.Utility;

namespace System
{
    public static class StringExtensions
    {
        private const string htmlBrTag = "<br />";
        /// <summary>
        /// Tag length used to test whether the last tag found sits at the very end of the text.
        /// </summary>
        private static readonly int htmlBrTagLength = htmlBrTag.Length;

        public static string ReplaceFirst(this string text, string search, string replace)
        {
            int pos = text.IndexOf(search);
            if (pos < 0)
                return text;
            // Only the first match is swapped: "a-b-c" with "-" and "+" gives "a+b-c".
            return text.Substring(0, pos) + replace + text.Substring(pos + search.Length);
        }

        public static string ReplaceNewLinesForHtmlBrTags(this string inputText)
        {
            if (string.IsNullOrWhiteSpace(inputText))
                return string.Empty;

            // Only the platform's Environment.NewLine sequence is matched; other line-break forms
            // in the text stay as they are.
            var outputText = inputText.Replace(Environment.NewLine, htmlBrTag);

            if (outputText.LastIndexOf(htmlBrTag) == -1)
                return outputText;

            // Removes tags from the end one at a time while the last one closes the text, so
            // trailing blank lines vanish: on Windows "a\r\nb\r\n\r\n" becomes "a<br />b<br /><br
            // />" and then "a<br />b".
            while (outputText.Length - htmlBrTagLength == outputText.LastIndexOf(htmlBrTag))
                outputText = outputText.Substring(0, outputText.LastIndexOf(htmlBrTag));

            return outputText;
        }

        public static IEnumerable<string> ConvertStringWithCommaIntoEnumerable(this string value)
        {
            // Null or blank input yields nothing; parts are not trimmed and empty ones are kept,
            // so "a, ,b" yields "a", " ", "b".
            if (!string.IsNullOrWhiteSpace(value))
            {
                var values = value.Split(',');
                foreach (var item in values)
                    yield return item;
            }
        }

        public static string ConvertToUtf32(this string source)
        {
            var sb = new StringBuilder(source.Length);
            for (int i = 0, len = source.Length; i < len; i++)
            {
                var c = source[i];
                // Characters up to 159 pass through unchanged, including '<' and '&'; higher ones
                // become decimal entities, so 'é' (233) becomes "&#233;".
                if (c > 159)
                {
                    sb.Append("&#");

                    // A surrogate pair is written as one entity for the full code point, and i
                    // moves past the low half already used.
                    if (char.IsHighSurrogate(c) && (i + 1) < len)
                    {
                        sb.Append(char.ConvertToUtf32(c, source[i + 1]));
                        i++;
                    }
                    else
                        sb.Append(((int)c).ToString(CultureInfo.InvariantCulture));

                    sb.Append(";");
                }
                else
                {
                    sb.Append(source[i]);
                }
            }

            return sb.ToString();
        }

        public static string GetLast(this string source, int length)
        {
            // A length at or above the string's length returns the whole string; otherwise
            // "abcdef" with 2 gives "ef".
            if (length >= source.Length)
                return source;
            return source.Substring(source.Length - length);
        }

        /// <summary>
        /// Characters that make Escape wrap the value in quotes, CSV style.
        /// </summary>
        private static readonly char[] SpecialChars = new[] { ',', '\n', '\r', '"' };

        public static string Escape(this string source)
        {
            if (source == null)
                return "";
            if (source.IndexOfAny(SpecialChars) != -1)
                return string.Format("\"{0}\"", source.Replace("\"", "\"\""));
            return source;
        }

        public static string TakeFirst(this string source, int length, string truncateSuffix = "")
        {
            // string.IsNullOrEmpty is static, so this resolves to the IEnumerable extension. The
            // suffix is added only when text is cut, so the result can be length plus the suffix's
            // length.
            if (source.IsNullOrEmpty())
                return "";

            if (source.Length <= length)
                return source;
            else
                return source.Substring(0, length) + truncateSuffix;
        }

        public static string CleanScriptTags(this string input)
        {
            // Null throws ArgumentNullException before the pattern is built.
            Guard.ArgumentNotNull(input, "input");

            // Non-greedy match so each script block is removed on its own and the text between two
            // blocks is kept; tags match in any letter case.
            var regex = new Regex("<script[^>]*>[\\s\\S]*?</script>|<script[^>]*/>", RegexOptions.IgnoreCase);

            return regex.Replace(input, "");
        }

        public static string RemoveDiacritics(this string input)
        {
            // Decomposition splits an accented letter into a base letter and combining marks;
            // dropping NonSpacingMark and recomposing turns "é" into "e".
            var inputFormD = input.Normalize(NormalizationForm.FormD);

            var sb = new StringBuilder();

            foreach (var ch in inputFormD)
            {
                var uc = CharUnicodeInfo.GetUnicodeCategory(ch);
                if (uc != UnicodeCategory.NonSpacingMark)
                {
                    sb.Append(ch);
                }
            }

            return sb.ToString().Normalize(NormalizationForm.FormC);
        }

        public static byte[] Compress(this string source)
        {
            byte[] result = null;

            // Null or blank input returns null rather than an empty array.
            if (!string.IsNullOrWhiteSpace(source))
            {
                using (var dataStream = new MemoryStream())
                {
                    using (var compressStream = new DeflateStream(dataStream, CompressionMode.Compress))
                    {
                        using (var sw = new StreamWriter(compressStream, Encoding.UTF8))
                        {
                            sw.Write(source);
                            // Closing the writer and the deflate stream flushes the last
                            // compressed block into dataStream; ToArray still works on a closed
                            // MemoryStream, so the bytes are read here.
                            sw.Close();
                            compressStream.Close();

                            result = dataStream.ToArray();
                        }
                    }
                }
            }

            return result;
        }

        public static string StringToSlug(this string str)
        {
            // From http://speakingjs.com/es5/ch24.html#regular_expressions
            string values = "àáäâèéëêìíïîòóöôùúüûñç·/_,:;()";
            // Each character of values maps to the one at the same index here, so both strings
            // must stay the same length; accents become plain letters and the listed punctuation
            // becomes "-".
            string converted = "aaaaeeeeiiiioooouuuunc--------";

            // Makes the string lowercase
            string newStr = str.ToLowerInvariant();

            // Remove leading or trailing whitespace
            newStr = Regex.Replace(newStr, @"^\s+|\s+$", "");

            // Make a replacement of extended caracters with ASCII equivalent
            for (int i = 0, l = values.Length; i < l; i++)
            {
                newStr = newStr.Replace(values[i], converted[i]);
            }

            // Remove invalid chars
            newStr = Regex.Replace(newStr, @"[^\p{L}0-9А-Я -]", "");

            // Replaces whitespace with "-"
            newStr = Regex.Replace(newStr, @"\s+", "-");

            // Remove the repeated "-" characters
            newStr = Regex.Replace(newStr, @"-+", "-");

            // Trims leading or trailing "-"
            newStr = newStr.Trim('-');

            // Example: "  Café Niño / Test " becomes "café niño / test", then "cafe nino - test",
            // then "cafe-nino---test" and finally "cafe-nino-test".
            return newStr;
        }

        public static string ToBase64String(this string str)
        {
            var toEncodeAsBytes = Encoding.UTF8.GetBytes(str);
            // Pairs with FromBase64String, which decodes the bytes back as UTF-8.
            return Convert.ToBase64String(toEncodeAsBytes);
        }

        public static string FromBase64String(this string str)
        {
            // Text that is not valid Base64 throws FormatException.
            var encodedDataAsBytes = Convert.FromBase64String(str);
            return Encoding.UTF8.GetString(encodedDataAsBytes);
        }

        public static string CreateMD5(this string input)
        {
            // Use input string to calculate MD5 hash
            using (MD5 md5 = MD5.Create())
            {
                // The hash covers the ASCII encoding of the text; each byte becomes two uppercase
                // hex digits, giving 32 characters.
                byte[] inputBytes = Encoding.ASCII.GetBytes(input);
                byte[] hashBytes = md5.ComputeHash(inputBytes);

                // Convert the byte array to hexadecimal string
                StringBuilder sb = new StringBuilder();
                for (int i = 0; i < hashBytes.Length; i++)
                {
                    sb.Append(hashBytes[i].ToString("X2"));
                }
                return sb.ToString();
            }
        }

        public static bool ToBoolean(this string strValue, bool defaultValue)
        {
            // Only null or "" fall back to defaultValue; other text goes to bool.Parse, which
            // accepts "true" or "false" in any letter case and throws FormatException otherwise.
            return string.IsNullOrEmpty(strValue)
                ? defaultValue
                : bool.Parse(strValue);
        }

        public static bool AreNullOrEquals(this string source, string value)
        {
            // Blank means null, empty or whitespace: null and "  " count as equal, a blank and a
            // non-blank do not, and otherwise "abc" equals "ABC".
            if (string.IsNullOrWhiteSpace(source) && string.IsNullOrWhiteSpace(value))
                return true;

            if (string.IsNullOrWhiteSpace(source) || string.IsNullOrWhiteSpace(value))
                return false;

            return source.Equals(value, StringComparison.InvariantCultureIgnoreCase);
        }
    }
}
