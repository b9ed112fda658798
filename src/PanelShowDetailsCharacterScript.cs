/*
 * Shows another player's character from the ranking: its name, level, attributes, rank, equipment
 * and card, with buttons to attack it or write it a message. Start fills the labels from
 * characterObject and rankingObject, which the spawner must set. It then builds one equipment slot
 * per type, plus a card panel when there is a card. ClickAttackPlayer runs the attack request as a
 * coroutine, and the _www field marks a request in flight. MessageClick opens the write-message
 * panel under the PanelMain object found in Start, so Start must run before it.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class PanelShowDetailsCharacterScript : MonoBehaviour {

	public GameObject panelEquipmentItemPrefab;
	public GameObject panelCardItemPrefab;
	public GameObject panelEquipments;
	public GameObject panelWriteMessagePrefab;

	public Text textNameCharacter;
	public Text textCharacterLevel;
	public Text textCharacterGender;
	public Text textCharacterRace;
	public Text textCharacterClass;
	public Text textCharacterProfession;
	public Text textCharacterRanking;
	public Text textCharacterScore;
	public Text textStrengthValue;
	public Text textAgilityValue;
	public Text textIntelligenceValue;
	public Text textHpValue;
	public Text textDamageValue;
	public Text textArmorValue;
	public Text textMagicArmorValue;
	public Text textEvadeValue;
	public Text textCriticalChanceValue;
	public Text textCriticalMultiplierValue;
	public Text textBlockChanceValue;
	public Text textCharacterDesc;
	public Button buttonAttack;
	public CharacterObject characterObject;
	public List<CharacterItemEquipmentObject> characterItemEquipmentObjects;
	public CharacterItemCardObject characterItemCardObject;
	public RankingObject rankingObject;

	private GameObject _canvas;
	private GameObject _panelMain;
	private WWW _www;

	void Start () {

		// The button is hidden only when both the user and the character match the signed-in ones,
		// so the signed-in user's other characters keep the attack button.
		if (rankingObject.UserId == AppManager.instance.UserId 
		    && characterObject.Id == AppManager.instance.CharacterObject.Id) {
			buttonAttack.gameObject.SetActive(false);
		}

		_canvas = GameObject.FindWithTag("TagCanvas");
		_panelMain = GameObject.Find("PanelMain");
		textNameCharacter.text = characterObject.Name;
		textCharacterLevel.text = "Level " + characterObject.Level;
		textCharacterGender.text = "Gender: " + characterObject.GenderObject.Name;
		textCharacterRace.text = "Race: " + characterObject.RaceObject.Name;
		textCharacterClass.text = "Class: " + characterObject.ClassObject.Name;
		textCharacterProfession.text = "Profession: " + characterObject.CharacterProfessionObject.ProfessionObject.Name;
		textCharacterRanking.text = "Ranking: " + rankingObject.Rank + "º";
		textCharacterScore.text = "Score: " + rankingObject.Score;
		textStrengthValue.text = "" + characterObject.Strength;
		textAgilityValue.text = "" + characterObject.Agility;
		textIntelligenceValue.text = "" + characterObject.Intelligence;
		textHpValue.text = "" + characterObject.Hp;
		textDamageValue.text = "" + characterObject.Dmg;
		textArmorValue.text = "" + characterObject.Armor;
		textMagicArmorValue.text = "" + characterObject.MagicArmor;
		textEvadeValue.text = "" + characterObject.EvadeChance + "%";
		textCriticalChanceValue.text = "" + characterObject.CriticalChance + "%";
		textCriticalMultiplierValue.text = "x" + characterObject.CriticalMultiplier;
		textBlockChanceValue.text = "" + characterObject.BlockChance + "%";
		textCharacterDesc.text = characterObject.Description;

		GameObject panelItem = null;
		CharacterItemEquipmentObject characterItemEquipmentObject = null;
		// A null list is replaced with an empty one, so the loop below still builds a slot for
		// every equipment type.
		if (characterItemEquipmentObjects == null) {
			characterItemEquipmentObjects = new List<CharacterItemEquipmentObject>();
		}

		int equipmentTypeId = 0;
		if (characterItemEquipmentObjects != null) {

			// Type ids run from 1 to TYPE_EQUIP_COUNT. For example, with a count of 3, i = 0 gives
			// type 1 and i = 2 gives type 3. Each slot gets the first item of its type, and Find
			// passes on null when the character has none of that type.
			for (int i = 0; i < GameObjectUtil.TYPE_EQUIP_COUNT; i++) {

				equipmentTypeId = i + 1;
				panelItem = Instantiate(panelEquipmentItemPrefab);
				characterItemEquipmentObject = characterItemEquipmentObjects.Find(c => c.ItemEquipmentObject.EquipmentTypeObject.Id == equipmentTypeId);
				panelItem.GetComponent<PanelInventoryItemScript>().characterItemEquipmentObject = characterItemEquipmentObject;
				panelItem.GetComponent<PanelInventoryItemScript>().equipmentTypeId = equipmentTypeId;
				panelItem.GetComponent<PanelInventoryItemScript>().fromScreen = GameObjectUtil.FROM_SCREEN.PVP;
				// With worldPositionStays false, the panel keeps the prefab's local layout inside
				// panelEquipments instead of its world position.
				panelItem.GetComponent<RectTransform>().SetParent(panelEquipments.transform, false);
			}

		}

		// SetParent appends the card panel as the last child, so it appears after all the
		// equipment slots.
		if (characterItemCardObject != null) {
			
			panelItem = Instantiate(panelCardItemPrefab);
			panelItem.GetComponent<PanelInventoryCardItemPrefabScript>().quantity = characterItemCardObject.Quantity;
			panelItem.GetComponent<PanelInventoryCardItemPrefabScript>().characterItemCardObject = characterItemCardObject;
			panelItem.GetComponent<PanelInventoryCardItemPrefabScript>().fromScreen = GameObjectUtil.FROM_SCREEN.PVP;
			panelItem.GetComponent<RectTransform>().SetParent(panelEquipments.transform, false);
		}

	}

	public void ClickReturn () {
		// Destroying the GameObject also ends any coroutine this component is running.
		Destroy(this.gameObject);
	}

	public void ClickAttackPlayer () {
		
		// _www is non-null only while a request runs, so clicks during it start nothing. The
		// coroutine is started by its name string, so renaming the method means changing this
		// string too.
		if (_www == null) {
			StopAllCoroutines();
			StartCoroutine("AttackplayerCoroutine");
		}

	}

	/// <summary>
	/// Posts the target character and its owner to the server. On success it loads the battle
	/// scene; on error it stops the loading animation and shows the server message, or the
	/// connection failure.
	/// </summary>
	private IEnumerator AttackplayerCoroutine () {

		AppManager.instance.StartLoadingAnimation(_canvas);

		POSTWebserviceObject postWebserviceObject = new POSTWebserviceObject{
			TargetCharacterObject = new CharacterObject { Id = characterObject.Id },
			TargetUserObject = new UserObject { Id = rankingObject.UserId }
		};

		// The request carries only ids: the target character's id and its owner's user id from
		// rankingObject.
		_www = new RankingObjectWebservice().Attack(postWebserviceObject);

		yield return _www;

		BattleObject battleObject = (BattleObject) JsonSerializer.Deserialize(typeof(BattleObject), _www.text);
		// _www is cleared right after the response is read and before the error check, so a failed
		// attack lets the button send a new request.
		_www = null;

		if (battleObject == null || battleObject.Error) {
			AppManager.instance.StopLoadingAnimation();
			AppManager.instance.ShowMessage(_canvas, battleObject == null ? MessagesUtil.FAIL_CONNECT_SERVER : battleObject.Message);
		} else {
			SceneUtil.LoadBattleScene(battleObject, GameObjectUtil.FROM_SCREEN.PVP);
		}

	}

	/// <summary>
	/// The sender fields are filled with the displayed character's name and id.
	/// </summary>
	public void MessageClick () {
		GameObject panelWriteMessage = Instantiate(panelWriteMessagePrefab);
		CharacterMessageObject characterMessageObject = new CharacterMessageObject ();
		characterMessageObject.CharacterNameSender = characterObject.Name;
		characterMessageObject.CharacterIdSender = characterObject.Id;
		panelWriteMessage.GetComponent<PanelWriteMessagePrefabScript>().characterMessageObject = characterMessageObject;
		panelWriteMessage.GetComponent<RectTransform>().SetParent(_panelMain.transform, false);
	}

}
