/*
 * Drives one enemy on screen. Initialize loads its animation and stats by id. Move shifts it left
 * toward goalX, while hits, heals, stuns, stops and haste change its hp and motion. Timed
 * behaviour such as casting, hiding and the end of each status runs through Invoke, and OnDestroy
 * cancels those pending calls. Death and finished casts are reported through the onDead and onCast
 * events.
 */
using UnityEngine;
using System;

public class Enemy : MonoBehaviour, ITarget {
	public event Action<Enemy> onDead;
	public event Action<Enemy> onCast;

	[SerializeField]
	Id _id;
	[SerializeField]
	LWFObject lwf;
	[SerializeField]
	Bar hpBar;
	[SerializeField]
	GameObject effectStopPrefab;
	State _state;
	Rect _hitArea;
	/// <summary>
	/// Indexed in EnemyStatus.Status order, as the properties at the end read it: 0 is max hp, 1
	/// damage, 2 speed and 3 gold.
	/// </summary>
	float[] statusValues;
	int hp;
	bool isFlying;
	bool isImmune;
	bool isEffectImmune;
	bool isHaste;
	bool isStopped;
	bool isStunned;
	int curveDirection;
	float curveSpeed;
	float curveVelocity;
	float curveLimit;
	float goalX;
	float escalatingTime;
	Vector3 movement;
	Vector3 hitAreaPositioning;
	Vector3 hitPointPositioning;

	public enum Id {
		ZombieBoy,
		ZombieGirl,
		Defender,
		Flyer,
		Summoner,
		Giant,
		Wolf,
		Adult,
		Child,
		MegaBoy,
		MegaGirl,
		MegaDefender,
		MegaFlyer,
		Healer,
		Artist,
		GigaFlyer,
		MegaGiant,
		Crawler,
		GigaGiant,
		Hacker,
		Ghoul
	}
	
	public enum State {
		Move,
		Run,
		Transform,
		Cast
	}

	public const int TotalEnemies = 21;

	public void Initialize(Id id) {
		_id = id;
		// Animation names are 1-based, so ZombieBoy loads enemy 1 and Ghoul loads enemy 21.
		lwf.GetComponent<LWFLoader>().Load("enemy " + ((int)id+1));
		state = State.Move;
		_hitArea = new Rect(transform.position, EnemyStatus.GetSize(id));
		hpBar.transform.position = new Vector3(hpBar.transform.position.x, transform.position.y + _hitArea.height + .1f);

		statusValues = new float[4];
		for(int i = 0 ; i < 4 ; i++)
			statusValues[i] = EnemyStatus.GetStatusValue(id, (EnemyStatus.Status)i);

		hp = maxHp;
		isFlying = EnemyStatus.IsFlying(id);
		isImmune = false;
		isEffectImmune = (id == Id.Defender || id == Id.MegaDefender || id == Id.Crawler);
		isHaste = false;

		// Flyers go on to the left screen edge, while ground enemies stop 2 units short of it,
		// which is the same line where targetable turns false.
		goalX = (isFlying) ? -MainCamera.GetHalfWidth() : -MainCamera.GetHalfWidth() + 2;
		escalatingTime = 0;
		// speed is randomized on each read, so reading it once here fixes this enemy's pace;
		// OnSpeedUpEnd rolls a new pace.
		movement = new Vector3(speed * MainCamera.GetWidthScale(), 0, 0);
		// Centres the hit area horizontally on the transform with its bottom edge at the
		// transform, and puts the hit point halfway up.
		hitAreaPositioning = new Vector3(-_hitArea.width/2, 0);
		hitPointPositioning = new Vector3(0, _hitArea.height/2);

		switch(id) {
		case Id.Summoner:
			float summonTime = Random.GetFloat(8, 16);
			Invoke("OnCast", summonTime);
			break;
		case Id.Healer:
			float healTime = Random.GetFloat(6, 12);
			Invoke("OnCast", healTime);
			break;
		case Id.Artist:
			// Artist starts hidden, then alternates 5 seconds hidden with 5 to 10 seconds visible
			// through Hide and OnReveal.
			Hide();
			break;
		case Id.Hacker:
			float stunTime = Random.GetFloat(5, 10);
			Invoke("OnCast", stunTime);
			break;
		case Id.GigaFlyer:
			SetCurve(Random.GetDirection());
			curveSpeed = Random.GetFloat(0.04f, 0.06f);
			curveVelocity = curveDirection * curveSpeed;
			break;
		case Id.Ghoul:
			lwf.AddEventHandler("transformComplete", OnTransformComplete);
			break;
		}
	}

