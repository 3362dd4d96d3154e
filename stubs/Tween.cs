// Stand-in for the tween library: nothing is drawn, so a fade only keeps, on the engine's clock, the
// alpha that the object reaches, and FadeTo sends its oncomplete message when its time is up.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Tween {
	public static Dictionary<GameObject, float> alpha = new Dictionary<GameObject, float>();

	public static void FadeFrom(GameObject target, float alpha, float time) {
		Tween.alpha[target] = alpha;
		Engine.Schedule(target, "FadeFrom", time, () => Tween.alpha[target] = 1);
	}

	public static void FadeTo(GameObject target, Hashtable args) {
		Engine.Schedule(target, "FadeTo", Convert.ToSingle(args["time"]), () => {
			alpha[target] = Convert.ToSingle(args["alpha"]);
			if(args.ContainsKey("oncomplete"))
				Engine.Send(target, (string)args["oncomplete"]);
		});
	}
}
