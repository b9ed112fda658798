/*
 * Handles the account registration screen. It checks the five input fields in a fixed order and
 * shows the message of the first rule that fails. When all checks pass, it posts a new user to the
 * web service and returns to the login scene if the reply carries no error. A tutorial opens the
 * first time the scene starts, keyed by the class name in PlayerPrefs, and cancelling returns to
 * login without sending anything.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class RegisterScript : MonoBehaviour
{
    public InputField inputFieldUserName;
    public InputField inputFieldPassword;
    public InputField inputFieldConfirmPassword;
    public InputField inputFieldEmail;
    public InputField inputFieldNickname;
    public GameObject canvas;

    private string _errorText;

    // Use this for initialization
    void Start()
    {
        VerifyTutorial();
    }

    private void VerifyTutorial()
    {
        if (PlayerPrefs.GetString(typeof(RegisterScript).ToString(), string.Empty).Equals(string.Empty))
        {
            AppManager.instance.OpenTutorial(GameObjectUtil.TUTORIAL_SCREEN.REGISTER, canvas);
            PlayerPrefs.SetString(typeof(RegisterScript).ToString(), "s");
        }
    }

    public void ClickCancelRegister()
    {
        SceneUtil.LoadLoginScene();
    }

    public void ClickRegisterUser()
    {
        if (IsValidFields())
        {
            // Stopping the named coroutine before restarting it leaves only the latest creation
            // request running after repeated clicks.
            StopCoroutine("CreateCoroutine");
            StartCoroutine("CreateCoroutine");
        }
    }

    private IEnumerator CreateCoroutine()
    {
        AppManager.instance.StartLoadingAnimation(canvas);

        // Without a connection only a message is shown and no request is sent, but the loading
        // animation is still stopped at the end.
        if (!InternetUtil.IsConnectedToInternet())
        {
            AppManager.instance.ShowMessage(canvas, MessagesUtil.NO_CONNECTION);
        }
        else
        {
            UserObject newUser = new UserObject();
            newUser.Username = inputFieldUserName.text;
            newUser.Password = inputFieldPassword.text;
            // The email is lower-cased here as in IsValidFields, so the value sent matches the one
            // that was checked.
            newUser.Email = inputFieldEmail.text.ToLower();
            newUser.Nickname = inputFieldNickname.text;

            WWW www = new UserObjectWebservice().Create(newUser);
            yield return www;

            // The reply is read into a UserObject. Null means the reply could not be read, and
            // WsError flags a server-side error whose text is in WsMessage.
            newUser = (UserObject)JsonSerializer.Deserialize(typeof(UserObject), www.text);

            if (newUser == null)
            {
                AppManager.instance.ShowMessage(canvas, MessagesUtil.ERROR_CONNECTION_SERVER);
            }
            else if (newUser.WsError)
            {
                AppManager.instance.ShowMessage(canvas, newUser.WsMessage);
            }
            else
            {
                // StopLoadingAnimation still runs after the login scene load is requested.
                SceneUtil.LoadLoginScene();
            }
        }

        AppManager.instance.StopLoadingAnimation();
    }

    private bool IsValidFields()
    {
        string userName = inputFieldUserName.text;
        if (string.IsNullOrEmpty(userName))
        {
            AppManager.instance.ShowMessage(canvas, MessagesUtil.ERROR_USER_NAME_EMPTY);
            return false;
        }

        // Spaces are rejected explicitly in addition to the StringUtil.IsValidString check.
        if (userName.Contains(" ") || !StringUtil.IsValidString(userName))
        {
            AppManager.instance.ShowMessage(canvas, MessagesUtil.ERROR_USER_NAME_INVALID);
            return false;
        }

        string password = inputFieldPassword.text;
        if (string.IsNullOrEmpty(password))
        {
            AppManager.instance.ShowMessage(canvas, MessagesUtil.ERROR_PASSWORD_EMPTY);
            return false;
        }

        // Example: "abc1234" has 7 characters and passes this check, while "abc123" has 6 and
        // fails.
        if (password.Length < 7)
        {
            AppManager.instance.ShowMessage(canvas, MessagesUtil.ERROR_PASSWORD_SHORT);
            return false;
        }

        if (!IsCorrectFormartPassword(password))
        {
            AppManager.instance.ShowMessage(canvas, MessagesUtil.ERROR_PASSWORD_INCORRECT_FORMAT);
            return false;
        }

        // The confirmation is checked for emptiness only after the password itself has passed its
        // length and format checks.
        if (string.IsNullOrEmpty(inputFieldConfirmPassword.text))
        {
            AppManager.instance.ShowMessage(canvas, MessagesUtil.ERROR_CONFIRM_PASSWORD_EMPTY);
            return false;
        }

        if (password.Contains(" "))
        {
            AppManager.instance.ShowMessage(canvas, MessagesUtil.ERROR_PASSWORD_INVALID);
            return false;
        }

        if (!password.Equals(inputFieldConfirmPassword.text))
        {
            AppManager.instance.ShowMessage(canvas, MessagesUtil.ERROR_PASSWORDS_NOT_EQUAL);
            return false;
        }

        string email = inputFieldEmail.text.ToLower();

        if (string.IsNullOrEmpty(email))
        {
            AppManager.instance.ShowMessage(canvas, MessagesUtil.ERROR_EMAIL_EMPTY);
            return false;
        }

        if (!StringUtil.IsValidEmail(email))
        {
            AppManager.instance.ShowMessage(canvas, MessagesUtil.ERROR_EMAIL_INVALID);
            return false;
        }

        string nickname = inputFieldNickname.text;
        if (string.IsNullOrEmpty(nickname))
        {
            AppManager.instance.ShowMessage(canvas, MessagesUtil.ERROR_NICKNAME_EMPTY);
            return false;
        }

        if (nickname.Contains(" ") || !StringUtil.IsValidString(nickname))
        {
            AppManager.instance.ShowMessage(canvas, MessagesUtil.ERROR_NICKNAME_INVALID);
            return false;
        }

        // The comparison ignores case, so the nickname "Hero" is rejected for the user name
        // "hero".
        if (nickname.ToLower().Equals(userName.ToLower()))
        {
            AppManager.instance.ShowMessage(canvas, MessagesUtil.ERROR_NICKNAME_USERNAME_EQUALS);
            return false;
        }

        return true;
    }

    private bool IsCorrectFormartPassword(string password)
    {
        // Each character is widened to its numeric code and passed to the StringUtil checks. The
        // method returns false at the first character that is not a lowercase letter, an uppercase
        // letter or a digit. Empty text would return true, but IsValidFields rejects it before
        // calling this.
        decimal code = 0;
        for (int i = 0; i < password.Length; i++)
        {
            code = password[i];
            if (!StringUtil.IsLowerCase(code) && !StringUtil.IsUppercaseLetter(code) && !StringUtil.IsNumber(code))
            {
                return false;
            }
        }

        return true;
    }

    public void ClickTutorial()
    {
        AppManager.instance.OpenTutorial(GameObjectUtil.TUTORIAL_SCREEN.REGISTER, canvas);
    }
}
