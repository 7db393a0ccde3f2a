// Test helpers: a new scene for each test, objects built as a scene builds them, and the pointer.
using System;
using System.IO;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

public abstract class SceneTest {
	protected SceneTest () {
		PlayerLoop.Reset();
		XManager.currentStep = XManager.STEP.NONE;
		Make("Main Camera", 0f, 0f, -10f).tag = "MainCamera";
		Add<Camera>(GameObject.Find("Main Camera"));
	}

	protected static GameObject Make (string name, float x = 0f, float y = 0f, float z = 0f, Sprite sprite = null) {
		GameObject go = new GameObject(name);
		go.transform.position = new Vector3(x, y, z);
		if(sprite != null)
			Add<SpriteRenderer>(go).sprite = sprite;
		return go;
	}

	protected static T Add<T> (GameObject go) {
		return (T)(object)go.AddComponent(typeof(T));
	}

	// A 100 pixel square picture of one colour, with a transparent band at columns 55 to 69.
	protected static Sprite Picture (Color color) {
		Texture2D tex = new Texture2D(100, 100);
		for(int i = 0; i < 100; i++)
			for(int j = 0; j < 100; j++)
				tex.SetPixel(i, j, i >= 55 && i < 70 ? new Color(1f, 1f, 1f, 0f) : color);
		return Sprite.Create(tex, new Rect(0, 0, 100, 100), new Vector2(.5f, .5f));
	}

	protected static int Count (string tag) {
		return GameObject.FindGameObjectsWithTag(tag).Length;
	}

	protected static void Point (float x, float y) {
		PlayerLoop.pointer = new Vector3(500f + 100f * x, 500f + 100f * y, 0f);
	}

	protected static void Frame () {
		PlayerLoop.Frame(0.02f);
	}

	protected static void Click (float x, float y) {
		Point(x, y);
		PlayerLoop.button = true;
		Frame();
		PlayerLoop.button = false;
		Frame();
	}

	// Held strokes along the given points, each a frame; released at the end.
	protected static void Stroke (params float[] xy) {
		for(int i = 0; i + 1 < xy.Length; i += 2) {
			Point(xy[i], xy[i + 1]);
			PlayerLoop.button = true;
			Frame();
		}
		PlayerLoop.button = false;
		Frame();
	}

	// Rows of strokes over the whole 100 pixel picture at the origin, until the step changes.
	protected static void CoverRows () {
		XManager.STEP step = XManager.currentStep;
		for(float y = -0.6f; y < 1.1f; y += 0.4f)
			for(float x = -1f; x < 1.05f && XManager.currentStep == step; x += 0.1f)
				Stroke(x, y, x + 0.1f, y);
	}

	protected static string Log (Action action) {
		TextWriter console = Console.Out;
		StringWriter log = new StringWriter();
		Console.SetOut(log);
		try {
			action();
		} finally {
			Console.SetOut(console);
		}
		return log.ToString();
	}

	protected static DrawnFinal Brush (string name, XManager.STEP step, DrawnFinal.MODE mode, Sprite sprite, Texture2D cover) {
		DrawnFinal brush = Add<DrawnFinal>(Make(name, 0f, 0f, 0f, sprite));
		brush.myXStep = step;
		brush.mode = mode;
		brush.coverTex = cover;
		brush.penObject = Make("Pen");
		brush.easeObject = Make("Eraser");
		brush.winEffect = Make("Win");
		brush.winEffect.tag = "Win";
		brush.Objects2Active = brush.Objects2InActiveOnFill = brush.ObjectsActiveOnClean = new GameObject[0];
		return brush;
	}

	// XManager with its steps: step01 traces in PreADD, step1 inks in ADD, both TEXT.
	protected static XManager Manager () {
		XManager xm = Add<XManager>(Make("XManager"));
		xm.step0 = Make("Skin", 0f, 0f, 0f, Picture(Color.gray));
		xm.step01 = Brush("Trace", XManager.STEP.PreADD, DrawnFinal.MODE.TEXT, Picture(Color.gray), null).gameObject;
		xm.step1 = Brush("Ink", XManager.STEP.ADD, DrawnFinal.MODE.TEXT, Picture(Color.gray), null).gameObject;
		xm.step2 = Make("Done", 0f, 0f, 0f, Picture(Color.gray));
		xm.sPaper = Make("Paper");
		xm.sPaper.SetActive(false);
		xm.XObject = Make("Pen rest", 3f, -3f);
		return xm;
	}
}
