/*
 * Fills one quest row of the achievements list with the quest id, name and completion count, or
 * shows question marks when no record was assigned.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Panel achievements item quest prefab script.
/// </summary>
public class PanelAchievementsItemQuestPrefabScript : MonoBehaviour {

    #region Attributes

    [HideInInspector]
    public CharacterAchievementQuestObject characterAchievementQuestObject;
    public Text textDesAchievement;
    public Text TextCount;

    #endregion

    #region Methods

    /// <summary>
    /// Start this instance.
    /// </summary>
    void Start() {
        if (characterAchievementQuestObject != null) {
            textDesAchievement.text = characterAchievementQuestObject.QuestObject.Id + " - " + characterAchievementQuestObject.QuestObject.Name;
            TextCount.text = "Done: " + characterAchievementQuestObject.Victory.ToString();
        } else {
            // The achievements panel assigns null for quests the character has no record for, so
            // both labels are masked instead.
            textDesAchievement.text = "?   ?   ?   ?   ?";
            TextCount.text = "?   ?   ?   ?   ?";

        }
    }

    #endregion
}
