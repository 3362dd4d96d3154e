/*
 * xUnit tests of enemies, bullets and effects that build objects through Scene as the game does
 * and move the clock by hand with Engine.Advance. Results are read off the enemy, its LWFObject
 * and Bar, Tween.alpha and AudioSource.played. The clock, Camera.main and the played list are
 * static and shared by every test, so Spawn resets the camera and data and clears the sounds.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class BattleTests {
	/// <summary>
	/// Each Spawn overwrites lwf and bar, so they always belong to the latest enemy.
	/// </summary>
	LWFObject lwf;
	Bar bar;

	/// <summary>
	/// An enemy as a scene holds it, at the right edge of the default 16:9 camera, with sound on.
	/// </summary>
	Enemy Spawn(Enemy.Id id, float y = 0) {
		// A new camera restores the 16:9 aspect that a test may have changed.
		Scene.AddCamera();
		Data.New();
		Enemy enemy = Scene.AddEnemy(new Vector3(MainCamera.GetHalfWidth(), y), out lwf, out bar);
		enemy.Initialize(id);
		// The list is cleared after Initialize, so only sounds made during the test itself are
		// counted.
		AudioSource.played.Clear();
		return enemy;
	}

	/// <summary>
	/// Enemies walk left, so a forward step comes out positive.
	/// </summary>
	static float Step(Enemy enemy) {
		float x = enemy.position.x;
		enemy.Move();
		return x - enemy.position.x;
	}

	/// <summary>
	/// Polls in steps of .1 seconds and gives up near 60, so the result is only as exact as one
	/// step.
	/// </summary>
	static float WaitForCast(Enemy enemy) {
		float waited = 0;
		for(; enemy.state != Enemy.State.Cast && waited < 60; waited += .1f)
			Engine.Advance(.1f);
		return waited;
	}

	[Fact]
	public void AnEnemyWalksToItsGoal() {
		Enemy enemy = Spawn(Enemy.Id.ZombieBoy);
		Assert.Equal("enemy 1", lwf.GetComponent<LWFLoader>().lwfName);
		Assert.Equal(10, enemy.maxHp);
		Assert.Equal(1.2f, enemy.hitArea.height);
		// The hit area starts half its .6 width to the left of the enemy.
		Assert.Equal(enemy.position.x - .3f, enemy.hitArea.position.x, .0001f);

		float step = Step(enemy);
		// The step may lie within 20% of the table's .02, but it stays the same from one Move to
		// the next.
		Assert.InRange(step, .02f * .8f, .02f * 1.2f);
		Assert.Equal(step, Step(enemy), .0001f);
		Assert.True(enemy.targetable);
		while(!enemy.GoalReached())
			enemy.Move();
		// The goal is 2 units in from the left edge, and the walk stops at most about one step
		// past it.
		Assert.InRange(enemy.position.x, -MainCamera.GetHalfWidth() + 2 - step * 1.1f, -MainCamera.GetHalfWidth() + 2);
		Assert.False(enemy.targetable);

		enemy.SetDepth(1.5f);
		// A depth of 1.5 gives order -150, with the bar one above it.
		Assert.Equal(-150, lwf.sortingOrder);
		Assert.Equal(-149, bar.sortingOrder);

		Spawn(Enemy.Id.ZombieBoy, 1);
		// At y 1, the bar sits at 2.3, which is 1.3 above the enemy.
		Assert.Equal(2.3f, bar.transform.position.y, .0001f);
	}

	[Fact]
	public void AFlierFliesToTheEdgeAtAPaceScaledToTheScreen() {
		Enemy flyer = Spawn(Enemy.Id.Flyer);
		// A 32:9 aspect doubles the half width, from about 8.89 to 17.78. After Initialize runs
		// again, the step doubles with it.
		Camera.main.aspect = 32f / 9;
		flyer.Initialize(Enemy.Id.Flyer);
		Assert.InRange(Step(flyer), .035f * .8f * 2, .035f * 1.2f * 2);
		flyer.transform.position = new Vector3(-MainCamera.GetHalfWidth() + 1, 0);
		Assert.False(flyer.GoalReached());
		Assert.False(flyer.targetable);
	}

	[Fact]
	public void AnEnemyIsHurtHealedAndKilled() {
		Enemy enemy = Spawn(Enemy.Id.ZombieBoy);
		int deaths = 0;
		enemy.onDead += dead => deaths++;
		enemy.ReduceHp(4);
		// With 10 - 4 = 6 hp left, the bar reads .6. Healing by 10 stops at the maximum, so the
		// bar reads 1.
		Assert.Equal(.6f, bar.value, .0001f);
		enemy.IncreaseHp(10);
		Assert.Equal(1, bar.value);
		Assert.Empty(AudioSource.played);

		enemy.ReduceHp(10);
		Assert.True(enemy.IsDead());
		Assert.Equal(1, deaths);
		Assert.Matches("^sfx blood [123]$", Assert.Single(AudioSource.played));
		// Killing an enemy that is already dead still raises onDead again.
		enemy.Kill();
		Assert.Equal(2, deaths);
	}

	[Fact]
	public void ADefenderBreaksItsShieldOnceAtHalfHpAndRuns() {
		Enemy enemy = Spawn(Enemy.Id.Defender);
		float step = Step(enemy);
		// Losing 14 hp keeps the shield up, and one more point breaks it.
		enemy.ReduceHp(14);
		Assert.Equal(Enemy.State.Move, enemy.state);
		Assert.True(enemy.IsEffectImmune());

		enemy.ReduceHp(1);
		Assert.Equal(Enemy.State.Transform, enemy.state);
		Assert.Equal("transform", lwf.label);
		Assert.False(enemy.IsEffectImmune());
		Assert.Equal(new[] {"sfx enemy shield break 1"}, AudioSource.played);
		lwf.FireEvent("transformComplete");
		Assert.Equal(Enemy.State.Run, enemy.state);
		Assert.Equal(step * 1.5f, Step(enemy), .0001f);
		// Later damage neither breaks the shield again nor plays another sound.
		enemy.ReduceHp(1);
		Assert.Equal(Enemy.State.Run, enemy.state);
		Assert.Single(AudioSource.played);
	}

	[Fact]
	public void StunStopAndSpeedUpLastTheirTime() {
		Enemy enemy = Spawn(Enemy.Id.ZombieBoy);
		float step = Step(enemy);
		enemy.Stun(1);
		Assert.Equal(0, Step(enemy));
		Assert.False(lwf.playing);
		Engine.Advance(1);
		Assert.True(lwf.playing);
		Assert.Equal(step, Step(enemy), .0001f);

		enemy.Stop(1);
		Assert.Equal(.4f, lwf.colorTransform.multiGreen);
		Assert.Equal(0, Step(enemy));
		Engine.Advance(1);
		Assert.Equal(1, lwf.colorTransform.multiGreen);
		Assert.Equal(step, Step(enemy), .0001f);

		// The second SpeedUp at .5 seconds carries the boost to 1.5 seconds, so it still holds at
		// 1.4 seconds, after the first one would have ended, and is gone by 1.6 seconds.
		enemy.SpeedUp(2, 1);
		Engine.Advance(.5f);
		enemy.SpeedUp(2, 1);
		Assert.Equal(step * 2, Step(enemy), .0001f);
		Engine.Advance(.9f);
		Assert.Equal(step * 2, Step(enemy), .0001f);
		Engine.Advance(.2f);
		Assert.InRange(Step(enemy), .02f * .8f, .02f * 1.2f);
	}

	[Fact]
	public void CastersCastOnTimersThatGrowLonger() {
		Enemy summoner = Spawn(Enemy.Id.Summoner);
		int casts = 0;
		summoner.onCast += caster => casts++;
		Assert.InRange(WaitForCast(summoner), 8, 16.1f);
		Assert.Equal("cast", lwf.label);
		Assert.Equal(new[] {"sfx enemy cast"}, AudioSource.played);
		lwf.FireEvent("castComplete");
		Assert.Equal(1, casts);
		Assert.Equal(Enemy.State.Move, summoner.state);
		// The second wait, 11 to 19 seconds, is longer than the first.
		Assert.InRange(WaitForCast(summoner), 10.9f, 19.1f);
		Object.Destroy(summoner.gameObject);

		Enemy hacker = Spawn(Enemy.Id.Hacker);
		hacker.Stun(10.1f);
		Engine.Advance(10.1f);
		Assert.Equal(Enemy.State.Move, hacker.state);
		// The hacker reaches Cast without playing the cast sound the summoner plays.
		Assert.InRange(WaitForCast(hacker), 0, 13.1f);
		Assert.Empty(AudioSource.played);

		Enemy healer = Spawn(Enemy.Id.Healer);
		// Destroy drops the healer's pending calls, so it never enters Cast.
		Object.Destroy(healer.gameObject);
		Engine.Advance(12.1f);
		Assert.Equal(Enemy.State.Move, healer.state);
	}

	[Fact]
	public void ArtistHidesGigaFlyerCurvesAndGhoulRuns() {
		Enemy artist = Spawn(Enemy.Id.Artist);
		// The artist starts untargetable at alpha .5, and both are restored by 5 seconds.
		Assert.False(artist.targetable);
		Assert.Equal(.5f, lwf.alpha);
		Engine.Advance(5);
		Assert.True(artist.targetable);
		Assert.Equal(1, lwf.alpha);

		Enemy flyer = Spawn(Enemy.Id.GigaFlyer, 2.8f);
		// Starting at 2.8, the flyer swings above 3.4 and below 2.1 over 300 moves.
		float[] heights = Enumerable.Range(0, 300).Select(i => {flyer.Move(); return flyer.position.y;}).ToArray();
		Assert.InRange(heights.Max(), 3.4f, 5);
		Assert.InRange(heights.Min(), .5f, 2.1f);

		Enemy ghoul = Spawn(Enemy.Id.Ghoul);
		float step = Step(ghoul);
		// A ghoul switches to Run on transformComplete without losing any hp.
		lwf.FireEvent("transformComplete");
		Assert.Equal(Enemy.State.Run, ghoul.state);
		Assert.Equal(step * 1.5f, Step(ghoul), .0001f);
	}

	[Fact]
	public void ABulletStepsAlongItsAngleAndRemembersWhatItPierced() {
		Bullet bullet = new GameObject("Bullet").AddComponent<Bullet>();
		// An angle of π/2 radians becomes a z rotation of 90 degrees, and each Move goes .2 along
		// it.
		bullet.Initialize(null, Mathf.PI / 2, .2f);
		Assert.Equal(90, bullet.transform.rotation.eulerAngles.z, .001f);
		bullet.Move();
		bullet.Move();
		Assert.Equal(0, bullet.transform.position.x, .0001f);
		Assert.Equal(.4f, bullet.transform.position.y, .0001f);

		// ActivatePiercing alone leaves piercing false until the first Pierce.
		Assert.False(bullet.piercing);
		bullet.ActivatePiercing();
		Enemy enemy = Spawn(Enemy.Id.ZombieBoy);
		Assert.False(bullet.IsPierced(enemy));
		bullet.Pierce(enemy);
		Assert.True(bullet.piercing);
		Assert.True(bullet.IsPierced(enemy));
		Assert.Equal(1, bullet.pierceCount);
	}

	[Fact]
	public void AnEffectFadesInAndOutThenIsDestroyed() {
		GameObject parent = new GameObject("Effects");
		GameObject effect = new GameObject("Effect");
		effect.AddComponent<EffectTransform>();
		effect.transform.SetParent(parent.transform, false);
		// The effect fades in from alpha 0 to 1 within .3 seconds and stays past 4.4 seconds. By
		// 4.6 seconds it is back at 0 and gone from its parent.
		Engine.Send(effect, "Start");
		Assert.Equal(0, Tween.alpha[effect]);
		Engine.Advance(.3f);
		Assert.Equal(1, Tween.alpha[effect]);
		Engine.Advance(4.1f);
		Assert.Same(effect.transform, parent.transform.FindChild("Effect"));
		Engine.Advance(.2f);
		Assert.Null(parent.transform.FindChild("Effect"));
		Assert.Equal(0, Tween.alpha[effect]);
	}
}
