/*
 * Handles menu buttons: one returns to the character profile scene, and the others each spawn a
 * new achievements panel, set its type and attach it under panelMain.
 */
using UnityEngine;

public class AchievementsScript : MonoBehaviour {
	
	public GameObject panelAchievementsPrefab;
	public GameObject panelMain;
	
	public AchievementsScript () {}
	
	public void ClickMenu () {
		SceneUtil.LoadCharacterProfileScene (true);
	}
	
	public void ClickEnemies () {
		GameObject panelAchievements = Instantiate (panelAchievementsPrefab);
		// The prefab's root needs PanelAchievementsPrefabScript; otherwise GetComponent returns
		// null and this line throws.
		panelAchievements.GetComponent<PanelAchievementsPrefabScript> ().typeAchievement = GameObjectUtil.TYPE_ACHIEVEMENT.ENEMIES;
		GameObjectUtil.SetParent (panelAchievements, panelMain);
	}
	
	public void ClickQuests () {
		GameObject panelAchievements = Instantiate (panelAchievementsPrefab);
		panelAchievements.GetComponent<PanelAchievementsPrefabScript> ().typeAchievement = GameObjectUtil.TYPE_ACHIEVEMENT.QUESTS;
		GameObjectUtil.SetParent (panelAchievements, panelMain);
	}
}
