/*
 * Holds a character's stack of one ItemCardObject, with an int Quantity and an Equiped flag;
 * nothing checks that Quantity is positive while Equiped is set.
 */
using UnityEngine;

public class CharacterItemCardObject
{	
    [SerializeField]
    ItemCardObject itemCardObject;
    [SerializeField]
    int quantity;
    [SerializeField]
    bool equiped;

    public ItemCardObject ItemCardObject {
        get {
            return itemCardObject;
        }

        set {
            itemCardObject = value;
        }
    }

    public int Quantity {
        get {
            return quantity;
        }

        set {
            quantity = value;
        }
    }

    public bool Equiped {
        get {
            return equiped;
        }

        set {
            equiped = value;
        }
    }
}
