// Stand-in for the LWF animation renderer (LWFObject, LWFLoader, namespace LWF): nothing is drawn or
// played; it keeps what the game sets, and the host fires a named event where the animation would.
using System;
using System.Collections.Generic;
using UnityEngine;

public class LWFObject : MonoBehaviour {
	public int sortingOrder;
	public float alpha = 1;
	public LWF.ColorTransform colorTransform;
	public bool playing = true;
	public string label;
	Dictionary<string, List<Action<LWF.Movie, LWF.Button>>> handlers = new Dictionary<string, List<Action<LWF.Movie, LWF.Button>>>();

	public void AddEventHandler(string eventName, Action<LWF.Movie, LWF.Button> handler) {
		if(!handlers.ContainsKey(eventName))
			handlers[eventName] = new List<Action<LWF.Movie, LWF.Button>>();
		handlers[eventName].Add(handler);
	}

	public void ClearEventHandler(string eventName) {
		handlers.Remove(eventName);
	}

	public void FireEvent(string eventName) {
		if(handlers.ContainsKey(eventName)) {
			foreach(Action<LWF.Movie, LWF.Button> handler in handlers[eventName].ToArray())
				handler(null, null);
		}
	}

	/// <summary>
	/// instanceName is ignored here and one alpha is kept for the whole object, whereas LWF sets
	/// the alpha of the named movie only.
	/// </summary>
	public void SetAlphaMovie(string instanceName, float alpha) {
		this.alpha = alpha;
	}

	public void SetColorTransform(LWF.ColorTransform colorTransform) {
		this.colorTransform = colorTransform;
	}

	public void PlayMovie(string instanceName, bool immortal) {
		playing = true;
	}

	public void StopMovie(string instanceName, bool immortal) {
		playing = false;
	}

	public void GotoAndPlayMovie(string instanceName, string label, bool immortal) {
		this.label = label;
		playing = true;
	}
}

public class LWFLoader : MonoBehaviour {
	public string lwfName;

	public void Load(string name) {
		lwfName = name;
	}
}

namespace LWF {
	public class Movie {}

	public class Button {}

	public class ColorTransform {
		public float multiRed, multiGreen, multiBlue, multiAlpha, addRed, addGreen, addBlue, addAlpha;

		public ColorTransform(float multiRed, float multiGreen, float multiBlue, float multiAlpha, float addRed, float addGreen, float addBlue, float addAlpha) {
			this.multiRed = multiRed;
			this.multiGreen = multiGreen;
			this.multiBlue = multiBlue;
			this.multiAlpha = multiAlpha;
			this.addRed = addRed;
			this.addGreen = addGreen;
			this.addBlue = addBlue;
			this.addAlpha = addAlpha;
		}
	}
}