	void OnDestroy() {
		lwf.ClearEventHandler("castComplete");
		lwf.ClearEventHandler("transformComplete");
		CancelInvoke("Hide");
		CancelInvoke("OnReveal");
		CancelInvoke("OnCast");
		CancelInvoke("OnSpeedUpEnd");
		CancelInvoke("OnStunEnd");
		CancelInvoke("OnStopEnd");
	}

	public void Kill() {
		hp = 0;
		onDead(this);
	}

	public void Move() {
		if(isStopped || isStunned)
			return;
		if(id == Id.GigaFlyer) {
			// Velocity ramps by a tenth of curveSpeed per step toward the current direction. Once
			// it passes curveSpeed and the height passes curveLimit, the direction flips. Going
			// up, it turns above a limit between 3.4 and 4.0, then heads down to one between 1.5
			// and 2.1.
			movement.y = -curveVelocity;
			if((curveDirection == -1 && curveVelocity >= -curveSpeed) || (curveDirection == 1 && curveVelocity <= curveSpeed))
				curveVelocity += curveDirection * (curveSpeed/10);
			else if((curveDirection == -1 && transform.position.y < curveLimit) || (curveDirection == 1 && transform.position.y > curveLimit))
				SetCurve(curveDirection * -1);
		}
		transform.position -= movement;
	}

	public void SpeedUp(float multiplier, float time) {
		// Repeated haste only restarts the timer; the multiplier is applied once, so calls do not
		// compound.
		if(isHaste)
			CancelInvoke("OnSpeedUpEnd");
		else
			movement *= multiplier;
		isHaste = true;
		Invoke("OnSpeedUpEnd", time);
	}

	void SetCurve(int direction) {
		curveDirection = direction;
		if(curveDirection == -1)
			curveLimit = Random.GetFloat(1.5f, 2.1f);
		else
			curveLimit = Random.GetFloat(3.4f, 4.0f);
	}

	public void SetDepth(float depth) {
		// Greater depth gives a lower sort order, so depth 0.5 gives -50, and the hp bar draws one
		// above its enemy.
		int order = (int)(depth * -100);
		lwf.sortingOrder = order;
		hpBar.sortingOrder = order+1;
	}

	void Hide() {
		isImmune = true;
		SetAlpha(.5f);
		Invoke("OnReveal", 5);
	}

	void SetAlpha(float value) {
		lwf.SetAlphaMovie("_root.mc", value);
	}

	void SetTint(float r, float g, float b) {
		lwf.SetColorTransform(new LWF.ColorTransform(r, g, b, 1, 0, 0, 0, 0));
	}

	void OnCastComplete(LWF.Movie movie, LWF.Button button) {
		state = State.Move;
		onCast(this);
		lwf.ClearEventHandler("castComplete");
	}

	void OnCast() {
		if(!isStunned && !isStopped) {
			// A stunned or stopped enemy skips this cast but still schedules the next one.
			state = State.Cast;
			if(_id != Id.Hacker) Audio.PlaySfx("sfx enemy cast");
			lwf.AddEventHandler("castComplete", OnCastComplete);
		}

		// Each cast delays later ones by 3 more seconds, so a Healer's wait after its first cast
		// is 6 to 12 plus 3, and after its second cast plus 6.
		escalatingTime += 3;
		switch(id) {
		case Id.Summoner:
			float summonTime = Random.GetFloat(8, 16) + escalatingTime;
			Invoke("OnCast", summonTime);
			break;
		case Id.Healer:
			float healTime = Random.GetFloat(6, 12) + escalatingTime;
			Invoke("OnCast", healTime);
			break;
		case Id.Hacker:
			float stunTime = Random.GetFloat(5, 10) + escalatingTime;
			Invoke("OnCast", stunTime);
			break;
		}
	}

	void OnTransformComplete(LWF.Movie movie, LWF.Button button) {
		state = State.Run;
		// Entering Run multiplies the pace by 1.5 when the transform animation finishes.
		movement *= 1.5f;
		lwf.ClearEventHandler("transformComplete");
	}

	void OnStunEnd() {
		isStunned = false;
		if(!isStopped)
			lwf.PlayMovie("_root.mc", false);
	}

	void OnStopEnd() {
		isStopped = false;
		SetTint(1, 1, 1);
		if(!isStunned)
			lwf.PlayMovie("_root.mc", false);
	}

