using System.Text.RegularExpressions;

/// <summary>
/// Validators for what the player types; the messages they go with are in MessagesUtil.
/// Only plain ASCII letters count as letters, so accented letters are refused everywhere.
/// </summary>
public static class StringUtil {
	/// <summary>
	/// Stands for each space of a character's description: a no-break space, which reads the same.
	/// </summary>
	public const string WHITE_SPACE_REPLACE = "\u00A0";

	/// <summary>
	/// User names, nicknames and player searches: letters and digits only.
	/// </summary>
	public static bool IsValidString(string value) {
		return value != null && Regex.IsMatch(value, "^[a-zA-Z0-9]+$");
	}

	/// <summary>
	/// Character names: letters only, no digits.
	/// </summary>
	public static bool IsValidNameCharacter(string value) {
		return value != null && Regex.IsMatch(value, "^[a-zA-Z]+$");
	}

	/// <summary>
	/// Descriptions and message bodies: letters, digits, spaces, line breaks and common punctuation; may be empty.
	/// </summary>
	public static bool IsValidText(string value) {
		return value != null && Regex.IsMatch(value, "^[a-zA-Z0-9 \\r\\n.,;:!?'\"()\\-]*$");
	}

	/// <summary>
	/// Message subjects: letters, digits, spaces and common punctuation on one line.
	/// </summary>
	public static bool IsValidSubject(string value) {
		return value != null && Regex.IsMatch(value, "^[a-zA-Z0-9 .,;:!?'\"()\\-]+$");
	}

	public static bool IsValidEmail(string value) {
		return value != null && Regex.IsMatch(value, "^[a-zA-Z0-9._%+\\-]+@[a-zA-Z0-9\\-]+(\\.[a-zA-Z0-9\\-]+)*\\.[a-zA-Z]{2,}$");
	}

	public static bool IsLowerCase(decimal code) {
		return code >= 'a' && code <= 'z';
	}

	public static bool IsUppercaseLetter(decimal code) {
		return code >= 'A' && code <= 'Z';
	}

	public static bool IsNumber(decimal code) {
		return code >= '0' && code <= '9';
	}
}
