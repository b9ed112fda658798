using UnityEngine;

public class AchievementsScript : MonoBehaviour {
	
	public GameObject panelAchievementsPrefab;
	public GameObject panelMain;
	
	public AchievementsScript () {}
	
	public void ClickMenu () {
		SceneUtil.LoadCharacterProfileScene (true);
	}
	
	public void ClickEnemies () {
		GameObject g = Instantiate (panelAchievementsPrefab);
		g.GetComponent<PanelAchievementsPrefabScript> ().typeAchievement = GameObjectUtil.TYPE_ACHIEVEMENT.ENEMIES;
		GameObjectUtil.SetParent (g, panelMain);
	}
	
	public void ClickQuests () {
		GameObject g = Instantiate (panelAchievementsPrefab);
		g.GetComponent<PanelAchievementsPrefabScript> ().typeAchievement = GameObjectUtil.TYPE_ACHIEVEMENT.QUESTS;
		GameObjectUtil.SetParent (g, panelMain);
	}
}
