/*
 * Composes and sends a message to a named character, with validation and a confirmation step.
 * SendClick shows the confirm panel only when IsValidFields passes. YesConfirmClick starts
 * SendMessageCoroutine, which posts the recipient, subject and text. On an error reply it hides
 * the confirm panel and shows the server's message; on success it destroys this panel and any
 * screen given through SetBeforeScreen. When the panel is opened as a reply, Start prefills the
 * recipient with the original sender.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class PanelWriteMessagePrefabScript : MonoBehaviour 
{
    [HideInInspector]
    public CharacterMessageObject characterMessageObject;

    public GameObject panelConfirm;

    public InputField inputFieldPlayerName;

    public InputField inputFieldMessageTitle;

    public InputField inputFieldMessage;

    /// <summary>
    /// Non-null while a send is in progress or after a success; it blocks further sends and is
    /// cleared only on an error reply.
    /// </summary>
    private WWW www;

    private GameObject canvas;

    private GameObject beforeScreen;

    void Start ()
    {
        this.canvas = GameObject.FindWithTag("TagCanvas");

        if(this.characterMessageObject != null)
        {
            this.inputFieldPlayerName.text = this.characterMessageObject.CharacterNameSender;
        }
    }

    public void ReturnClick()
    {
        Destroy(this.gameObject);
    }

    public void SendClick()
    {
        if(IsValidFields())
        {
            this.panelConfirm.SetActive(true);
        }
    }

    public void NoConfirmClick()
    {
        this.panelConfirm.SetActive(false);
    }

    public void YesConfirmClick()
    {
        StartCoroutine(SendMessageCoroutine());
    }

    private IEnumerator SendMessageCoroutine()
    {
        // A second confirm during a pending request does nothing, so the message is not sent
        // twice.
        if (this.www == null)
        {
            AppManager.instance.StartLoadingAnimation(this.canvas);
            this.www = new CharacterMessageObjectWebservice().SendWithName(inputFieldPlayerName.text,
                                                                    inputFieldMessageTitle.text,
                                                                    inputFieldMessage.text);
            yield return this.www;

            RESULTWebserviceObject resultWebserviceObject = GameObjectUtil.GetRESULTWebserviceObjectDeserialize(this.www.text);
            
            if (resultWebserviceObject.Error)
            {  
                // Clearing the request lets the player correct the fields and confirm again.
                this.www = null;
                AppManager.instance.StopLoadingAnimation();
                this.panelConfirm.SetActive(false);
                AppManager.instance.ShowMessage(this.canvas, resultWebserviceObject.Message);
            }
            else
            {
                // The previous screen is destroyed together with this panel, so a successful reply
                // also closes the message it answered.
                Destroy(this.beforeScreen);
                Destroy(this.gameObject);
                AppManager.instance.StopLoadingAnimation();
            }
        }
    }

    /// <summary>
    /// Checks run in a fixed order, with all three empty-field checks before the format checks. The
    /// first failure shows its message and returns false; for example, an empty subject together
    /// with an invalid name reports only the empty subject.
    /// </summary>
    private bool IsValidFields()
    {
        string playerName = this.inputFieldPlayerName.text;
        string messageTitle = this.inputFieldMessageTitle.text;
        string messageText = this.inputFieldMessage.text;

        if (string.IsNullOrEmpty(playerName))
        {
            AppManager.instance.ShowMessage(this.canvas, MessagesUtil.ERROR_USER_NAME_EMPTY);
            return false;
        }

        if (string.IsNullOrEmpty(messageTitle))
        {
            AppManager.instance.ShowMessage(this.canvas, MessagesUtil.ERROR_SUBJECT_EMPTY);
            return false;
        }

        if (string.IsNullOrEmpty(messageText))
        {
            AppManager.instance.ShowMessage(this.canvas, MessagesUtil.ERROR_MESSAGE_EMPTY);
            return false;
        }

        if(!StringUtil.IsValidNameCharacter(playerName))
        {
            AppManager.instance.ShowMessage(this.canvas, MessagesUtil.ERROR_USER_NAME_INVALID);
            return false;
        }

        if (!StringUtil.IsValidSubject(messageTitle))
        {
            AppManager.instance.ShowMessage(this.canvas, MessagesUtil.ERROR_SUBJECT_INVALID);
            return false;
        }

        if (!StringUtil.IsValidText(messageText))
        {
            AppManager.instance.ShowMessage(this.canvas, MessagesUtil.ERROR_MESSAGE_INVALID);
            return false;
        }

        return true;
    }

    /// <summary>
    /// Must be called before a send succeeds for the previous screen to be closed;
    /// PanelViewMessagePrefabScript calls it right after creating this panel.
    /// </summary>
    public void SetBeforeScreen(GameObject beforeScreen)
    {
        this.beforeScreen = beforeScreen;
    }
}
