/*
 * Builds small tattoo-drawing scenes with the shared scene-test helpers and checks how XManager's
 * steps advance, how the paper, tracing, wiping and ink pieces react in their steps, and what each
 * DrawnFinal brush mode leaves in the shown texture. Time moves only through Frame and
 * PlayerLoop.Run, so delays are checked by running just short of them and just past them.
 * XManager.currentStep is static, and tests often set it by hand after the first Frame to put a
 * component straight into the step under test. Painted builds one brush, strokes it once and
 * returns the texture it paints on, which the pixel tests then read at chosen points.
 */
using UnityEngine;
using Xunit;

public class DrawingTests : SceneTest {
	/// <summary>
	/// The shown picture starts as skin and the cover as ink, so a pixel reading skin was left
	/// unpainted and one reading ink took the cover's colour.
	/// </summary>
	static readonly Color skin = new Color(0.8f, 0.6f, 0.5f), ink = new Color(0.1f, 0.1f, 0.2f);

	[Fact]
	public void ChoosingATattooSetsTheStepsAndStartsThePaperStepASecondLater () {
		XManager xm = Manager();
		TattoosChoose choose = Add<TattoosChoose>(Make("Choose"));
		choose.thing2Hide = Make("Menu");
		choose.sDrawn = Picture(ink);
		choose.sDone = Picture(skin);
		// This collider is added before the first frame; the last assert expects step2 to end with
		// exactly this one, switched to a trigger.
		Add<BoxCollider2D>(xm.step2);
		Frame();
		choose.doAction();
		Assert.False(choose.thing2Hide.activeSelf);
		Assert.Same(choose.sDrawn, xm.step0.GetComponent<SpriteRenderer>().sprite);
		Assert.Same(choose.sDrawn.texture, xm.step01.GetComponent<DrawnFinal>().coverTex);
		Assert.Same(choose.sDrawn.texture, xm.step1.GetComponent<DrawnFinal>().coverTex);
		Assert.Same(choose.sDone, xm.step2.GetComponent<SpriteRenderer>().sprite);
		// The change lands between 0.9 s and 1.1 s after the choice: the step is still NONE at the
		// first check and PAPER at the second.
		PlayerLoop.Run(0.9f);
		Assert.Equal(XManager.STEP.NONE, XManager.currentStep);
		PlayerLoop.Run(0.2f);
		Assert.Equal(XManager.STEP.PAPER, XManager.currentStep);
		Assert.True(xm.sPaper.activeSelf && xm.step0.activeSelf);
		Assert.False(xm.step2.activeSelf);
		Assert.True(Assert.Single(xm.step2.GetComponents<Collider2D>()).isTrigger);
	}

	[Fact]
	public void ALaterStepChangeWithinTheSecondWins () {
		XManager xm = Manager();
		Frame();
		xm.changeStep(XManager.STEP.PAPER);
		PlayerLoop.Run(0.5f);
		xm.changeStep(XManager.STEP.ADD);
		// In total 1.05 s have passed since the PAPER change, beyond the one-second wait seen
		// above, yet ADD, from the call 0.55 s ago, is the step expected.
		PlayerLoop.Run(0.55f);
		Assert.Equal(XManager.STEP.ADD, XManager.currentStep);
	}

	[Fact]
	public void ClicksPeelThePaperAndTheLastOneStartsTracing () {
		PaperControl paper = Add<PaperControl>(Make("Paper", 0f, 0f, 0f, Picture(skin)));
		// There are three peel stages: each click shows the next sprite, and the click after the
		// last one clears the sprite.
		paper.s = new System.Collections.Generic.List<Sprite> { Picture(skin), Picture(skin), Picture(skin) };
		paper.myHint = Make("Hint");
		paper.winEffect = Make("Win");
		// The tag is what the Count("Win") checks below look for.
		paper.winEffect.tag = "Win";
		Frame();
		XManager.currentStep = XManager.STEP.PAPER;
		// The first click is expected to drop the step to NONE, so the later clicks work without
		// PAPER being set again.
		Click(0f, 0f);
		Assert.Same(paper.s[1], paper.GetComponent<SpriteRenderer>().sprite);
		Assert.Equal(XManager.STEP.NONE, XManager.currentStep);
		Click(0f, 0f);
		Assert.Same(paper.s[2], paper.GetComponent<SpriteRenderer>().sprite);
		Assert.Equal(1, Count("Win"));
		Click(0f, 0f);
		Assert.Null(paper.GetComponent<SpriteRenderer>().sprite);
		Assert.False(paper.myHint.activeSelf);
		Assert.Equal(XManager.STEP.PreADD, XManager.currentStep);
		Assert.Equal(2, Count("Win"));
		Assert.False(paper.collider2D.enabled);
	}

