/*
 * Ids of the three heroes, used to index HeroStatus.
 */
using UnityEngine;

public class Hero : MonoBehaviour {
	public enum Id {
		Gunner,
		Sniper,
		Rocketeer
	}
}
