/*
 * Runs the blacksmith crafting screen. It loads the player's materials and gold from a web service
 * into rows, gathers the amounts chosen in those rows into five per-material slots, and sends them
 * with the blacksmith's ids and the player's ids in a craft request. Each row calls AddMaterial,
 * which stores its material in the matching slot and recomputes the power shown by the fill image
 * and the text. The www field holds the request in flight and also serves as a busy flag, so a
 * load and a craft never overlap. A successful craft opens a stats panel for the new item and
 * empties all five slots.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class PanelCraftPrefabScript : MonoBehaviour
{
    public Image imagePowerActual;
    public GameObject contentMaterialsList;
    public GameObject panelStatsItemEquipmentCraftedPrefab;
    public GameObject panelItemMaterialCraftBlacksmithPrefab;
    public CharacterProfessionObject characterProfessionObject;
    public Text textCraftPower;
    public Text textGold;

    /// <summary>
    /// There is one slot per material kind, and each starts at quantity 0. AddMaterial replaces a
    /// slot wholesale, and PopulateListMaterials sends only the slots whose quantity is above zero.
    /// </summary>
    [HideInInspector]
    public CharacterItemMaterialObject materialWood = new CharacterItemMaterialObject { Quantity = 0 };

    [HideInInspector]
    public CharacterItemMaterialObject materialBronze = new CharacterItemMaterialObject { Quantity = 0 };

    [HideInInspector]
    public CharacterItemMaterialObject materialIron = new CharacterItemMaterialObject { Quantity = 0 };

    [HideInInspector]
    public CharacterItemMaterialObject materialSilver = new CharacterItemMaterialObject { Quantity = 0 };

    [HideInInspector]
    public CharacterItemMaterialObject materialSapphire = new CharacterItemMaterialObject { Quantity = 0 };

    private GameObject _canvas;
    /// <summary>
    /// The coroutines set this before their first yield, and StartCoroutine runs them up to that
    /// point at once, so a second click in the same frame already sees it as non-null.
    /// </summary>
    private WWW www;

    void Start()
    {
        _canvas = GameObject.FindWithTag("TagCanvas");

        LoadMaterials();
    }

    public void LoadMaterials()
    {
        if (www == null)
            StartCoroutine("LoadMaterialsCoroutine");
    }

    IEnumerator LoadMaterialsCoroutine()
    {
        AppManager.instance.StartLoadingAnimation(_canvas);

        // Rows from an earlier load are removed before waiting on the request, and the panel is
        // cleared again just before the new rows are built.
        GameObjectUtil.CleanItemsPanel(contentMaterialsList);

        www = new CharacterItemMaterialObjectWebservice().Get();

        yield return www;

        var result = GameObjectUtil.GetRESULTWebserviceObjectDeserialize(www.text);

        // A null result means the response could not be deserialized. www is reset first so that a
        // later load or craft can still start.
        if (result == null)
        {
            www = null;
            AppManager.instance.StopLoadingAnimation();
            AppManager.instance.ShowMessage(_canvas, MessagesUtil.FAIL_CONNECT_SERVER);
            yield break;
        }

        textGold.text = result.Gold.ToString();

        var characterItemMaterialObjects = result.CharacterItemMaterialObjects;

        www = null;

        GameObjectUtil.CleanItemsPanel(contentMaterialsList);

        // A null list leaves the panel empty, but the loading animation is still stopped below.
        if (characterItemMaterialObjects != null)
        {
            GameObject itemMaterial = null;
            for (int i = 0; i < characterItemMaterialObjects.Count; i++)
            {
                itemMaterial = Instantiate(panelItemMaterialCraftBlacksmithPrefab);

                itemMaterial.GetComponent<PanelItemMaterialCraftBlacksmithPrefabScript>().characterItemMaterialObject = characterItemMaterialObjects[i];

                itemMaterial.GetComponent<RectTransform>().SetParent(contentMaterialsList.transform, false);
            }
        }

        AppManager.instance.StopLoadingAnimation();
    }

    public void ClickCraft()
    {
        // Crafting needs a shown power above zero and no request in flight.
        if (int.Parse(textCraftPower.text) > 0 && www == null)
            StartCoroutine("CraftCoroutine");
    }

    IEnumerator CraftCoroutine()
    {
        AppManager.instance.StartLoadingAnimation(_canvas);

        // The material list is built from the slots at send time, so only materials with a
        // positive amount are sent.
        www = new CharacterProfessionObjectWebservice().Craft(characterProfessionObject.UserId,
        characterProfessionObject.CharacterId,
        AppManager.instance.UserId,
        AppManager.instance.CharacterObject.Id,
        PopulateListMaterials());

        yield return www;

        var result = GameObjectUtil.GetPOSTWebserviceObjectDeserialize(www.text);

        if (result == null)
        {
            www = null;
            AppManager.instance.StopLoadingAnimation();
            AppManager.instance.ShowMessage(_canvas, MessagesUtil.FAIL_CONNECT_SERVER);
            yield break;
        }

        // Gold is updated from any reply that deserialized, including one that reports an error.
        textGold.text = result.Gold.ToString();

        www = null;

        // On error, the slots and the power display keep their values, so the player can change
        // amounts and try again.
        if (result.Error)
        {
            AppManager.instance.StopLoadingAnimation();

            AppManager.instance.ShowMessage(_canvas, result.Message);
        }
        else
        {
            var panelStatsItemEquipmentCrafted = Instantiate(panelStatsItemEquipmentCraftedPrefab);

            panelStatsItemEquipmentCrafted.GetComponent<PanelStatsItemEquipmentCraftedPrefabScript>().isCraftScene = false;

            panelStatsItemEquipmentCrafted.GetComponent<PanelStatsItemEquipmentCraftedPrefabScript>().characterItemEquipmentObject = result.CharacterItemEquipmentObject;

            panelStatsItemEquipmentCrafted.GetComponent<RectTransform>().SetParent(_canvas.transform, false);

            textCraftPower.text = "0";
            imagePowerActual.fillAmount = 0;

            // Fresh zero-quantity slots replace the chosen ones, which matches the power being
            // reset to 0 above.
            materialWood = new CharacterItemMaterialObject { Quantity = 0 };
            materialBronze = new CharacterItemMaterialObject { Quantity = 0 };
            materialIron = new CharacterItemMaterialObject { Quantity = 0 };
            materialSilver = new CharacterItemMaterialObject { Quantity = 0 };
            materialSapphire = new CharacterItemMaterialObject { Quantity = 0 };

            AppManager.instance.StopLoadingAnimation();
        }
    }

    /// <summary>
    /// The order is wood, bronze, iron, silver, sapphire. For example, with wood at 3, iron at 0
    /// and the rest at 0, the list holds only the wood object.
    /// </summary>
    private System.Collections.Generic.List<CharacterItemMaterialObject> PopulateListMaterials()
    {
        var materials = new System.Collections.Generic.List<CharacterItemMaterialObject>();

        if (materialWood != null && materialWood.Quantity > 0)
            materials.Add(materialWood);

        if (materialBronze != null && materialBronze.Quantity > 0)
            materials.Add(materialBronze);

        if (materialIron != null && materialIron.Quantity > 0)
            materials.Add(materialIron);

        if (materialSilver != null && materialSilver.Quantity > 0)
            materials.Add(materialSilver);

        if (materialSapphire != null && materialSapphire.Quantity > 0)
            materials.Add(materialSapphire);

        return materials;
    }

    public void ClickReturn()
    {
        Destroy(gameObject);
    }

    public void AddMaterial(CharacterItemMaterialObject material)
    {
        // The item id is cast to the material enum. An id that matches no case leaves every slot
        // unchanged, but power is still recomputed. A later call for the same material replaces
        // the earlier choice, so a row edited twice counts once.
        switch ((GameObjectUtil.ID_MATERIAL)material.ItemMaterialObject.ItemObject.Id)
        {
            case GameObjectUtil.ID_MATERIAL.WOOD:
                materialWood = material;
                break;

            case GameObjectUtil.ID_MATERIAL.BRONZE:
                materialBronze = material;
                break;

            case GameObjectUtil.ID_MATERIAL.IRON:
                materialIron = material;
                break;

            case GameObjectUtil.ID_MATERIAL.SILVER:
                materialSilver = material;
                break;

            case GameObjectUtil.ID_MATERIAL.SAPPHIRE:
                materialSapphire = material;
                break;
        }

        ComputePowerCraft();
    }

    /// <summary>
    /// Power is derived from all five slots together, so lowering one row's amount lowers the
    /// total. The fill fraction is computed from the same value.
    /// </summary>
    private void ComputePowerCraft()
    {
        var craftComputed = GameObjectUtil.GetComputeCraft(materialWood, materialBronze, materialIron, materialSilver, materialSapphire);
        imagePowerActual.fillAmount = GameObjectUtil.GetCalculationCraft(craftComputed);
        textCraftPower.text = craftComputed.ToString();
    }
}
