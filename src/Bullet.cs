/*
 * Moves a projectile in a straight line at a fixed angle, one step per Move call. Once piercing is
 * switched on, it keeps a list of the targets it has passed through so callers can check and count
 * them.
 */
using UnityEngine;
using System.Collections.Generic;

public class Bullet : Projectile {
	bool _piercing;
	List<ITarget> piercedTargetList;

	public void Initialize(Hero source, float angle, float speed) {
		_source = source;
		this.speed = speed;
		_piercing = false;
		// vx and vy form a unit direction that Move scales by speed, so angle 0 moves the bullet
		// right by speed each step.
		vx = Mathf.Cos(angle);
		vy = Mathf.Sin(angle);

		float degree = angle * 180 / Mathf.PI;
		transform.rotation = Quaternion.Euler(new Vector3(0, 0, degree));
	}

	public override void Move() {
		transform.position += new Vector3(vx * speed, vy * speed);
	}

	public void ActivatePiercing() {
		_piercing = true;
		piercedTargetList = new List<ITarget>();
	}

	public bool IsPierced(ITarget target) {
		// Requires ActivatePiercing first, because the list is created only there.
		return piercedTargetList.Contains(target);
	}

	public void Pierce(ITarget target) {
		piercedTargetList.Add(target);
	}

	public bool piercing {get{return _piercing;}}
	public int pierceCount {get{return piercedTargetList.Count;}}
}
