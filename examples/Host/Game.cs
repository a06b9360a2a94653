using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

// Starts the game as a new run of the program and turns typed lines into what a player does.
public static class Game {
	public static void start() {
		Engine.reset();
		// A new run of the program: the game's static fields as they are at its start.
		foreach (Type t in typeof(StartScript).Assembly.GetTypes().Where(t => !t.ContainsGenericParameters && !t.Name.StartsWith('<'))) {
			// Constants and readonly statics are skipped, and so are open generic types, which
			// have no static fields to set. The rest drop to zero or null, as on a fresh start;
			// field initializers return with the static constructor below.
			foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic).Where(f => !f.IsLiteral && !f.IsInitOnly))
				f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
			// The dynamic method is owned by the type's module and skips visibility, so it may
			// call the private type initializer.
			if (t.TypeInitializer != null) {
				// Reflection runs a static constructor once only; a call from IL runs it again.
				DynamicMethod rerun = new DynamicMethod("rerun", null, Type.EmptyTypes, t.Module, true);
				ILGenerator il = rerun.GetILGenerator();
				il.Emit(OpCodes.Call, t.TypeInitializer);
				il.Emit(OpCodes.Ret);
				rerun.Invoke(null, null);
			}
		}
		Engine.buildScene = Scenes.build;
		Engine.loadScene(0);
		// The boot scene hands on to the comic at the end of its first frame.
		Engine.frame();
	}

	public static void execute(string line) {
		// Text after '#' is dropped and runs of spaces give no empty words, so "send Menu homeShow
		// # back" reads as three words. A blank or comment-only line does nothing.
		string[] w = line.Split('#')[0].Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0)
			return;
		// The second word names an object only for send, drag, hit, leave and show. A line too
		// short for its command throws on the missing word.
		GameObject target = w.Length > 1 ? Engine.find(w[1]) : null;
		switch (w[0]) {
		case "wait":
			Engine.run(number(w[1]));
			break;
		case "send":
			// The optional fourth word is the message's argument. A line is printed when no object
			// has the name or no script answers.
			if (target == null || !target.SendMessage(w[2], w.Length > 3 ? argument(w[3]) : null))
				Engine.print("nothing answers " + string.Join(' ', w.Skip(1)));
			break;
		case "touch":
			// With no hold time this is a tap: one Began frame, then one Ended frame.
			touch(new Vector2(number(w[1]), number(w[2])), w.Length > 3 ? number(w[3]) : 0);
			break;
		case "key":
			// An unknown key name throws here.
			Input.keysDown.Add(Enum.Parse<KeyCode>(w[1]));
			Engine.frame();
			break;
		case "drag":
			if (target == null)
				Engine.print("no " + w[1]);
			else
				drag(target, number(w[2]), number(w[3]));
			break;
		case "hit":
		case "leave":
			GameObject other = Engine.find(w[2]);
			// Both names must exist. Only the first missing one is reported.
			if (target == null || other == null)
				Engine.print("no " + (target == null ? w[1] : w[2]));
			else
				contact(target, other, w[0] == "hit" ? "Enter2D" : "Exit2D");
			break;
		case "show":
			Engine.print(target == null ? "no " + w[1] : describe(target));
			break;
		default:
			Engine.print("unknown line: " + line);
			break;
		}
	}

	private static float number(string s) => float.Parse(s, CultureInfo.InvariantCulture);

	private static object argument(string s) {
		// A clip name wins over a number, so a clip named "3" is passed as the clip. Otherwise the
		// word becomes an int if it parses, else stays a string.
		if (Scenes.clips.TryGetValue(s, out AudioClip clip))
			return clip;
		return int.TryParse(s, out int i) ? i : s;
	}

	// A finger down, held that long, then lifted.
	private static void touch(Vector2 position, float seconds) {
		Input.touches.Add(new Touch { phase = TouchPhase.Began, position = position });
		Engine.frame();
		// Held for 0.5 at a frame time of 0.25, this gives Began, one Stationary frame, then
		// Ended.
		for (float t = Engine.frameTime; t < seconds; t += Engine.frameTime) {
			// Only one finger is ever down, so index 0 is replaced in place.
			Input.touches[0] = new Touch { phase = TouchPhase.Stationary, position = position };
			Engine.frame();
		}
		Input.touches[0] = new Touch { phase = TouchPhase.Ended, position = position };
		Engine.frame();
		// Cleared after the Ended frame, so the next frame sees no touch.
		Input.touches.Clear();
	}

	// Pointer down and begin at x1, drag over a few frames to x2, end there.
	private static void drag(GameObject panel, float x1, float x2) {
		// Only x varies. y sits at mid-screen.
		Func<float, PointerEventData> at = x => new PointerEventData { position = new Vector2(x, Screen.height / 2) };
		foreach (IPointerDownHandler h in panel.GetComponents<IPointerDownHandler>())
			h.OnPointerDown(at(x1));
		foreach (IBeginDragHandler h in panel.GetComponents<IBeginDragHandler>())
			h.OnBeginDrag(at(x1));
		// Ten even steps: 900 to 300 passes 840, 780, and so on down to 300, with a frame after
		// each.
		for (int i = 1; i <= 10; i++) {
			foreach (IDragHandler h in panel.GetComponents<IDragHandler>())
				h.OnDrag(at(x1 + (x2 - x1) * i / 10));
			Engine.frame();
		}
		foreach (IEndDragHandler h in panel.GetComponents<IEndDragHandler>())
			h.OnEndDrag(at(x2));
		// One more frame lets what the end handlers started take effect.
		Engine.frame();
	}

	// What physics would report: a trigger's or a collision's message to both colliders' scripts
	// (an object's own collider, else its first child's), and to the scripts of the object whose
	// Rigidbody2D a collider belongs to.
	private static void contact(GameObject a, GameObject b, string phase) {
		// Each object needs a collider on itself or below it, or this throws.
		Collider2D ca = a.GetComponentInChildren<Collider2D>(), cb = b.GetComponentInChildren<Collider2D>();
		// One trigger makes it a trigger contact for both sides.
		bool trigger = ca.isTrigger || cb.isTrigger;
		string message = (trigger ? "OnTrigger" : "OnCollision") + phase;
		foreach ((Collider2D self, Collider2D other) in new[] { (ca, cb), (cb, ca) }) {
			// Trigger messages take the other Collider2D. Collision messages take a Collision2D
			// that holds it.
			object arg = trigger ? other : new Collision2D { collider = other };
			self.gameObject.SendMessage(message, arg);
			GameObject bodyObject = self.attachedRigidbody?.gameObject;
			// Skipped when the body sits on the collider's own object, so nothing hears the
			// message twice.
			if (bodyObject != null && bodyObject != self.gameObject)
				bodyObject.SendMessage(message, arg);
		}
	}

	private static string describe(GameObject o) {
		// The cast drops z. The position prints with up to two decimals, e.g. "(-1280, 0)".
		string s = o.name + ": " + (o.activeInHierarchy ? "active" : "inactive") + " at " + (Vector2)o.transform.position;
		if (o.GetComponent<Text>() is Text text)
			s += ", text \"" + text.text.Replace("\n", "\\n") + "\"";
		if (o.GetComponent<Image>() is Image image)
			s += ", sprite " + image.sprite?.name + (image.enabled ? " shown" : " hidden");
		if (o.GetComponent<SpriteRenderer>() is SpriteRenderer sr)
			s += ", sprite " + sr.sprite?.name + (sr.enabled ? " shown" : " hidden");
		if (o.GetComponent<CanvasGroup>() is CanvasGroup group)
			s += ", alpha " + group.alpha.ToString("0.##", CultureInfo.InvariantCulture);
		if (o.GetComponent<Button>() is Button button)
			s += ", button " + (button.enabled ? "enabled" : "disabled");
		return s;
	}
}
