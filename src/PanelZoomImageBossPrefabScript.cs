/*
 * Shows a boss image in a zoom panel. SetImageBoss stores the sprite, Start places it on the
 * Image, and ReturnClick destroys the panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class PanelZoomImageBossPrefabScript : MonoBehaviour {
	public Image ImageBoss;
	private Sprite imageBoss;
	// Use this for initialization
	void Start () {
		ImageBoss.sprite = imageBoss;
	}

	public void SetImageBoss(Sprite image) {
		imageBoss = image;
	}

	public void ReturnClick() {
		Destroy (gameObject);
	}
}
