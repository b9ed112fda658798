/*
 * Shows one page of the PvP ranking and lets the player page up, page down or jump to a position.
 * Each request sends the current _ranking to the ranking webservice. Each reply updates
 * _lastRanking and _range, which bound the paging buttons and the position search. Start loads the
 * first page with the initial flag set. Every load stops the running coroutines first, so only the
 * latest request fills the list.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class PanelShowRankingListScript : MonoBehaviour {
	
	public GameObject contentShowRanking;
	public GameObject panelPvpCharacterPrefab;
	public GameObject panelPvpCharacterTopItemPrefab;
	public InputField inputFieldPositionSearch;

	/// <summary>
	/// _ranking is the position sent with each request. _lastRanking and _range stay zero until the
	/// first reply arrives.
	/// </summary>
	private int _ranking;
	private int _lastRanking;
	private int _range;
	private GameObject _canvas;
	/// <summary>
	/// True only until the first request, which Start sends.
	/// </summary>
	private bool _initial = true;

	void Start () {
		_canvas = GameObject.FindWithTag("TagCanvas");
		LoadListRanking();
	}

	public void ClickReturn () {
		Destroy(this.gameObject);
	}

	public void ClickSearchPlayerByPosition () {

		if (!string.IsNullOrEmpty(inputFieldPositionSearch.text)) {
			// Text that is not a whole number within int range is ignored.
			int position;
			if (int.TryParse(inputFieldPositionSearch.text, out position) && IsValidPosition(position)) {

				this._ranking = position;
				StopAllCoroutines();
				StartCoroutine(LoadPlayersListCoroutine());
			}
		}
	}

	/// <summary>
	/// Out-of-range input is clamped in the input field so the user can resubmit it, and false
	/// cancels the search.
	/// </summary>
	private bool IsValidPosition (int position) {
		
		if (position > _lastRanking) {
			inputFieldPositionSearch.text = _lastRanking.ToString();
			return false;
		}

		// For example, with _lastRanking 500, an input of 600 becomes "500" and 0 or a negative
		// position becomes "1".
		if (position <= 0) {
			inputFieldPositionSearch.text = "1";
			return false;
		}

		return true;
	}

	/// <summary>
	/// Moves one page up. For example, with _ranking 25 and _range 10, the next request asks for
	/// 15. Below 10 nothing is sent, so the position never drops under zero.
	/// </summary>
	public void ClickLoadMorePlayersToTop () {
		if (this._ranking >= _range) {
			this._ranking = _ranking - _range;
			StopAllCoroutines();
			StartCoroutine(LoadPlayersListCoroutine());
		}
	}

	/// <summary>
	/// Moves one page down while the new position stays within _lastRanking. For example, with
	/// _ranking 25 and _range 10, a _lastRanking of 40 sends 35, and a _lastRanking of 30 sends
	/// nothing.
	/// </summary>
	public void ClickLoadMorePlayersToBottom () {
		if ((_ranking + _range) <= _lastRanking) {
			this._ranking = _ranking + _range;
			StopAllCoroutines();
			StartCoroutine(LoadPlayersListCoroutine());
		}
	}

	/// <summary>
	/// Unlike LoadListRankingCoroutine, this keeps the requested position and does not recenter on
	/// the signed-in character. If the reply does not deserialize, the animation stops and the list
	/// stays as it was.
	/// </summary>
	private IEnumerator LoadPlayersListCoroutine () {
		
		AppManager.instance.StartLoadingAnimation(_canvas);

		WWW www = new RankingObjectWebservice().Get(false, this._ranking);
		yield return www;

		RankingListObject rankingListObject = (RankingListObject) JsonSerializer.Deserialize(typeof(RankingListObject), www.text);
		if (rankingListObject == null) {
			AppManager.instance.StopLoadingAnimation();
			yield break;
		}
		List<RankingObject> rankingObjects = rankingListObject.RankingObjects;
		this._lastRanking = rankingListObject.LastRanking;
		this._range = rankingListObject.Range;
		
		LoadListRankingItems(rankingObjects);
		AppManager.instance.StopLoadingAnimation();
	}

	private void LoadListRanking () {
		StopAllCoroutines();
		StartCoroutine(LoadListRankingCoroutine());
	}

	private IEnumerator LoadListRankingCoroutine () {

		AppManager.instance.StartLoadingAnimation(_canvas);

		WWW www = new RankingObjectWebservice().Get(_initial, this._ranking);
		// The flag is cleared as soon as the request is built, so any later load through this
		// method asks without it.
		_initial = false;
		yield return www;

		RankingListObject rankingListObject = (RankingListObject) JsonSerializer.Deserialize(typeof(RankingListObject), www.text);
		if (rankingListObject == null) {
			AppManager.instance.StopLoadingAnimation();
			yield break;
		}
		List<RankingObject> rankingObjects = rankingListObject.RankingObjects;
		this._lastRanking = rankingListObject.LastRanking;
		this._range = rankingListObject.Range;
		
		// Centers the list on the signed-in character's own rank; when that character is not in
		// the first page, the requested position stays.
		RankingObject himself = rankingObjects.Find(c => c.UserId == AppManager.instance.UserId && c.CharacterId == AppManager.instance.CharacterObject.Id);
		if (himself != null) {
			this._ranking = himself.Rank;
		}
		LoadListRankingItems(rankingObjects);
		AppManager.instance.StopLoadingAnimation();
	}
		
	/// <summary>
	/// Empties contentShowRanking, then adds one panel per entry in reply order. Ranks 1 to 3 use
	/// the top prefab and every other rank the regular one.
	/// </summary>
	private void LoadListRankingItems (List<RankingObject> rankingObjects) {

		GameObjectUtil.CleanItemsPanel(contentShowRanking);

		GameObject panelRanking = null;
		for (int i = 0; i < rankingObjects.Count; i++) {
			
			if (rankingObjects[i].Rank >= 1 && rankingObjects[i].Rank <= 3) {
				panelRanking = Instantiate(panelPvpCharacterTopItemPrefab);
				panelRanking.GetComponent<PanelPvpCharacterTopItemPrefabScript>().rankingObject = rankingObjects[i];
			} else {
				panelRanking = Instantiate(panelPvpCharacterPrefab);
				panelRanking.GetComponent<PanelPvpCharacterScript>().rankingObject = rankingObjects[i];
			}

			panelRanking.GetComponent<RectTransform>().SetParent(contentShowRanking.transform, false);
		}

		string rankingList = string.Empty;
		for (int i = 0; i < rankingObjects.Count; i++) {

			// Only entries ranked 10 or better go into the log text, one line each, such as "1º
			// Name / Score: 900".
			if(rankingObjects[i].Rank <= 10) {
				rankingList = rankingList + rankingObjects[i].Rank + "º " + rankingObjects[i].CharacterName + " / Score: " + rankingObjects[i].Score + "\n";
			}

		}

		Debug.Log(rankingList);

	}

}
