/*
 * Shows one message in a list as its subject plus a short preview; a click opens a panel with the
 * whole message, parented under PanelMain.
 */
using UnityEngine;
using UnityEngine.UI;

public class PanelMessageItemPrefabScript : MonoBehaviour 
{
    public Text textTitle;

    public Text textInitMessage;

    public GameObject panelViewMessagePrefab;

    [HideInInspector]
    public CharacterMessageObject characterMessageObject;

    private GameObject panelMain;

    void Start()
    {
        this.panelMain = GameObject.Find("PanelMain");
        this.textTitle.text = this.characterMessageObject.Subject;

        // Texts of 20 or more characters keep only their first 20, so a 25-character text shows 20
        // characters plus "..."; shorter texts appear whole, still followed by "...".
        if(characterMessageObject.Text.Length >= 20)
        {
            this.textInitMessage.text = characterMessageObject.Text.Substring(0, 20) + "...";
        }
        else
        {
            this.textInitMessage.text = characterMessageObject.Text + "...";
        }
    }

    public void Click()
    {
        GameObject panelViewMessageGameObject = Instantiate(this.panelViewMessagePrefab);
        panelViewMessageGameObject.GetComponent<PanelViewMessagePrefabScript>().characterMessageObject = this.characterMessageObject;
        // isPlayer is true only for message type id 1, and the view panel shows its reply button
        // only then.
        panelViewMessageGameObject.GetComponent<PanelViewMessagePrefabScript>().isPlayer = this.characterMessageObject.MessageTypeObject.Id == 1;
        panelViewMessageGameObject.GetComponent<RectTransform>().SetParent(this.panelMain.transform, false);
    }
}
