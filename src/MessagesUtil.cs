/*
 * Holds the fixed English texts the game shows for validation, connection and gameplay errors. It
 * also offers one helper that builds a level-requirement message. Because the texts are const,
 * their values are copied into each place that uses them when that code is compiled.
 */
using UnityEngine;

public static class MessagesUtil {
	public const string NO_CONNECTION = "Do not have internet connection";
	public const string INVALID_LOGIN = "User/Password Invalid, verify";
	public const string ERROR_CONNECTION_SERVER = "Error connecting to the server";
	public const string ERROR_USER_NAME_EMPTY = "User name field is empty";
	public const string ERROR_USER_NAME_INVALID = "The field username can not contain accents, special characters and white space, verify";
	public const string ERROR_CONFIRM_PASSWORD_EMPTY = "Confirm password field is empty";
	public const string ERROR_PASSWORDS_NOT_EQUAL = "The passwords are not equal, verify";
	public const string ERROR_PASSWORD_EMPTY = "Password field is empty";
	public const string ERROR_PASSWORD_INCORRECT_FORMAT = "The password is not in the correct format, verify. More details are in the tutorial";
	public const string ERROR_PASSWORD_INVALID = "The field password can not contain accents, special characters and white space, verify";
	public const string ERROR_EMAIL_EMPTY = "Email field is empty";
	public const string ERROR_EMAIL_INVALID = "Email invalid, verify";
	public const string ERROR_NICKNAME_EMPTY = "Nickname field is empty";
	public const string ERROR_NICKNAME_INVALID = "The field Nickname can not contain accents, special characters and white space, verify";
	/// <summary>
	/// Applies when the entered user name and nickname are identical.
	/// </summary>
	public const string ERROR_NICKNAME_USERNAME_EQUALS = "User name and Nickname can't be equal.";
	public const string ERROR_NAME_CHARACTER_EMPTY = "Character's Name field is empty";
    public const string ERROR_NAME_CHARACTER_INVALID = "The field Character's Name can not contain accents, numbers, special characters and white space, verify";
    public const string ERROR_DESCRIPTION_CHARACTER_INVALID = "The Character Description field has invalid characters, verify";
    public const string ERROR_SKILL_POINTS_NOT_ENOUGH = "You do not have enough skill points";
    public const string ERROR_PRICE_NOT_INFORMED = "Enter a price";
	public const string ERROR_QUANTITY_NOT_INFORMED = "Enter an amount";
	public const string FAIL_CONNECT_SERVER = "Fail to connect server";
	public const string INSUFFICIENT_ENERGY = "Insufficient energy!";
	public const string ERROR_SUBJECT_INVALID = "Subject contain characters invalid, verify";
	public const string ERROR_MESSAGE_INVALID = "Message contain characters invalid, verify";
	public const string ERROR_SUBJECT_EMPTY = "Subject field is empty";
	public const string ERROR_MESSAGE_EMPTY = "Message field is empty";
	/// <summary>
	/// The minimum of 7 is stated in this text only; any check that enforces it is separate from
	/// this class.
	/// </summary>
	public const string ERROR_PASSWORD_SHORT = "The field password must have at least 7 characters.";
	/// <summary>
	/// The crystal amount is part of the fixed text and is not computed from any value.
	/// </summary>
	public const string PROMOTIONAL_CODE_SUCESS = "Congratulations, you got 135 crystals!";

    /// <summary>
    /// For level 10 this returns "You need level 10 to equip this equipment!".
    /// </summary>
    public static string GetMessageNeedLevelToEquip(int level) {
        return "You need level " + level + " to equip this equipment!";
    }
}
