/*
 * Destroys its own game object whenever destroyEvent is invoked on it.
 */
using UnityEngine;

public class Dust_DestroyEvent : MonoBehaviour {

	// Destroy the Object
	public void destroyEvent () {
		Destroy(gameObject);
	}
}
