/*
 * Lets the player choose between crafting and refining with the blacksmith held in
 * characterProfessionObject. Each button opens the matching panel under PanelMain and hands it
 * that profession record, and the return button destroys this panel. The record must be set before
 * a button is clicked, since the new panels use it in their requests.
 */
using UnityEngine;
using UnityEngine.UI;

public class PanelSelectActionPrefabScript : MonoBehaviour
{
    public GameObject panelCraftPrefab;
    public GameObject panelRefinePrefab;

    public CharacterProfessionObject characterProfessionObject;

    private GameObject _panelMain;

    // Use this for initialization
    void Start ()
    {
        _panelMain = GameObject.Find("PanelMain");
    }

    public void ClickCraft()
    {
        var panelCraft = Instantiate(panelCraftPrefab);

        panelCraft.GetComponent<PanelCraftPrefabScript>().characterProfessionObject = characterProfessionObject;

        // A new panel is created on each click, so clicking twice stacks two panels under
        // PanelMain.
        panelCraft.GetComponent<RectTransform>().SetParent(_panelMain.transform, false);
    }

    public void ClickRefine()
    {
        var panelRefine = Instantiate(panelRefinePrefab);

        panelRefine.GetComponent<PanelRefinePrefabScript>().characterProfessionObject = characterProfessionObject;

        panelRefine.GetComponent<RectTransform>().SetParent(_panelMain.transform, false);
    }

    public void ClickReturn()
    {
        Destroy(gameObject);
    }
}
