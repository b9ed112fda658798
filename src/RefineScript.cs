/*
 * Runs the refine screen. It lists the character's unequipped equipment and shows the image,
 * rarity and refine chance of the selected item. It sends a refine request for that item and lets
 * the player set the price charged for refining. A successful refine shows a stats panel for the
 * refined item. A failed one updates the profession experience bar and shows the failed panel for
 * one second. characterItemEquipmentObject is not assigned in this class, yet UpdateItemToRefine
 * and RefineItemCoroutine both read it.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class RefineScript : MonoBehaviour
{
    public Text textLevel;
    public Image imageExpActual;
    public Text textExp;

    public GameObject panelRarityItem;
    public Image imageTypeItem;
    public Text textNameItem;
    public Text textPercentChance;

    public GameObject contentItemsToRefine;
    public GameObject panelEquipmentRefineItemPrefab;    
    public GameObject panelSelectItemRefine;
    public GameObject panelFailedRefine;
    public GameObject panelStatsItemRefinedPrefab;
    public GameObject panelSetPriceToRefine;
    public InputField inputFieldPrice;

    public Text textActualPrice;

    [HideInInspector]
    public CharacterItemEquipmentObject characterItemEquipmentObject;

    public GameObject panelMain;
    public GameObject canvas;

    /// <summary>
    /// Holds the request in flight. ClickRefine, LoadListItems and ClickOkSetPrice start their
    /// coroutine only while it is null, and each coroutine clears it as soon as the reply text is
    /// read, so these requests do not overlap.
    /// </summary>
    private WWW _www;

    // Use this for initialization
    void Start()
    {
        VerifyTutorial();
        LoadListItems();
    }

    private void VerifyTutorial()
    {
        if (PlayerPrefs.GetString(typeof(RefineScript).ToString(), string.Empty).Equals(string.Empty))
        {
            AppManager.instance.OpenTutorial(GameObjectUtil.TUTORIAL_SCREEN.REFINE, canvas);
            PlayerPrefs.SetString(typeof(RefineScript).ToString(), "s");
        }
    }

    public void ClickRefine()
    {
        if (_www == null)
        {
            StartCoroutine("RefineItemCoroutine");
        }
    }

    public void ClickMenu()
    {
        SceneUtil.LoadCharacterProfileScene(true);
    }

    public void LoadListItems()
    {
        if (_www == null)
        {
            StartCoroutine("LoadListItemsCoroutine");
        }
    }

    private IEnumerator LoadListItemsCoroutine()
    {
        AppManager.instance.StartLoadingAnimation(canvas);
        // The list is emptied before the request, so it stays empty while waiting and after an
        // error reply.
        GameObjectUtil.CleanItemsPanel(contentItemsToRefine);

        _www = new CharacterProfessionObjectWebservice().GetForRefine();
        yield return _www;

        RESULTWebserviceObject resultWebserviceObject = GameObjectUtil.GetRESULTWebserviceObjectDeserialize(_www.text);
        // Cleared right after reading the text so that, even after an error, the next click can
        // start a new request.
        _www = null;

        if (resultWebserviceObject == null || resultWebserviceObject.Error)
        {
            AppManager.instance.StopLoadingAnimation();
            AppManager.instance.ShowMessage(canvas, resultWebserviceObject == null ? MessagesUtil.FAIL_CONNECT_SERVER : resultWebserviceObject.Message);
            yield break;
        }

        System.Collections.Generic.List<CharacterItemEquipmentObject> characterItemEquipmentObjects = resultWebserviceObject.CharacterItemEquipmentObjects;

        // ExpMin and ExpMax are passed as strings, and GameObjectUtil.UpdateExperienceBar fills
        // imageExpActual and textExp from them.
        GameObjectUtil.UpdateExperienceBar(resultWebserviceObject.CharacterProfessionObject.ExpMin.ToString(), resultWebserviceObject.CharacterProfessionObject.ExpMax.ToString(), imageExpActual, textExp);

        textLevel.text = resultWebserviceObject.CharacterProfessionObject.Level.ToString();

        textActualPrice.text = "Actual price: "+ resultWebserviceObject.CharacterProfessionObject.RefineCost.ToString();

        if (characterItemEquipmentObjects != null)
        {
            GameObject panelEquipmentRefineItem = null;
            for (int i = 0; i < characterItemEquipmentObjects.Count; i++)
            {
                // Equipped items are skipped, so only unequipped equipment can be picked for
                // refining.
                if (!characterItemEquipmentObjects[i].Equiped)
                {
                    panelEquipmentRefineItem = Instantiate(panelEquipmentRefineItemPrefab);
                    panelEquipmentRefineItem.GetComponent<PanelEquipmentRefineItemPrefabScript>().equipmentTypeId = characterItemEquipmentObjects[i].ItemEquipmentObject.EquipmentTypeObject.Id;
                    panelEquipmentRefineItem.GetComponent<PanelEquipmentRefineItemPrefabScript>().characterItemEquipmentObject = characterItemEquipmentObjects[i];
                    panelEquipmentRefineItem.GetComponent<RectTransform>().SetParent(contentItemsToRefine.transform, false);
                }
            }

            // After a reload with a list in the reply, the selection panel is hidden until
            // UpdateItemToRefine shows it for a newly picked item.
            panelSelectItemRefine.SetActive(false);
        }

        AppManager.instance.StopLoadingAnimation();
    }

    private IEnumerator RefineItemCoroutine()
    {
        AppManager.instance.StartLoadingAnimation(canvas);

        // The user id and character id are each passed twice, followed by the id of the selected
        // item, so characterItemEquipmentObject must already be set.
        _www = new CharacterProfessionObjectWebservice().Refine(AppManager.instance.UserId, AppManager.instance.CharacterObject.Id, AppManager.instance.UserId, AppManager.instance.CharacterObject.Id, characterItemEquipmentObject.Id);
        yield return _www;

        POSTWebserviceObject postWebserviceObject = GameObjectUtil.GetPOSTWebserviceObjectDeserialize(_www.text);
        _www = null;

        if (postWebserviceObject == null || postWebserviceObject.Error)
        {
            AppManager.instance.StopLoadingAnimation();     
            // This error message goes to panelMain, while the list and price coroutines show
            // theirs on canvas.
            AppManager.instance.ShowMessage(panelMain, postWebserviceObject == null ? MessagesUtil.FAIL_CONNECT_SERVER : postWebserviceObject.Message);       
            yield break;
        }

        if (postWebserviceObject.Success)
        {
            GameObject panelStatsItemRefined = Instantiate(panelStatsItemRefinedPrefab);
            panelStatsItemRefined.GetComponent<PanelStatsItemRefinedPrefabScript>().characterItemEquipmentObject = postWebserviceObject.CharacterItemEquipmentObject;
            panelStatsItemRefined.GetComponent<PanelStatsItemRefinedPrefabScript>().characterItemEquipmentRefineObject = postWebserviceObject.CharacterItemEquipmentRefineObject;
            panelStatsItemRefined.GetComponent<RectTransform>().SetParent(panelMain.transform, false);
        }
        else
        {
            // A failed refine updates only the experience bar; the level label and the item list
            // are left as they were.
            GameObjectUtil.UpdateExperienceBar(postWebserviceObject.CharacterProfessionObject.ExpMin.ToString(), postWebserviceObject.CharacterProfessionObject.ExpMax.ToString(), imageExpActual, textExp);
            StartCoroutine("ShowPanelFailedRefineCoroutine");
        }

        AppManager.instance.StopLoadingAnimation();        
    }

    private IEnumerator ShowPanelFailedRefineCoroutine()
    {
        panelFailedRefine.SetActive(true);
        // WaitForSeconds uses scaled time, so the panel stays up one second of game time.
        yield return new WaitForSeconds(1);
        panelFailedRefine.SetActive(false);
    }

    public void UpdateItemToRefine()
    {
        imageTypeItem.sprite = AppManager.instance.equipmentTypeObjectDatabase.Get(characterItemEquipmentObject.ItemEquipmentObject.EquipmentTypeObject.Id).EquipmentImage;
        panelRarityItem.GetComponentInChildren<Image>().sprite = AppManager.instance.equipmentRarityObjectDatabase.Get(characterItemEquipmentObject.EquipmentRarityObject.Id).ItemEquipmentImage;
        textNameItem.text = characterItemEquipmentObject.ToString();
        // The chance comes from the character's profession level and the item's current refine
        // level, with "%" appended.
        textPercentChance.text = GameObjectUtil.getRefineChance(AppManager.instance.CharacterObject.CharacterProfessionObject.Level, characterItemEquipmentObject.CharacterItemEquipmentRefineObject.Level)+"%";

        panelSelectItemRefine.SetActive(true);
    }    

    public void SetColorDefaultItemsList()
    {
        // Every entry in the list is reset to translucent black (alpha 0.6), whichever one was
        // highlighted before.
        int countItemsUI = contentItemsToRefine.transform.childCount;
        for (int i = 0; i < countItemsUI; i++)
        {
            contentItemsToRefine.transform.GetChild(i).gameObject.GetComponent<Image>().color = new Color(0, 0, 0, .6f);
        }
    }

    public void ClickSetPrice()
    {
        panelSetPriceToRefine.SetActive(true);
    }

    public void ClickOkSetPrice()
    {
        // A request is sent only for non-empty text whose integer value is above zero, and only
        // while no other request is in flight.
        if (!string.IsNullOrEmpty(inputFieldPrice.text) && int.Parse(inputFieldPrice.text) > 0)
        {
            if (_www == null)
            {
                StartCoroutine("SetPriceCoroutine");
            }
        }
        
    }

    private IEnumerator SetPriceCoroutine()
    {
        AppManager.instance.StartLoadingAnimation(canvas);
        // The price is parsed again from the same input field when the coroutine starts.
        int price = int.Parse(inputFieldPrice.text);

        _www = new CharacterProfessionObjectWebservice().SetRefineCost(price);
        yield return _www;

        RESULTWebserviceObject resultWebserviceObject = GameObjectUtil.GetRESULTWebserviceObjectDeserialize(_www.text);
        _www = null;

        if (resultWebserviceObject == null || resultWebserviceObject.Error)
        {
            AppManager.instance.StopLoadingAnimation();            
            AppManager.instance.ShowMessage(canvas, resultWebserviceObject == null ? MessagesUtil.FAIL_CONNECT_SERVER : resultWebserviceObject.Message);            
            yield break;
        }

        // The label shows the locally parsed price rather than a value from the reply. The input
        // is cleared only on success, so a failed attempt keeps the typed value.
        textActualPrice.text = "Actual price: " + price.ToString();
        inputFieldPrice.text = string.Empty;

        AppManager.instance.StopLoadingAnimation();
    }

    public void ClickReturnSetPrice()
    {
        panelSetPriceToRefine.SetActive(false);
    }

    public void OnEndEdit()
    {
        if (!string.IsNullOrEmpty(inputFieldPrice.text))
        {
            // Parsing as double lets values beyond int range be compared. Example: 2500000000
            // becomes "1000000000", which fits in an int, so the int.Parse calls in
            // ClickOkSetPrice and SetPriceCoroutine can read it.
            if (double.Parse(inputFieldPrice.text) > 1000000000)
            {
                inputFieldPrice.text = "1000000000";
            }
        }
    }

    public void ClickTutorial()
    {
        AppManager.instance.OpenTutorial(GameObjectUtil.TUTORIAL_SCREEN.REFINE, canvas);
    }
}
