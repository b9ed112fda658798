/*
 * Runs the blacksmith refine screen. On start it fetches the player's equipment and gold and lists
 * each unequipped item as a row, and the player picks one through those rows. The chosen item is
 * shown with a success chance computed from the blacksmith's profession level and the item's
 * refine level, and a refine request sends both characters' ids and the item id. Success opens a
 * stats panel for the refined item and rebuilds the list from the reply, while failure briefly
 * shows a failure panel. The www field holds the request in flight, so a load and a refine never
 * overlap.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class PanelRefinePrefabScript : MonoBehaviour
{
    public GameObject panelRarityItem;
    public GameObject contentItemsToRefine;
    public GameObject panelFailedRefine;
    public GameObject panelStatsItemRefinedPrefab;
    public GameObject panelItemEquipmentRefineBlacksmithPrefab;
    public GameObject panelSelectItemRefine;
    public Image imageTypeItem;
    public Text textNameItem;
    public Text textPercentChance;
    public Text textGold;

    /// <summary>
    /// Set by SetItemToRefine, and RefineItemCoroutine sends its Id.
    /// </summary>
    [HideInInspector]
    public CharacterItemEquipmentObject characterItemEquipmentObject;

    /// <summary>
    /// Set by the panel that creates this one, since both the refine chance and the refine request
    /// read it.
    /// </summary>
    [HideInInspector]
    public CharacterProfessionObject characterProfessionObject;

    private WWW www;
    private GameObject _panelMain;
    private GameObject _canvas;

    // Use this for initialization
    void Start ()
    {
        _panelMain = GameObject.Find("PanelMain");
        _canvas = GameObject.FindWithTag("TagCanvas");

        LoadEquipments();
    }

    private void LoadEquipments()
    {
        if (www == null)
            StartCoroutine("LoadEquipmentsCoroutine");
    }

    IEnumerator LoadEquipmentsCoroutine()
    {
        AppManager.instance.StartLoadingAnimation(_canvas);

        www = new CharacterProfessionObjectWebservice().GetForRefine();

        yield return www;

        var result = GameObjectUtil.GetRESULTWebserviceObjectDeserialize(www.text);

        // This is cleared before the result is checked, so an error reply still leaves the panel
        // ready for another request.
        www = null;

        // Gold is shown even when the reply reports an error.
        textGold.text = result.Gold.ToString();

        if (result.Error)
        {
            AppManager.instance.StopLoadingAnimation();

            AppManager.instance.ShowMessage(_panelMain, result.Message);
        }
        else
        {
            LoadListItems(result.CharacterItemEquipmentObjects);

            AppManager.instance.StopLoadingAnimation();
        }
    }

    /// <summary>
    /// A null list keeps the current rows. Otherwise the rows are rebuilt, skipping equipped items;
    /// for example, three items with one equipped give two rows.
    /// </summary>
    private void LoadListItems(System.Collections.Generic.List<CharacterItemEquipmentObject> items)
    {
        if (items != null)
        {
            GameObject itemEquipment = null;

            GameObjectUtil.CleanItemsPanel(contentItemsToRefine);

            for (int i = 0; i < items.Count; i++)
            {
                if (!items[i].Equiped)
                {
                    itemEquipment = Instantiate(panelItemEquipmentRefineBlacksmithPrefab);

                    itemEquipment.GetComponent<PanelItemEquipmentRefineBlacksmithPrefabScript>().characterItemEquipmentObject = items[i];

                    itemEquipment.GetComponent<RectTransform>().SetParent(contentItemsToRefine.transform, false);
                }
            }
        }
    }

    /// <summary>
    /// The failure panel stays visible for 1.5 seconds and is then hidden again.
    /// </summary>
    IEnumerator ShowPanelFailedRefineCoroutine()
    {
        panelFailedRefine.SetActive(true);

        yield return new WaitForSeconds(1.5f);

        panelFailedRefine.SetActive(false);
    }

    public void ClickReturn()
    {
        Destroy(gameObject);
    }

    /// <summary>
    /// Every row's tint is reset first, so the row that was clicked can highlight itself
    /// afterwards.
    /// </summary>
    public void SetItemToRefine(CharacterItemEquipmentObject item)
    {
        SetColorDefaultItemsList();

        characterItemEquipmentObject = item;

        panelRarityItem.GetComponentInChildren<Image>().sprite = AppManager.instance.equipmentRarityObjectDatabase.Get(characterItemEquipmentObject.EquipmentRarityObject.Id).ItemEquipmentImage;
        imageTypeItem.sprite = AppManager.instance.equipmentTypeObjectDatabase.Get(characterItemEquipmentObject.ItemEquipmentObject.EquipmentTypeObject.Id).EquipmentImage;
        textNameItem.text = characterItemEquipmentObject.ToString();
        // The chance is shown with a percent sign appended, so 40 becomes "40%".
        textPercentChance.text = GameObjectUtil.getRefineChance(characterProfessionObject.Level, characterItemEquipmentObject.CharacterItemEquipmentRefineObject.Level) + "%";

        // The selection area shows only once an item has been chosen, and a successful refine
        // hides it again.
        panelSelectItemRefine.SetActive(true);
    }

    public void SetColorDefaultItemsList()
    {
        var totalChildren = contentItemsToRefine.transform.childCount;

        for (int i = 0; i < totalChildren; i++)
        {
            contentItemsToRefine.transform.GetChild(i).gameObject.GetComponent<Image>().color = new Color(0, 0, 0, 0.6f);
        }
    }

    /// <summary>
    /// Ignored while a load or refine request is in flight.
    /// </summary>
    public void ClickRefineItem()
    {
        if (www == null)
            StartCoroutine("RefineItemCoroutine");
    }

    IEnumerator RefineItemCoroutine()
    {
        AppManager.instance.StartLoadingAnimation(_canvas);

        www = new CharacterProfessionObjectWebservice().Refine(
        characterProfessionObject.UserId,
        characterProfessionObject.CharacterId,
        AppManager.instance.UserId,
        AppManager.instance.CharacterObject.Id,
        characterItemEquipmentObject.Id);

        yield return www;

        var result = GameObjectUtil.GetPOSTWebserviceObjectDeserialize(www.text);

        www = null;

        if (result.Error)
        {
            AppManager.instance.StopLoadingAnimation();

            AppManager.instance.ShowMessage(_panelMain, result.Message);
        }
        else
        {
            // A reply with neither Error nor Success set is a failed refine attempt. Only gold is
            // updated, and the list and the selection stay as they were.
            if (result.Success)
            {
                var panelStatsItemRefined = Instantiate(panelStatsItemRefinedPrefab);

                panelStatsItemRefined.GetComponent<PanelStatsItemRefinedPrefabScript>().characterItemEquipmentObject = result.CharacterItemEquipmentObject;
                panelStatsItemRefined.GetComponent<PanelStatsItemRefinedPrefabScript>().characterItemEquipmentRefineObject = result.CharacterItemEquipmentRefineObject;
                panelStatsItemRefined.GetComponent<PanelStatsItemRefinedPrefabScript>().isRefineScene = false;

                panelStatsItemRefined.GetComponent<RectTransform>().SetParent(_panelMain.transform, false);

                textGold.text = result.Gold.ToString();

                panelSelectItemRefine.SetActive(false);

                LoadListItems(result.CharacterItemEquipmentObjects);
            }
            else
            {
                textGold.text = result.Gold.ToString();

                StartCoroutine("ShowPanelFailedRefineCoroutine");
            }

            AppManager.instance.StopLoadingAnimation();
        }
    }
}
