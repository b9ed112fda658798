/*
 * Handles the login screen: it pre-fills the credentials from PlayerPrefs, shows a version notice
 * once per app version and lets the player choose between two servers. ClickLogin validates the
 * inputs and runs LoginCoroutine. That coroutine checks connectivity, posts the credentials and,
 * on success, hands the user to AppManager and loads character selection. Errors from any step go
 * through ThrowErrorText, which shows the message for two seconds.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class LoginScript : MonoBehaviour {

    public GameObject panelNotice;
    public GameObject panelSelectServer;
    public InputField inputFieldUsername;
    public InputField inputFieldPassword;
    public Text errorText;
    public Text textNotice;
    public Text textServerSelected;
    public Scrollbar scrollbarVertical;
    private string _errorText;
    /// <summary>
    /// Notice version as an integer; VerifyNotice compares it with the value last stored on the
    /// device.
    /// </summary>
    private int _actualVersion = 110;
    private const string PLAYER_PREFS_LOGIN = "Login";
    private const string PLAYER_PREFS_PASSWORD = "Pasword";
    public GameObject canvas;

    void Start () {
        inputFieldUsername.text = PlayerPrefs.GetString(PLAYER_PREFS_LOGIN, string.Empty);
        inputFieldPassword.text = PlayerPrefs.GetString(PLAYER_PREFS_PASSWORD, string.Empty);
        VerifyNotice();
        // The server picker opens by itself only when no server has been chosen, which
        // ServerIdSelected signals with 0.
        panelSelectServer.SetActive(AppManager.instance.ServerIdSelected == 0);
        SetDescriptionServerSelected();
    }

    public void ClickLogin()
    {
        if (ValidateLogin())
        {
            StartCoroutine("LoginCoroutine");
        }
    }

    private bool ValidateLogin()
    {
        // Whitespace-only input counts as empty. The user name is checked first, so only one error
        // shows at a time.
        if (string.IsNullOrEmpty(inputFieldUsername.text.Trim()))
        {
            ThrowErrorText(MessagesUtil.ERROR_USER_NAME_EMPTY);
            return false;
        }
        else if (string.IsNullOrEmpty(inputFieldPassword.text.Trim()))
        {
            ThrowErrorText(MessagesUtil.ERROR_PASSWORD_EMPTY);
            return false;
        }
        return true;
    }

    IEnumerator LoginCoroutine()
    {
        AppManager.instance.StartLoadingAnimation(canvas);

        // Waits one second with the loading animation visible before checking the connection.
        yield return new WaitForSeconds(1);

        if (!InternetUtil.IsConnectedToInternet()){
            ThrowErrorText(MessagesUtil.NO_CONNECTION);
            AppManager.instance.StopLoadingAnimation();
            yield break;
        }

        UserObject userObject = new UserObject();
        userObject.Username = inputFieldUsername.text;
        userObject.Password = inputFieldPassword.text;
        var www = new UserObjectWebservice().Login(userObject);
        yield return www;

        if (string.IsNullOrEmpty(www.error)){
            userObject = (UserObject) JsonSerializer.Deserialize(typeof(UserObject) ,www.text);
            if (!userObject.WsError){
                AppManager.instance.Login(userObject);
                SceneUtil.LoadCharacterSelectionScene();
                PlayerPrefs.SetString(PLAYER_PREFS_LOGIN, inputFieldUsername.text);
                // Only the user name is remembered; the password is not kept on the device.
                PlayerPrefs.DeleteKey(PLAYER_PREFS_PASSWORD);
            }else{
                ThrowErrorText(userObject.WsMessage);
            }
        }else{
            ThrowErrorText(www.error);
        }

        AppManager.instance.StopLoadingAnimation();
    }

    private void ThrowErrorText(string errorText)
    {
        // The message is kept in a field because the coroutine is started by name and takes no
        // arguments. Stopping all coroutines first restarts the two-second timer, so a new error
        // stays visible for the full time.
        _errorText = errorText;
        StopAllCoroutines();
        StartCoroutine("ThrowErrorTextCoroutine");
    }

    IEnumerator ThrowErrorTextCoroutine()
    {
        errorText.gameObject.SetActive(true);
        errorText.text = _errorText;
        yield return new WaitForSeconds(2);
        errorText.gameObject.SetActive(false);
        errorText.text = string.Empty;
    }

    public void ClickRegister()
    {
        SceneUtil.LoadRegisterScene();
    }

    public void ClickOkNotice()
    {
        panelNotice.SetActive(false);
    }

    private void VerifyNotice()
    {
        var KEY_VERSION = "VERSION";
        var actualVersionPrefs = PlayerPrefs.GetInt(KEY_VERSION, 0);
        // On a first install the default is 0, and 0 < 110 shows the notice and stores 110. On the
        // next start 110 < 110 is false, so the notice stays hidden until _actualVersion is
        // raised.
        if (actualVersionPrefs < _actualVersion){
            PlayerPrefs.SetInt(KEY_VERSION, _actualVersion);
            var text = string.Empty;
            panelNotice.SetActive(true);
            text += "Update 1.1.0";
            text += "\n\n-A new server has been added;";
            text += "\n-Added 5x xp during this month;";
            textNotice.text = text;
            // Resets the notice's scrollbar to 1 each time the notice is shown.
            scrollbarVertical.value = 1;
        }
    }

    public void ServerSelectClick(){
        panelSelectServer.SetActive(true);
    }

    public void ServerEclipseClick(){
        AppManager.instance.ServerIdSelected = 1;
        SetDescriptionServerSelected();
        panelSelectServer.SetActive(false);
    }

    public void ServerNeonClick(){
        AppManager.instance.ServerIdSelected = 2;
        SetDescriptionServerSelected();        
        panelSelectServer.SetActive(false);
    }

    private void SetDescriptionServerSelected(){
        // Any id other than 1, including the unselected 0, is labelled as the second server.
        if (AppManager.instance.ServerIdSelected == 1){
            textServerSelected.text = "Server: Eclipse";
        }else{
            textServerSelected.text = "Server: Neon";
        }
    }
}
