/*
 * Waits four seconds after the scene starts, then loads the login scene.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class SplashScript : MonoBehaviour
{
    void Start()
    {
        StartCoroutine("SplashTransition");
    }

    IEnumerator SplashTransition()
    {
        yield return new WaitForSeconds(4);
        SceneUtil.LoadLoginScene();
    }
}