	[Fact]
	public void TracingTheCoverInItsStepPraisesTurnsThingsOnAndMovesOn () {
		XManager xm = Manager();
		DrawnFinal trace = xm.step01.GetComponent<DrawnFinal>();
		trace.coverTex = Picture(ink).texture;
		// All three flags are on, so one completed trace exercises the praise, the objects and the
		// step change together.
		trace.nullOnStart = trace.changeStepOnDone = trace.ActiveObjectsOnDone = true;
		trace.nextXStep = XManager.STEP.ADD;
		trace.Objects2Active = new[] { Make("Ink hint") };
		trace.Objects2Active[0].SetActive(false);
		trace.Objects2InActiveOnFill = new[] { Make("Trace hint") };
		SoundSay say = Add<SoundSay>(Make("Voice"));
		// 441000 samples at 44100 Hz make a 10 s clip, long enough to still be playing when it is
		// checked right after the trace.
		say.praises = new[] { AudioClip.Create("Great", 441000, 1, 44100, false) };
		Frame();
		// The Win objects are counted first, so the later check sees just the one win effect the
		// trace adds.
		int wins = Count("Win");
		XManager.currentStep = XManager.STEP.PreADD;
		// A short stroke alone does not complete the trace; CoverRows then finishes it.
		Stroke(-0.2f, 0f, 0.2f, 0f);
		Assert.False(say.audio.isPlaying);
		CoverRows();
		Assert.True(say.audio.isPlaying);
		Assert.True(trace.Objects2Active[0].activeSelf);
		Assert.False(trace.Objects2InActiveOnFill[0].activeSelf);
		Assert.Equal(XManager.STEP.ADD, XManager.currentStep);
		Assert.Equal(wins + 1, Count("Win"));
		// Once the trace is filled, the shown texture is expected to match the cover pixel for
		// pixel.
		Assert.Equal(trace.coverTex.GetPixels(), trace.GetComponent<SpriteRenderer>().sprite.texture.GetPixels());
	}

	[Fact]
	public void WipingInTheDeleteStepClearsTheInkAndShowsWhatWaitsForIt () {
		XManager xm = Manager();
		DrawnFinal wipe = xm.step1.GetComponent<DrawnFinal>();
		wipe.coverTex = Picture(ink).texture;
		wipe.changeStepOnDone = wipe.ActiveObjectsOnDone = true;
		wipe.ObjectsActiveOnClean = new[] { Make("Clean") };
		wipe.ObjectsActiveOnClean[0].SetActive(false);
		wipe.lazeObject = Make("Laze");
		// step2 starts hidden, so the check after the DEL step can see it being shown.
		xm.step2.SetActive(false);
		Frame();
		XManager.currentStep = XManager.STEP.DEL;
		// A second frame runs after the step is set, and the mode and visibility checks read its
		// result.
		Frame();
		Assert.Equal(DrawnFinal.MODE.DEL, wipe.mode);
		Assert.True(xm.step2.activeSelf);
		Assert.False(xm.step0.activeSelf);
		Point(0f, 0f);
		// With the pointer at the origin and the button held, the wipe is pressed there; this is
		// expected to show lazeObject and easeObject while the clean objects stay hidden.
		PlayerLoop.button = true;
		Frame();
		Assert.True(wipe.lazeObject.activeSelf && wipe.easeObject.activeSelf);
		Assert.False(wipe.ObjectsActiveOnClean[0].activeSelf);
		CoverRows();
		Assert.False(wipe.lazeObject.activeSelf);
		Assert.True(wipe.ObjectsActiveOnClean[0].activeSelf);
		Assert.Equal(XManager.STEP.NONE, XManager.currentStep);
	}

