/*
 * Declares a MonoBehaviour named characterObject with no members, so it adds no behaviour to a
 * GameObject.
 */
using UnityEngine;

public class characterObject : MonoBehaviour 
{
}
