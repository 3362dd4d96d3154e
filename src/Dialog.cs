/*
 * Loads dialog text from an XML resource into three tables, then steps through one conversation at
 * a time using shared static state. LoadData must run before Start. Start picks the table and
 * event, ProceedLine advances the line, and GetText, GetCharId and IsComplete read the current
 * position.
 */
using System.Xml.Linq;
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class Dialog {
	public struct Line {
		string _text;
		CharId _charId;

		public Line(string text, CharId charId) {
			_text = text;
			_charId = charId;
		}

		public string text {get{return _text;}}
		public CharId charId {get{return _charId;}}
	}

	public enum CharId {
		Gunner,
		Sniper,
		Rocketeer,
		Miniboss,
		Squad1,
		Squad2
	}

	public enum Type {
		Opening,
		OpeningBoss,
		ClosingBoss
	}

	public static void LoadData() {
		TextAsset data = (TextAsset)Resources.Load("XML/Dialog");
		XDocument doc = XDocument.Parse(data.text);

		XElement element;
		IEnumerable<XElement> characterElements, eventElements;
		// The first dialog element holds char elements, and each char holds a list of text
		// entries.
		element = doc.Root.Elements("dialog").ElementAt(0);
		characterElements = element.Elements("char");
		openingText = new string[characterElements.Count()][];
		for(int i = 0; i < characterElements.Count(); i++) {
			IEnumerable<XElement> textElements = characterElements.ElementAt(i).Elements("text");
			openingText[i] = new string[textElements.Count()];
			for(int j = 0; j < textElements.Count(); j++)
				openingText[i][j] = textElements.ElementAt(j).Value.Trim();
		}

		element = doc.Root.Elements("dialog").ElementAt(1);
		eventElements = element.Elements("event");
		openingBossLines = new Line[eventElements.Count()][];
		for(int i = 0; i < eventElements.Count(); i++) {
			IEnumerable<XElement> textElements = eventElements.ElementAt(i).Elements("text");
			openingBossLines[i] = new Line[textElements.Count()];
			for(int j = 0; j < textElements.Count(); j++)
				openingBossLines[i][j] = new Line(textElements.ElementAt(j).Value.Trim(), (CharId)int.Parse(textElements.ElementAt(j).Attribute("id").Value));
		}

		// The third dialog element uses the same event layout, for the closing boss talk.
		element = doc.Root.Elements("dialog").ElementAt(2);
		eventElements = element.Elements("event");
		closingBossLines = new Line[eventElements.Count()][];
		for(int i = 0; i < eventElements.Count(); i++) {
			IEnumerable<XElement> textElements = eventElements.ElementAt(i).Elements("text");
			closingBossLines[i] = new Line[textElements.Count()];
			for(int j = 0; j < textElements.Count(); j++)
				closingBossLines[i][j] = new Line(textElements.ElementAt(j).Value.Trim(), (CharId)int.Parse(textElements.ElementAt(j).Attribute("id").Value));
		}
	}

	public static void Start(Type dialogType, int scene = 0) {
		type = dialogType;
		lineIndex = 0;
		// scene selects the event within the boss tables; the Opening type ignores it.
		eventIndex = scene;
	}

	public static void ProceedLine() {
		lineIndex++;
	}

	public static string GetText() {
		if(type == Type.Opening) {
			if(lineIndex == 0)
				return openingText[lineIndex][Stage.GetSelectedStage()-1];
			else
				return openingText[lineIndex][Random.GetInteger(0, openingText[lineIndex].Length-1)];
		}
		else if(type == Type.OpeningBoss)
			return openingBossLines[eventIndex][lineIndex].text;
		else
			return closingBossLines[eventIndex][lineIndex].text;
	}

	public static CharId GetCharId() {
		if(type == Type.Opening)
			return (CharId)lineIndex;
		else if(type == Type.OpeningBoss)
			return openingBossLines[eventIndex][lineIndex].charId;
		else
			return closingBossLines[eventIndex][lineIndex].charId;
	}

	public static bool IsComplete() {
		if(type == Type.Opening)
			return lineIndex >= 3;
		else if(type == Type.OpeningBoss)
			return lineIndex >= openingBossLines[eventIndex].Length;
		else
			return lineIndex >= closingBossLines[eventIndex].Length;
	}

	public static Type GetDialogType() {
		return type;
	}

	public static int GetEventIndex() {
		return eventIndex;
	}

	static string[][] openingText;
	static Line[][] openingBossLines;
	static Line[][] closingBossLines;
	static Type type;
	static int lineIndex;
	static int eventIndex;
}
