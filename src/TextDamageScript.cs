/*
 * Removes its GameObject one second after it starts, using a coroutine that waits timeToDestroy
 * seconds and then calls Destroy.
 */
using UnityEngine;
using System.Collections;

public class TextDamageScript : MonoBehaviour
{
	private Coroutine autoDestroyCoroutine;
	/// <summary>
	/// WaitForSeconds uses scaled game time, so a change to Time.timeScale stretches or shortens
	/// the one second.
	/// </summary>
	private float timeToDestroy = 1f;

	void Start ()
	{
		if (autoDestroyCoroutine != null) {
			StopCoroutine ("AutoDestroy");
		}
		
		autoDestroyCoroutine = StartCoroutine ("AutoDestroy");
	}
	
	private IEnumerator AutoDestroy ()
	{
		yield return new WaitForSeconds (timeToDestroy);
		Destroy (gameObject);
	}
}
