using UnityEngine;

/// <summary>
/// The hp bar: value goes from 0 to 1; drawing it is the engine's.
/// </summary>
public class Bar : MonoBehaviour {
	public float value = 1;
	public int sortingOrder;
}
