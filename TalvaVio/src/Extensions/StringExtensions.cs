/*
 * Strips a fixed set of punctuation and symbol characters from a string, for example "a+b(c)"
 * becomes "abc"; null, empty or whitespace-only input is returned unchanged.
 */
using System.Text.RegularExpressions;

namespace TalvaVio.Extensions
{
    public static class StringExtensions
    {
        private const string SpecialsCharsPattern = @"[\\\!\$\(\)\{\}\[\]\<\>\+\?\^\=\*\&|@#%/~±_]";

        public static string RemoveSpecialsChars(this string value)
        {
            if (!string.IsNullOrWhiteSpace(value))
            {
                var rgx = new Regex(SpecialsCharsPattern);
                return rgx.Replace(value, string.Empty);
            }

            return value;
        }
    }
}
