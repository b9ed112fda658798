/*
 * Holds one entry's id, name, two separate int vote counts and a finished flag. Each value sits in
 * a private field marked [SerializeField], so Unity's serializer can read and write it, and is
 * reached through a get/set property that stores any value unchecked.
 */
using UnityEngine;

public class ActObject
{	
    [SerializeField]
    int id;
    [SerializeField]
    string name;
    [SerializeField]
    int vote1;
    [SerializeField]
    int vote2;
    [SerializeField]
    bool finished;

    public int Id {
        get {
            return id;
        }

        set {
            id = value;
        }
    }

    public string Name {
        get {
            return name;
        }

        set {
            name = value;
        }
    }

    public int Vote1 {
        get {
            return vote1;
        }

        set {
            vote1 = value;
        }
    }

    public int Vote2 {
        get {
            return vote2;
        }

        set {
            vote2 = value;
        }
    }

    public bool Finished {
        get {
            return finished;
        }

        set {
            finished = value;
        }
    }
}
