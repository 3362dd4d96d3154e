/*
 * A shot's shared state: its source hero, its speed and the x and y parts of its velocity.
 */
using UnityEngine;

public abstract class Projectile : MonoBehaviour {
	protected Hero _source;
	protected float speed;
	protected float vx;
	protected float vy;

	public abstract void Move();
}
