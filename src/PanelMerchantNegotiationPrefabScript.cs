/*
 * Declares a MonoBehaviour whose Start and Update bodies are empty, so it adds no behaviour to its
 * GameObject.
 */
using UnityEngine;

public class PanelMerchantNegotiationPrefabScript : MonoBehaviour 
{

	void Start ()
    {
	
	}
	
	void Update ()
    {
	
	}
}
