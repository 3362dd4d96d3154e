// The host's part, as the engine's loop would play it: builds the scene's objects, calls the
// lifecycle methods, moves the clock, and sets each job going once.
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Scene.AddCamera sets Camera.main, which MainCamera.GetHalfWidth reads for the enemy's spawn
/// point below. At the default size 5 and 16:9 aspect, that half width is 5 * 16 / 9, about 8.89.
/// </summary>
class Program {
	static void Main() {
		Scene.AddCamera();

		// The handlers go on before Data.New and every call after it, so any change those calls
		// report is printed.
		Data.onGoldChange += (prev, now) => Console.WriteLine("gold " + prev + " -> " + now);
		Data.onGemChange += unlocked => Console.WriteLine("gems unlocked " + unlocked);
		Data.New();
		Console.WriteLine("new game: gold " + Data.GetGold() + ", gems " + Data.GetGem() + ", saved data " + Data.HasSavedData());
		Data.AddGold(25);
		Data.SpendGold(-10);
		Data.AddGem(3);
		Data.UseGem(2);
		Data.UseGem(5);
		Console.WriteLine("gem balance " + Data.GetGem());
		UpgradeTree.LevelUp(UpgradeTree.Branch.Damage);
		Data.Reset();
		Console.WriteLine("after reset: tree level " + UpgradeTree.GetLevel(UpgradeTree.Branch.Damage) + ", gems " + Data.GetGem());
		// Saving, then adding gold, then loading shows in the printed gold whether Load brings
		// back the saved value without the added 100.
		Data.Save();
		Data.AddGold(100);
		Data.Load();
		Console.WriteLine("loaded: gold " + Data.GetGold() + ", gems " + Data.GetGem());
		Data.Delete();
		Console.WriteLine("deleted: saved data " + Data.HasSavedData());

		Dialog.LoadData();
		Dialog.Start(Dialog.Type.Opening);
		// The loop checks IsComplete before each line is printed and calls ProceedLine after it,
		// so a dialog that is already complete at Start prints nothing.
		for(; !Dialog.IsComplete(); Dialog.ProceedLine())
			Console.WriteLine("opening, " + Dialog.GetCharId() + ": " + Dialog.GetText());
		Dialog.Start(Dialog.Type.ClosingBoss, 1);
		for(; !Dialog.IsComplete(); Dialog.ProceedLine())
			Console.WriteLine("closing boss, " + Dialog.GetCharId() + ": " + Dialog.GetText());

		// The panel comes back inactive. SetActive(true) sends OnEnable to each of its components,
		// and the option lookups below depend on the children the panel holds by then.
		GameObject panel = Scene.AddCheatSheet();
		panel.SetActive(true);
		panel.transform.FindChild("add gold").FindChild("Input Field").GetComponent<InputField>().text = "100";
		panel.transform.FindChild("all hero unlocked").FindChild("Toggle").GetComponent<Toggle>().isOn = true;
		// Deactivating sends OnDisable to each component after the values above are set. The print
		// then shows whether the "add gold" option is still a child.
		panel.SetActive(false);
		Console.WriteLine("cheat sheet applied: gold " + Data.GetGold() + ", options left " + (panel.transform.FindChild("add gold") != null));

		LWFObject lwf;
		Bar hpBar;
		// AddEnemy also hands back the LWFObject and Bar it put in the enemy's fields, so the host
		// can fire animation events and read the bar.
		Enemy enemy = Scene.AddEnemy(new Vector3(MainCamera.GetHalfWidth(), 0), out lwf, out hpBar);
		enemy.onDead += dead => Console.WriteLine(dead.id + " dead");
		enemy.onCast += caster => Console.WriteLine(caster.id + " cast");
		enemy.Initialize(Enemy.Id.Defender);
		enemy.SetDepth(1.5f);
		Console.WriteLine("enemy: " + lwf.GetComponent<LWFLoader>().lwfName + ", hp " + enemy.maxHp + ", order " + lwf.sortingOrder + ", bar order " + hpBar.sortingOrder);
		for(int i = 0; i < 10; i++)
			enemy.Move();
		Console.WriteLine("enemy at x " + enemy.position.x + ", targetable " + enemy.targetable + ", goal reached " + enemy.GoalReached());
		// The tests show a Defender leaving Move for Transform once it has lost half its hp.
		// Firing transformComplete then ends that state, as the animation's end would.
		enemy.ReduceHp(enemy.maxHp / 2);
		Console.WriteLine("hp bar " + hpBar.value);
		lwf.FireEvent("transformComplete");
		Console.WriteLine("shield broken: state " + enemy.state + ", effect immune " + enemy.IsEffectImmune());
		// Engine.Advance runs due calls in time order, so after one second the stun has run out
		// while the two-second stop still holds.
		enemy.Stun(1);
		enemy.Stop(2);
		Engine.Advance(1);
		Console.WriteLine("after 1 s: stunned " + enemy.IsStunned() + ", stopped " + enemy.IsStopped());
		Engine.Advance(1);
		enemy.SpeedUp(2, 3);
		enemy.Initialize(Enemy.Id.Summoner);
		// Sixteen seconds covers the 8 to 16 seconds the tests allow for a Summoner's first cast,
		// so castComplete can end it.
		Engine.Advance(16);
		lwf.FireEvent("castComplete");
		enemy.IncreaseHp(5);
		enemy.ReduceHp(enemy.maxHp);
		Console.WriteLine("sfx played: " + string.Join(", ", AudioSource.played));
		// Destroy sends OnDestroy to each component and drops their pending Invoke calls, so none
		// of this enemy's timers fire in later Advance calls.
		UnityEngine.Object.Destroy(enemy.gameObject);

		Bullet bullet = new GameObject("Bullet").AddComponent<Bullet>();
		// The tests show a Move covering the speed along the angle, so one Move of .2 at π/4 comes
		// to about .141 on each axis.
		bullet.Initialize(null, Mathf.PI / 4, .2f);
		bullet.ActivatePiercing();
		bullet.Move();
		bullet.Pierce(enemy);
		Console.WriteLine("bullet at " + bullet.transform.position.x + ", " + bullet.transform.position.y + ", pierced " + bullet.pierceCount);

		GameObject parent = new GameObject("Effects");
		GameObject effect = new GameObject("Effect");
		effect.AddComponent<EffectTransform>();
		effect.transform.SetParent(parent.transform, false);
		// Send calls Start on each component, as the engine would. By 4.5 seconds the tests see
		// the effect at alpha 0 and gone from its parent.
		Engine.Send(effect, "Start");
		Engine.Advance(4.5f);
		Console.WriteLine("effect alpha " + Tween.alpha[effect] + ", destroyed " + (parent.transform.FindChild("Effect") == null));
	}
}
