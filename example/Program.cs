// The start: plays the host's part for one tattoo session. It builds the Play2 scene in code from
// the game's own classes (pictures are plain shapes made here), then runs the player loop and
// moves the pointer as a player would.
using System;
using System.Linq;
using UnityEngine;

static class Program {
	static XManager.STEP lastStep;

	static int Main () {
		// Registered before LoadLevel so that loading Play2 runs BuildPlay2.
		PlayerLoop.scenes["Play2"] = BuildPlay2;
		Application.LoadLevel("Play2");
		// Five frames of 0.02 s.
		Run(0.1f);

		// 1. the tattoo button
		GameObject.Find("Tattoo button").GetComponent<TattoosChoose>().doAction();
		Run(1.2f);

		// 2. peel the transfer paper
		while(XManager.currentStep != XManager.STEP.PreADD && Time.time < 10f) {
			Console.WriteLine("Click on the paper");
			Point(0f, 0f);
			PlayerLoop.button = true;
			Run(0.04f);
			PlayerLoop.button = false;
			Run(0.04f);
		}

		// 3. trace, then ink; 4. wipe clean
		DrawnFinal trace = GameObject.Find("Trace").GetComponent<DrawnFinal>();
		DrawnFinal ink = GameObject.Find("Ink").GetComponent<DrawnFinal>();
		Strokes(trace, XManager.STEP.PreADD);
		Strokes(ink, XManager.STEP.ADD);
		Strokes(ink, XManager.STEP.DEL);
		// Find returns only active objects, so exit code 0 means the clean step switched "All
		// clean" on.
		return GameObject.Find("All clean") != null ? 0 : 1;
	}

	// Rows of held strokes across the picture, until the step's finish turns something on.
	static void Strokes (DrawnFinal brush, XManager.STEP step) {
		string before = Shown();
		for(int row = 0; row < 5 && XManager.currentStep == step && Shown() == before; row++) {
			float y = -0.6f + 0.4f * row;
			for(float x = -1f; x <= 1f && XManager.currentStep == step; x += 0.1f) {
				Point(x, y);
				// The button stays down through the whole row, so each row is one stroke; it is
				// released after the row.
				PlayerLoop.button = true;
				Run(0.02f);
			}
			PlayerLoop.button = false;
			Run(0.02f);
			Color[] cover = brush.coverTex.GetPixels(), now = brush.GetComponent<SpriteRenderer>().sprite.texture.GetPixels();
			int visible = cover.Count(c => c.a > 0.02f);
			// A cover pixel counts as done in DEL when its alpha is 0.02 or less. In the other
			// steps it counts when the sprite pixel matches it within Color's tolerance.
			int done = Enumerable.Range(0, cover.Length).Count(i => cover[i].a > 0.02f && (step == XManager.STEP.DEL ? now[i].a <= 0.02f : now[i] == cover[i]));
			Console.WriteLine("  stroke " + (row + 1) + ": " + (100 * done / visible) + "% of the cover " + (step == XManager.STEP.DEL ? "cleared" : "filled")
				+ (step == XManager.STEP.ADD ? ", ink pieces shown: " + GameObject.Find("Ink pieces").transform.Cast<Transform>().Count(t => t.gameObject.activeSelf) : ""));
		}
		Console.WriteLine("  now shown: " + Shown());
	}

	/// <summary>
	/// Lists the hints that are active now, since Find skips inactive objects. Strokes uses this to
	/// notice a step's finish.
	/// </summary>
	static string Shown () {
		string shown = string.Join(", ", new[] { "Trace hint", "Ink hint", "All clean" }.Where(n => GameObject.Find(n) != null));
		return shown == "" ? "nothing" : shown;
	}

	static void Run (float seconds) {
		// Frames of 0.02 s. The 0.001 slack keeps float drift from adding an extra frame, so
		// Run(0.1f) is exactly five frames.
		for(float t = 0f; t < seconds - 0.001f; t += 0.02f) {
			PlayerLoop.Frame(0.02f);
			if(XManager.currentStep != lastStep)
				Console.WriteLine("Step " + (lastStep = XManager.currentStep));
		}
	}

	/// <summary>
	/// The camera sits at the origin with size 5 on a 1000-pixel-high screen, so one unit is 100
	/// pixels. Point(0, 0) is the screen centre, and Point(1, 0) is pixel (600, 500).
	/// </summary>
	static void Point (float x, float y) {
		PlayerLoop.pointer = new Vector3(500f + 100f * x, 500f + 100f * y, 0f);
	}

	/// <summary>
	/// A 100 by 100 picture with an opaque disc of the given radius in pixels and clear pixels
	/// elsewhere. Radius 0 gives a picture that is clear everywhere.
	/// </summary>
	static Sprite Picture (float radius, Color ink) {
		Texture2D tex = new Texture2D(100, 100);
		for(int i = 0; i < 100; i++)
			for(int j = 0; j < 100; j++)
				tex.SetPixel(i, j, (i - 50) * (i - 50) + (j - 50) * (j - 50) < radius * radius ? ink : new Color(1f, 1f, 1f, 0f));
		return Sprite.Create(tex, new Rect(0, 0, 100, 100), new Vector2(.5f, .5f));
	}