	[Fact]
	public void InkPiecesShowNearThePenInTheAddStepAndAllWhenItEnds () {
		InkManager inks = Add<InkManager>(Make("Inks"));
		// The pen sits at the origin with z -10; the piece at x 0.1 is meant to be near it and the
		// one at x 2 far from it.
		inks.pen = Make("Pen", 0f, 0f, -10f);
		inks.inkParent = Make("Pieces").transform;
		Transform near = Add<BoxCollider2D>(Make("Piece", 0.1f)).transform, far = Add<BoxCollider2D>(Make("Piece", 2f)).transform;
		near.parent = far.parent = inks.inkParent;
		Frame();
		XManager.currentStep = XManager.STEP.ADD;
		PlayerLoop.Run(0.1f);
		Assert.True(near.gameObject.activeSelf);
		Assert.False(far.gameObject.activeSelf);
		XManager.currentStep = XManager.STEP.DEL;
		Frame();
		Assert.True(far.gameObject.activeSelf);
		// Leaving the ADD step is expected to show every piece and remove the InkManager
		// component.
		Assert.Null(inks.GetComponent<InkManager>());
	}

	// A short held stroke from x fromX to 0.2 at y 0: from pixel -15 (x -0.5) to 55 on row 35, after
	// the brush's R/2 shift. The cover, also the stamp, is see-through at columns 55 to 69.
	Texture2D Painted (DrawnFinal.MODE mode, XManager.STEP step = XManager.STEP.ADD, float fromX = -0.5f) {
		Sprite picture = Picture(skin);
		DrawnFinal brush = Brush("Brush", XManager.STEP.ADD, mode, picture, Picture(ink).texture);
		brush.myColor = Color.yellow;
		brush.muc = brush.coverTex;
		XManager.SXObject = Make("Pen rest");
		Frame();
		// The step is set after Frame; passing a step other than ADD, the brush's own, checks that
		// nothing is painted.
		XManager.currentStep = step;
		Stroke(fromX, 0f, 0.2f, 0f);
		return brush.GetComponent<SpriteRenderer>().sprite.texture;
	}

	[Fact]
	public void EachModePaintsItsOwnWay () {
		// Column 40 lies on the stroke (pixels -15 to 55) where the cover is opaque, so TEXT
		// copies the cover's ink there; column 60 lies in the see-through columns 55 to 69, and
		// (83, 63) is off the stroke row.
		Texture2D text = Painted(DrawnFinal.MODE.TEXT);
		Assert.Equal(ink, text.GetPixel(40, 35));
		Assert.Equal(new Color(0f, 0f, 0f, 0.002f), text.GetPixel(60, 35));
		Assert.Equal(skin, text.GetPixel(83, 63));
		// DEL leaves a near-clear pixel with alpha 0.02 on the stroke.
		Assert.Equal(0.02f, Painted(DrawnFinal.MODE.DEL).GetPixel(40, 35).a);
		// CO paints myColor, yellow, on the stroke and clears the see-through columns to alpha 0.
		Texture2D co = Painted(DrawnFinal.MODE.CO);
		Assert.Equal(Color.yellow, co.GetPixel(40, 35));
		Assert.Equal(0f, co.GetPixel(60, 35).a);
		Assert.Equal(skin, co.GetPixel(83, 63));
		// BIGCO also reaches points off the stroke row, (83, 63) and (40, 95).
		Texture2D big = Painted(DrawnFinal.MODE.BIGCO);
		Assert.Equal(Color.yellow, big.GetPixel(83, 63));
		Assert.Equal(Color.yellow, big.GetPixel(40, 95));
		// A press held still paints a round spot; a stamp near the left edge shrinks to fit.
		Texture2D spot = Painted(DrawnFinal.MODE.TEXT, fromX: 0.2f);
		Assert.Equal(ink, spot.GetPixel(40, 35));
		// (40, 35) lies 15 px from the spot at column 55 on the same row, and (26, 6) about 41 px
		// away diagonally; only the first is expected inside the spot.
		Assert.Equal(skin, spot.GetPixel(26, 6));
		Assert.Equal(Color.yellow, Painted(DrawnFinal.MODE.CO, fromX: 0.2f).GetPixel(40, 35));
		// At the same scale as above (10 px per 0.1), x -0.45 maps to pixel -10, so the stamp
		// starts past the left edge.
		Assert.Equal(ink, Painted(DrawnFinal.MODE.ADDTEXT, fromX: -0.45f).GetPixel(3, 25));
	}

