/*
 * Shows one full message with its sender, subject and text, and offers a reply when the isPlayer
 * flag is set. Reply opens a write panel prefilled from this message and tells it that this panel
 * is the screen to close once sending succeeds.
 */
using UnityEngine;
using UnityEngine.UI;

public class PanelViewMessagePrefabScript : MonoBehaviour 
{
    [HideInInspector]
    public CharacterMessageObject characterMessageObject;

    [HideInInspector]
    public bool isPlayer;

    public Text textMessage;

    public Button buttonReply;

    public GameObject panelWriteMessagePrefab;

    public Scrollbar scrollbarVertical;

    private GameObject panelMain;

    void Start()
    {
        buttonReply.gameObject.SetActive(this.isPlayer);
        this.panelMain = GameObject.Find("PanelMain");
        this.FormatMessage();
    }

    private void FormatMessage()
    {
        string formattedMessage = string.Empty;

        // Messages without a sender name start directly with "Subject: ", followed by two line
        // breaks and then "Message:" with the text.
        if (!string.IsNullOrEmpty(characterMessageObject.CharacterNameSender))
        {
            formattedMessage = "From: " + characterMessageObject.CharacterNameSender + "\n\n";
        }

        formattedMessage += "Subject: " + characterMessageObject.Subject + "\n\n";
        formattedMessage += "Message:\n" + characterMessageObject.Text;        
        
        this.textMessage.text = formattedMessage;
        // Puts the scrollbar at the end of its 0-to-1 range after the text is set.
        this.scrollbarVertical.value = 1;
    }

    public void ReplyClick()
    {
        GameObject panelWriteMessage = Instantiate(this.panelWriteMessagePrefab);
        panelWriteMessage.GetComponent<PanelWriteMessagePrefabScript>().characterMessageObject = this.characterMessageObject;
        // This panel is handed over so that a successful send closes it along with the write
        // panel.
        panelWriteMessage.GetComponent<PanelWriteMessagePrefabScript>().SetBeforeScreen(this.gameObject);
        panelWriteMessage.GetComponent<RectTransform>().SetParent(this.panelMain.transform, false);
    }

    public void ReturnClick()
    {
        Destroy(this.gameObject);
    }
}
