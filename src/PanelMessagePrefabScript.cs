/*
 * Shows a message panel that destroys its own GameObject five seconds after Start.
 */
using UnityEngine;
using System.Collections;

public class PanelMessagePrefabScript : MonoBehaviour {

    void Start() {
        StartCoroutine("DestroyHimSelfCoroutine");
    }

    IEnumerator DestroyHimSelfCoroutine() {
        yield return new WaitForSeconds(5f);

        Destroy(gameObject);
    }
}
