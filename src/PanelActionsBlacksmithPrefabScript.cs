using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds no behaviour; its lifecycle methods are empty.
/// </summary>
public class PanelActionsBlacksmithPrefabScript : MonoBehaviour {

    // Use this for initialization
    void Start ()
    {
    }

    // Update is called once per frame
    void Update ()
    {
    }
}
