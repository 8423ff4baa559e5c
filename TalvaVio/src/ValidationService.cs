/*
 * Field validators that return false on null, empty or malformed input rather than throwing.
 */
using System;
using System.Text.RegularExpressions;

namespace TalvaVio
{
	public static class ValidationService
	{
		public static bool IsEmpty(in string input)
		{
			return string.IsNullOrWhiteSpace(input);
		}

		public static bool IsValidPhone(in string input)
		{
			long number;
			// The input needs at least 10 characters that parse as a long. "1234567890" passes; a
			// 20-digit string overflows long and fails.
			if(!string.IsNullOrWhiteSpace(input) && input.Length >= 10 && long.TryParse(input, out number))
			{
				return true;
			}

			return false;
		}

		public static bool IsValidDob(in string input)
		{
			DateTime value;
			// Parsed with the current culture, and the date must fall between 120 years ago and
			// today, both inclusive.
			if(!string.IsNullOrWhiteSpace(input) && DateTime.TryParse(input, out value) && value <= DateTime.Today
			   && value >= DateTime.Today.AddYears(-120))
			{
				return true;
			}

			return false;
		}

		public static bool IsValidHealthCard(in string input)
		{
			// Only the length is checked: exactly 12 characters of any kind.
			if(input == null || input.Length != 12)
			{
				return false;
			}

			return true;
		}

		public static bool IsValidEmail(in string input)
		{
			// Requires word characters before and after "@" and a dot-separated final part,
			// matched case-insensitively.
			return !string.IsNullOrWhiteSpace(input) && Regex.IsMatch(input, "^\\w+([-+.']\\w+)*@\\w+([-.]\\w+)*\\.\\w+([-.]\\w+)*$", RegexOptions.IgnoreCase);
		}
	}
}
