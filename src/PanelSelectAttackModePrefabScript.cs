/*
 * Lets the player attack a boss with gold or with crystal, showing each price and a countdown
 * until that option opens. SetBossObject must be called before Start, and SetCharacterBossObject
 * too when the character has a cooldown record. Without that record, both options show as
 * available at once and the prices come from the boss itself. Each attack posts to the boss
 * webservice under a loading animation, then either loads the battle scene or shows a message.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class PanelSelectAttackModePrefabScript : MonoBehaviour {
	public Text textTimeLeftAttackWithGold;
	public Text textTimeLeftAttackWithCrystal;
	public Text textPriceGold;
	public Text textPriceCrystal;
	public Image backGround;
	/// <summary>
	/// Milliseconds left on each cooldown; the countdown coroutines lower these values.
	/// </summary>
	float timeLeftWithGold;
	float timeLeftWithCrystal;
	CharacterBossObject characterBossObject;
	BossObject bossObject;
	private WWW www;
	private GameObject _canvas;
	// Use this for initialization
	void Start () {
		_canvas = GameObject.FindWithTag("TagCanvas");
		backGround.sprite = AppManager.instance.bossObjectDatabase.Get(bossObject.Id).ImageBoss;
		if (characterBossObject != null) {
			// Cooldowns are stored as Unix epoch milliseconds, so the difference is milliseconds
			// left. A value already in the past gives zero or less, and "You can attack" shows at once.
			timeLeftWithGold = (float)(characterBossObject.TimeToAttackGold - (System.DateTime.UtcNow - new System.DateTime (1970, 1, 1)).TotalMilliseconds);
			timeLeftWithCrystal = (float)(characterBossObject.TimeToAttackCrystal - (System.DateTime.UtcNow - new System.DateTime (1970, 1, 1)).TotalMilliseconds);
			StartCoroutine ("UpdateTimeLeftAttackWithGold");
			StartCoroutine ("UpdateTimeLeftAttackWithCrystal");

			textPriceGold.text = characterBossObject.BossObject.GoldCost.ToString ();
			textPriceCrystal.text = characterBossObject.BossObject.CrystalCost.ToString ();
		} else {
			textPriceGold.text = bossObject.GoldCost.ToString ();
			textPriceCrystal.text = bossObject.CrystalCost.ToString ();
			textTimeLeftAttackWithGold.text = "You can attack";
			textTimeLeftAttackWithCrystal.text = "You can attack";
		}
	}

	private IEnumerator UpdateTimeLeftAttackWithGold() {
		while(true) {
			// Each pass shows the time left, subtracts 1000 ms and waits one second. Starting from
			// 2500 it shows 2500, then 1500, then 500, and the fourth pass ends the loop.
			if (timeLeftWithGold <= 0) {
				break;
			}
			textTimeLeftAttackWithGold.text = TimeUtil.GetStringFormat_HOUR(timeLeftWithGold);
			timeLeftWithGold = timeLeftWithGold - 1000;
			yield return new WaitForSeconds(1);
		}
		textTimeLeftAttackWithGold.text = "You can attack";
	}

	/// <summary>
	/// Same countdown as the gold one, run as its own coroutine so the two timers tick
	/// independently.
	/// </summary>
	private IEnumerator UpdateTimeLeftAttackWithCrystal() {
		while(true) {
			if (timeLeftWithCrystal <= 0) {
				break;
			}
			textTimeLeftAttackWithCrystal.text = TimeUtil.GetStringFormat_HOUR(timeLeftWithCrystal);
			timeLeftWithCrystal = timeLeftWithCrystal - 1000;
			yield return new WaitForSeconds(1);
		}
		textTimeLeftAttackWithCrystal.text = "You can attack";
	}

	public void SetCharacterBossObject(CharacterBossObject characterBossObject) {
		this.characterBossObject = characterBossObject;
	}

	public void SetBossObject(BossObject bossObject) {
		this.bossObject = bossObject;
	}

	// www is non-null while a request is pending, so a second tap sends no second attack.
	public void AttackWithGold() {
		if (www == null) {
			StartCoroutine(AttackBossCoroutine(true));
		}
	}

	public void AttackWithCrystal() {
		if (www == null) {
			StartCoroutine(AttackBossCoroutine(false));
		}
	}

	private IEnumerator AttackBossCoroutine(bool isWithGold){
		AppManager.instance.StartLoadingAnimation(_canvas);
		// isWithGold picks the currency; only the boss id and that flag are sent.
		www = new CharacterBossObjectWebservice().Attack(bossObject.Id, isWithGold);
		yield return www;
		BattleObject battleObject = (BattleObject)JsonSerializer.Deserialize(typeof(BattleObject), www.text);
		// Clearing the request lets the finished response be collected and the buttons attack again.
		www = null;
		if(battleObject == null){
			AppManager.instance.StopLoadingAnimation();
			AppManager.instance.ShowMessage (_canvas, MessagesUtil.FAIL_CONNECT_SERVER);
		} else if(battleObject.Error){
			AppManager.instance.StopLoadingAnimation();
			AppManager.instance.ShowMessage (_canvas, battleObject.Message);
			
		} else {
			SceneUtil.LoadBattleScene(battleObject, GameObjectUtil.FROM_SCREEN.BOSS);
			AppManager.instance.StopLoadingAnimation();
		}
	}

	/// <summary>
	/// Destroying the panel also stops its countdown coroutines.
	/// </summary>
	public void ReturnClick() {
		Destroy (gameObject);
	}
}