	[Fact]
	public void NothingIsPaintedOutsideTheBrushStepOrWhilePaused () {
		// PreADD is not the brush's ADD step, so the pixel stays skin.
		Assert.Equal(skin, Painted(DrawnFinal.MODE.CO, XManager.STEP.PreADD).GetPixel(40, 35));
		// With time stopped, the same stroke in the right step is also expected to leave skin.
		Time.timeScale = 0f;
		Assert.Equal(skin, Painted(DrawnFinal.MODE.CO).GetPixel(40, 35));
	}

	[Fact]
	public void FillAndClearLookOnlyAtTheTenByTenSamples () {
		DrawnFinal brush = Brush("Brush", XManager.STEP.ADD, DrawnFinal.MODE.TEXT, Picture(skin), Picture(ink).texture);
		Frame();
		Texture2D shown = brush.GetComponent<SpriteRenderer>().sprite.texture;
		// The shown texture is made equal to the cover and then spoiled at chosen pixels.
		shown.SetPixels(brush.coverTex.GetPixels());
		shown.SetPixel(5, 5, skin);
		shown.SetPixel(60, 10, skin);
		// Wrong pixels at (5, 5) and at (60, 10), inside the cover's see-through columns 55 to 69,
		// still let the fill pass, and the passing check is expected to set (5, 5) to ink; a wrong
		// pixel at (10, 10) makes it fail.
		Assert.True(brush.checkFill());
		Assert.Equal(ink, shown.GetPixel(5, 5));
		shown.SetPixel(10, 10, skin);
		Assert.False(brush.checkFill());
		// 10000 default colours, all transparent black, replace the shown pixels.
		shown.SetPixels(new Color[10000]);
		shown.SetPixel(5, 5, skin);
		// Alpha 0.02 at (20, 30) still counts as clear and 0.03 does not, so the clear limit lies
		// between them; the skin pixel at (5, 5) does not stop the pass.
		shown.SetPixel(20, 30, new Color(0f, 0f, 0f, 0.02f));
		Assert.True(brush.checkClear());
		shown.SetPixel(20, 30, new Color(0f, 0f, 0f, 0.03f));
		Assert.False(brush.checkClear());
	}

	[Fact]
	public void ColoursMatchBelowTheirDistance () {
		// Here blue differs by 0.09 and alpha by a full 1, yet the colours match, while blue alone
		// 0.11 apart fails; so Compare's limit lies between 0.09 and 0.11, and alpha does not
		// break a match.
		Assert.True(ColorDes.Compare(new Color(0.5f, 0.5f, 0.5f, 0f), new Color(0.5f, 0.5f, 0.59f, 1f)));
		Assert.False(ColorDes.Compare(new Color(0.5f, 0.5f, 0.5f), new Color(0.5f, 0.5f, 0.61f)));
		// Green differs from gray by 0.3: a limit of 0.31 matches and 0.29 does not.
		Assert.True(ColorDes.CompareValue(Color.gray, new Color(0.5f, 0.8f, 0.5f), 0.31f));
		Assert.False(ColorDes.CompareValue(Color.gray, new Color(0.5f, 0.8f, 0.5f), 0.29f));
	}
}
