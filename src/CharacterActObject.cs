/*
 * Links an ActObject with an int VoteOption; nothing here checks VoteOption against the two vote
 * counts ActObject carries, or updates those counts.
 */
using UnityEngine;

public class CharacterActObject
{	
    [SerializeField]
    private ActObject actObject;
    [SerializeField]
    private int voteOption;

    public ActObject ActObject {
        get {
            return actObject;
        }

        set {
            actObject = value;
        }
    }

    public int VoteOption {
        get {
            return voteOption;
        }

        set {
            voteOption = value;
        }
    }
}
