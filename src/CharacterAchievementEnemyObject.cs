/*
 * Pairs an EnemyObject with an int Victory count, each in a private [SerializeField] field behind
 * an unchecked get/set property.
 */
using UnityEngine;

public class CharacterAchievementEnemyObject
{	
    [SerializeField]
    EnemyObject enemyObject;
    [SerializeField]
    int victory;

    public EnemyObject EnemyObject {
        get {
            return enemyObject;
        }

        set {
            enemyObject = value;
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