	void OnSpeedUpEnd() {
		isHaste = false;
		// Resets to a newly randomized base pace, which also drops the 1.5 run multiplier.
		movement = new Vector3(speed * MainCamera.GetWidthScale(), 0, 0);
	}

	void OnReveal() {
		isImmune = false;
		SetAlpha(1);
		Invoke("Hide", Random.GetFloat(5, 10));
	}

	public Id id {get{return _id;}}
	public State state {
		get{return _state;}
		set {
			if(_state != value) {
				_state = value;
				// The animation label is the state name in lower case, so Cast plays cast; setting
				// the same state again does not restart it.
				lwf.GotoAndPlayMovie("_root.mc", value.ToString().ToLower(), false);
			}
		}
	}
	public int maxHp {get{return (int)statusValues[0];}}
	public int damage {get{return (int)statusValues[1];}}
	public float speed {get{return statusValues[2] * Random.GetFloat(0.8f, 1.2f);}}
	public int gold {get{return (int)statusValues[3];}}
	public int bloodType {
		get {
			switch(id) {
			case Id.ZombieBoy:
			case Id.ZombieGirl:
			case Id.Defender:
			case Id.Summoner:
			case Id.Giant:
			case Id.Adult:
			case Id.Child:
				return Random.GetInteger(1, 2);
			case Id.Flyer:
				return Random.GetInteger(3, 4);
			case Id.Wolf:
				return Random.GetInteger(9, 10);

			case Id.MegaBoy:
			case Id.MegaGirl:
			case Id.MegaDefender:
			case Id.Healer:
			case Id.Artist:
			case Id.MegaGiant:
			case Id.Crawler:
			case Id.GigaGiant:
			case Id.Hacker:
			case Id.Ghoul:
				return Random.GetInteger(5, 6);
			case Id.MegaFlyer:
			case Id.GigaFlyer:
				return Random.GetInteger(7, 8);
			default:
				return 1;
			}
		}
	}
	public bool IsFlying() {return isFlying;}
	public bool IsEffectImmune() {return isEffectImmune;}
	public bool GoalReached() {return transform.position.x <= goalX;}
	public bool IsDead() {return hp <= 0;}
	public void IncreaseHp(int value) {
		hp += value;
		if(hp > maxHp)
			hp = maxHp;
		// The bar shows the fraction of hp left, so 30 of 120 hp gives 0.25.
		hpBar.value = (float)hp/maxHp;
	}
	public void ReduceHp(int value) {
		hp -= value;
		hpBar.value = (float)hp/maxHp;
		if(hp <= 0) {
			if(onDead != null)
				onDead(this);
			Audio.PlaySfx("sfx blood " + Random.GetInteger(1, 3));
		}
		else if(_id == Id.Defender || _id == Id.MegaDefender) {
			// A Defender leaves Move for Transform and loses effect immunity once hp falls to half
			// or below, using integer halving, so a max hp of 101 triggers at 50.
			if(state == State.Move && hp <= maxHp/2) {
				state = State.Transform;
				isEffectImmune = false;
				lwf.AddEventHandler("transformComplete", OnTransformComplete);
				if(_id == Id.Defender)
					Audio.PlaySfx("sfx enemy shield break 1");
				else
					Audio.PlaySfx("sfx enemy shield break 2");
			}
		}
	}
	public void Stun(float duration) {
		if(isStunned)
			CancelInvoke("OnStunEnd");
		isStunned = true;
		// Stun and stop both freeze the animation and block Move and casting, and a repeated call
		// restarts the timer with the new duration.
		lwf.StopMovie("_root.mc", false);
		Invoke("OnStunEnd", duration);
	}
	public void Stop(float duration) {
		if(isStopped)
			CancelInvoke("OnStopEnd");
		isStopped = true;
		SetTint(.8f, .4f, 1);
		lwf.StopMovie("_root.mc", false);
		Invoke("OnStopEnd", duration);
	}
	public bool IsStopped() {return isStopped;}
	public bool IsStunned() {return isStunned;}
	/// <summary>
	/// Hidden Artists, and enemies less than 2 units from the left edge, cannot be targeted.
	/// </summary>
	public bool targetable {get{return transform.position.x >= -MainCamera.GetHalfWidth() + 2 && !isImmune;}}
	public Rect hitArea {
		get {
			_hitArea.position = transform.position + hitAreaPositioning;
			return _hitArea;
		}
	}
	public Vector2 hitPoint {get{return transform.position + hitPointPositioning;}}
	public Vector2 position {get{return transform.position;}}
}
