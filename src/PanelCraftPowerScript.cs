/*
 * Keeps one slot for each craft material (wood, bronze, iron, silver and sapphire) and scores them
 * into a craft power, shown both as a number and as a fill gauge. Material rows call AddMaterial,
 * which replaces the matching slot and recomputes the score. ClickCraft sends the filled slots to
 * the craft webservice only when the shown score is positive and no request is pending. On success
 * it refreshes the craft scene, opens a crafted-item stats panel under panelMain and empties every
 * slot.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class PanelCraftPowerScript : MonoBehaviour {

	public Text textCraftPower;
	public Image imagePowerActual;
	public GameObject panelStatsItemEquipmentCraftedPrefab, panelMain;
	
	/// <summary>
	/// Each slot starts as a material with quantity zero, so PopulateListMaterials skips it until a
	/// material is added.
	/// </summary>
	public CharacterItemMaterialObject 
		materialWood = new CharacterItemMaterialObject(){ Quantity=0 },
		materialBronze = new CharacterItemMaterialObject(){ Quantity=0 },
		materialIron = new CharacterItemMaterialObject(){ Quantity=0 },
		materialSilver = new CharacterItemMaterialObject(){ Quantity=0 },
		materialSapphire = new CharacterItemMaterialObject(){ Quantity=0 };

	// Non-null while a craft request is running, so a second press does not send the materials again.
	private WWW www;

	public void AddMaterial (CharacterItemMaterialObject characterItemMaterialObject){
		// The material id picks which slot is replaced. An id outside the five cases replaces
		// nothing, but the score is still recomputed.
		switch ((GameObjectUtil.ID_MATERIAL)characterItemMaterialObject.ItemMaterialObject.ItemObject.Id) {
		case GameObjectUtil.ID_MATERIAL.WOOD:
			materialWood = characterItemMaterialObject.Clone();
			break;
		case GameObjectUtil.ID_MATERIAL.BRONZE:
			materialBronze = characterItemMaterialObject.Clone();
			break;
		case GameObjectUtil.ID_MATERIAL.IRON:
			materialIron = characterItemMaterialObject.Clone();
			break;
		case GameObjectUtil.ID_MATERIAL.SILVER:
			materialSilver = characterItemMaterialObject.Clone();
			break;
		case GameObjectUtil.ID_MATERIAL.SAPPHIRE:
			materialSapphire = characterItemMaterialObject.Clone();
			break;
		}
		ComputePowerCraft ();
	}

	private void ComputePowerCraft(){
		int score = GameObjectUtil.GetComputeCraft (materialWood, materialBronze, materialIron, materialSilver, materialSapphire);
		// The score drives both the gauge and the label, and ClickCraft later parses this label,
		// so it must stay a plain integer.
		imagePowerActual.fillAmount = GameObjectUtil.GetCalculationCraft (score);
		textCraftPower.text = score.ToString ();
	}

	public void ClickCraft(){
		// The label is parsed rather than a stored score, so the check sees either the last
		// ComputePowerCraft result or the "0" written after a successful craft.
		if (int.Parse (textCraftPower.text) > 0 && www == null) {
			StartCoroutine ("CraftCoroutine");
		}
	}

	private IEnumerator CraftCoroutine(){

		www = new CharacterProfessionObjectWebservice ().Craft(AppManager.instance.UserId, AppManager.instance.CharacterObject.Id,
				AppManager.instance.UserId, AppManager.instance.CharacterObject.Id, PopulateListMaterials() );

		yield return www;
		// www is cleared right after its text is read, so a craft that fails or returns an error
		// can be tried again.
		POSTWebserviceObject postWebserviceObject = GameObjectUtil.GetPOSTWebserviceObjectDeserialize(www.text);
		www = null;
		if(postWebserviceObject == null){
			AppManager.instance.ShowMessage(panelMain, MessagesUtil.FAIL_CONNECT_SERVER);
		} else if(postWebserviceObject.Error){
			AppManager.instance.ShowMessage(panelMain, postWebserviceObject.Message);
		} else {
            Camera.main.gameObject.GetComponent<CraftScript>().UpdateCraftScene();
			GameObject newPanel = Instantiate(panelStatsItemEquipmentCraftedPrefab);
			newPanel.GetComponent<PanelStatsItemEquipmentCraftedPrefabScript>().experience = postWebserviceObject.Exp;
			newPanel.GetComponent<PanelStatsItemEquipmentCraftedPrefabScript>().characterItemEquipmentObject = postWebserviceObject.CharacterItemEquipmentObject;
			newPanel.GetComponent<RectTransform>().SetParent(panelMain.transform, false);
			// After a successful craft the gauge and the material slots are reset.
			imagePowerActual.fillAmount = 0;
			textCraftPower.text = "0";
			materialWood = new CharacterItemMaterialObject(){ Quantity=0 };
			materialBronze = new CharacterItemMaterialObject(){ Quantity=0 };
			materialIron = new CharacterItemMaterialObject(){ Quantity=0 };
			materialSilver = new CharacterItemMaterialObject(){ Quantity=0 };
			materialSapphire = new CharacterItemMaterialObject(){ Quantity=0 };
		}
	}

	/// <summary>
	/// Only slots that are non-null and have a positive quantity are sent, always in the order
	/// wood, bronze, iron, silver, sapphire. With every slot empty, the list is empty.
	/// </summary>
	private List<CharacterItemMaterialObject> PopulateListMaterials(){
		List<CharacterItemMaterialObject> materials = new List<CharacterItemMaterialObject> ();
		if (materialWood != null && materialWood.Quantity > 0) {
			materials.Add(materialWood);
		}
		if (materialBronze != null && materialBronze.Quantity > 0) {
			materials.Add(materialBronze);
		}
		if (materialIron != null && materialIron.Quantity > 0) {
			materials.Add(materialIron);
		}
		if (materialSilver != null && materialSilver.Quantity > 0) {
			materials.Add(materialSilver);
		}
		if (materialSapphire != null && materialSapphire.Quantity > 0) {
			materials.Add(materialSapphire);
		}
		return materials;
	}
}
