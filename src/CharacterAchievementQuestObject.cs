/*
 * Pairs a QuestObject with an int Victory count, each in a private [SerializeField] field behind
 * an unchecked get/set property.
 */
using UnityEngine;

public class CharacterAchievementQuestObject
{	
    [SerializeField]
    QuestObject questObject;
    [SerializeField]
    int victory;

    public QuestObject QuestObject {
        get {
            return questObject;
        }

        set {
            questObject = value;
        }
    }

    public int Victory {
        get {
            return victory;
        }

        set {
            victory = value;
        }
    }
}
