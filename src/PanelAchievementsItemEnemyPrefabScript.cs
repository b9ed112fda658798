/*
 * Fills one enemy row of the achievements list from an assigned enemy achievement record, or shows
 * a row of question marks when no record was assigned.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Panel achievements item enemy prefab script.
/// </summary>
public class PanelAchievementsItemEnemyPrefabScript : MonoBehaviour {

    #region Attributes

    /// <summary>
    /// The character achievement enemy object.
    /// </summary>
    [HideInInspector]
    public CharacterAchievementEnemyObject characterAchievementEnemyObject;
    /// <summary>
    /// Three labels: the enemy name, the kill count, and the experience line, which reuses the same
    /// Victory value.
    /// </summary>
    public Text textDesAchievement, TextCount, TextBuff;

    #endregion

    #region Methods

    /// <summary>
    /// Start this instance.
    /// </summary>
    void Start() {
        if (characterAchievementEnemyObject != null) {
            textDesAchievement.text = characterAchievementEnemyObject.EnemyObject.Name;
            TextCount.text = "Kill: " + characterAchievementEnemyObject.Victory.ToString();
            TextBuff.text = "You get " + characterAchievementEnemyObject.Victory + " points experience in quests";
        } else {
            // The achievements panel assigns null when the character has no record for this enemy,
            // so all three labels are masked.
            textDesAchievement.text = "?   ?   ?   ?   ?";
            TextCount.text = "?   ?   ?   ?   ?";
            TextBuff.text = "?   ?   ?   ?   ?";

        }
    }

    #endregion
}