	static GameObject Make (string name, Sprite sprite, Vector3 position, bool active = true) {
		GameObject go = new GameObject(name);
		go.transform.position = position;
		if(sprite != null)
			((SpriteRenderer)go.AddComponent(typeof(SpriteRenderer))).sprite = sprite;
		// Deactivation comes last. Components a caller adds afterwards to an inactive object are
		// not woken until the object is activated.
		go.SetActive(active);
		return go;
	}

	static DrawnFinal Brush (string name, XManager.STEP step, XManager.STEP next, GameObject pen, GameObject eraser, GameObject win) {
		DrawnFinal brush = (DrawnFinal)Make(name, Picture(0f, Color.gray), Vector3.zero).AddComponent(typeof(DrawnFinal));
		brush.mode = DrawnFinal.MODE.TEXT;
		brush.myXStep = step;
		brush.nextXStep = next;
		brush.nullOnStart = brush.changeStepOnDone = brush.ActiveObjectsOnDone = true;
		brush.penObject = pen;
		brush.easeObject = eraser;
		brush.winEffect = win;
		// Each list starts empty; BuildPlay2 sets the ones a step uses.
		brush.Objects2Active = brush.ObjectsActiveOnClean = brush.Objects2InActiveOnFill = new GameObject[0];
		return brush;
	}

	static void BuildPlay2 () {
		// Step state is static and survives a reload, so it is reset here. lastStep is reset too,
		// so Run reports the first change.
		XManager.currentStep = lastStep = XManager.STEP.NONE;
		GameObject cam = Make("Main Camera", null, new Vector3(0f, 0f, -10f));
		// Camera.main finds the camera only through this tag.
		cam.tag = "MainCamera";
		cam.AddComponent(typeof(Camera));
		GameObject win = Make("Win effect", null, new Vector3(0f, 0f, 50f));
		GameObject pen = Make("Pen", null, Vector3.zero, false), eraser = Make("Eraser", null, Vector3.zero, false);
		Sprite drawn = Picture(40f, new Color(0.1f, 0.1f, 0.2f)), done = Picture(40f, new Color(0.2f, 0.1f, 0.1f));

		SoundSay say = (SoundSay)Make("Voice", null, Vector3.zero).AddComponent(typeof(SoundSay));
		say.praises = new[] { AudioClip.Create("Great", 44100, 1, 44100, false), AudioClip.Create("Cool", 44100, 1, 44100, false) };

		XManager xm = (XManager)Make("XManager", null, Vector3.zero).AddComponent(typeof(XManager));
		xm.step0 = Make("Skin", Picture(0f, Color.gray), Vector3.zero);
		DrawnFinal trace = Brush("Trace", XManager.STEP.PreADD, XManager.STEP.ADD, pen, eraser, win);
		DrawnFinal ink = Brush("Ink", XManager.STEP.ADD, XManager.STEP.DEL, pen, eraser, win);
		xm.step01 = trace.gameObject;
		xm.step1 = ink.gameObject;
		xm.step2 = Make("Done", done, Vector3.zero, false);
		xm.XObject = Make("Pen rest", null, new Vector3(3f, -3f, 0f));
		xm.soundMachine = AudioClip.Create("Machine", 44100, 1, 44100, false);
		trace.Objects2InActiveOnFill = new[] { Make("Trace hint", null, Vector3.zero) };
		trace.Objects2Active = new[] { Make("Ink hint", null, Vector3.zero, false) };
		// The ink step switches off the hint that the trace step switched on.
		ink.Objects2InActiveOnFill = trace.Objects2Active;
		ink.ObjectsActiveOnClean = new[] { Make("All clean", null, Vector3.zero, false) };

		PaperControl paper = (PaperControl)Make("Paper", Picture(50f, Color.gray), new Vector3(0f, 0f, -1f), false).AddComponent(typeof(PaperControl));
		paper.s = new[] { 50f, 45f, 40f }.Select(r => Picture(r, Color.gray)).ToList();
		paper.winEffect = win;
		paper.myHint = Make("Paper hint", null, Vector3.zero);
		xm.sPaper = paper.gameObject;

		TattoosChoose choose = (TattoosChoose)Make("Tattoo button", drawn, new Vector3(-4f, 4f, 0f)).AddComponent(typeof(TattoosChoose));
		choose.thing2Hide = Make("Tattoo menu", null, Vector3.zero);
		choose.sDrawn = drawn;
		choose.sDone = done;

		InkManager inks = (InkManager)Make("Inks", null, Vector3.zero).AddComponent(typeof(InkManager));
		inks.pen = pen;
		inks.inkParent = Make("Ink pieces", null, Vector3.zero).transform;
		foreach(Vector3 p in new[] { new Vector3(-0.5f, -0.2f, 0f), new Vector3(0f, 0.2f, 0f), new Vector3(0.5f, 0.6f, 0f) }) {
			GameObject piece = Make("Ink piece", null, p);
			// These pieces have no sprite, so each collider is a one-unit box.
			piece.AddComponent(typeof(BoxCollider2D));
			piece.transform.parent = inks.inkParent;
		}
	}
}
