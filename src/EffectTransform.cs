/*
 * Fades its object in over 0.3 seconds, starts a 2.5 second fade-out after 2 seconds, then
 * destroys the object.
 */
using UnityEngine;
using System.Collections;

public class EffectTransform : MonoBehaviour {
	void Start() {
		Tween.FadeFrom(gameObject, 0, 0.3f);
		Invoke("FadeOut", 2f);
	}

	void FadeOut() {
		Tween.FadeTo(gameObject, new Hashtable {
			{"alpha", 0},
			{"time", 2.5f},
			{"oncomplete", "OnComplete"}
		});
	}

	void OnComplete() {
		Destroy(gameObject);
	}
}
