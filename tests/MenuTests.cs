/*
 * Builds small menu, button, dress-up, effect, pop-up and promotion scenes with the shared
 * scene-test helpers and checks the active states, positions, sprites and logged calls that
 * result. Time moves only through Frame and PlayerLoop.Run, so tweens and sound-based waits are
 * checked both part-way and after their end. AdsApp and Menu are shared setups: AdsApp adds a
 * LoadAdsApp object whose TestConnect and LoadXmlImage both point at a local XML file and marks
 * the network reachable, and Menu adds three ShowUpMenuButtons with hidden panels, ads and a
 * full-screen camera. Scene changes work by registering a builder in PlayerLoop.scenes under a
 * name and then calling Application.LoadLevel with that name.
 */
using System;
using UnityEngine;
using Xunit;

public class MenuTests : SceneTest {

	[Fact]
	public void AMenuButtonSwapsThePanelContentSlidingDownAndBack () {
		// The panel and its frame both sit at y 2; the close object is tagged Button, and the two
		// contents are children of the panel.
		GameObject panel = Make("Panel", 0f, 2f), close = Make("Close"), content = Make("Content"), other = Make("Other");
		close.tag = "Button";
		close.transform.parent = content.transform.parent = other.transform.parent = panel.transform;
		panel.transform.parent = Make("Frame", 0f, 2f).transform;
		MainGUI menu = Add<MainGUI>(Make("Menu", 3f)), second = Add<MainGUI>(Make("Second", 4f));
		menu.showPanel = second.showPanel = panel;
		menu.myGUI2Show = content;
		second.myGUI2Show = other;
		menu.mySelectEffect = Make("Glow");
		Frame();
		Assert.False(panel.activeSelf || menu.mySelectEffect.activeSelf);
		menu.onButtonDownListener();
		// Opening drops the panel to local y -5; after 0.6 s it has slid back to 0.
		Assert.Equal(-5f, panel.transform.localPosition.y);
		Assert.True(close.activeSelf && content.activeSelf && menu.mySelectEffect.activeSelf);
		Assert.False(other.activeSelf);
		Assert.Equal(-0.1f, menu.mySelectEffect.transform.position.y, 3);
		PlayerLoop.Run(0.6f);
		Assert.Equal(0f, panel.transform.localPosition.y, 3);
		second.onButtonDownListener();
		// A swap starts with the panel in place and slides it down with the old content still
		// shown; the content changes only once the panel is back at 0, about 1.1 s later.
		Assert.Equal(0f, panel.transform.localPosition.y);
		PlayerLoop.Run(0.3f);
		Assert.True(panel.transform.localPosition.y < -1f && content.activeSelf);
		PlayerLoop.Run(0.8f);
		Assert.Equal(0f, panel.transform.localPosition.y, 3);
		Assert.True(close.activeSelf && other.activeSelf);
		Assert.False(content.activeSelf);
	}

	[Fact]
	public void GuiButtonsShowAndHideTheirGuiAndAGroupHidesItself () {
		// Both buttons need colliders because Click reaches them at x 2 and x 4.
		GUIactive show = Add<GUIactive>(Make("Show", 2f)), hide = Add<GUIactive>(Make("Hide", 4f));
		Add<BoxCollider2D>(show.gameObject);
		Add<BoxCollider2D>(hide.gameObject);
		show.myGUI = hide.myGUI = Make("Gui");
		hide.mode = GUIactive.MODE.HIDE;
		show.myGUI.SetActive(false);
		// The ButtonMamnger sits under its own group, which HideParent is expected to hide.
		ButtonMamnger button = Add<ButtonMamnger>(Make("Close"));
		button.transform.parent = Make("Group").transform;
		Frame();
		Click(2f, 0f);
		Assert.True(show.myGUI.activeSelf);
		Click(4f, 0f);
		Assert.False(show.myGUI.activeSelf);
		button.HideParent();
		Assert.False(button.transform.parent.gameObject.activeSelf);
	}

	// LoadAdsApp asks the sample document beside the game; a wrong address never answers.
	static GameObject AdsApp (bool answers = true) {
		GameObject app = Make("LoadAdsApp");
		// The address is a file URI under the test's base directory, and LoadXmlImage is given the
		// same one.
		Add<TestConnect>(app).address = new Uri(AppContext.BaseDirectory + (answers ? "LoadXmlImage.xml" : "none.xml")).AbsoluteUri;
		Add<LoadXmlImage>(app).address = app.GetComponent<TestConnect>().address;
		// The network is marked reachable because the promotion is expected to hide when it is
		// not.
		Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		return app;
	}

	ShowUpMenuButton[] Menu () {
		GameObject panels = Make("Panels"), buttons = Make("Buttons");
		ShowUpMenuButton[] menu = { Add<ShowUpMenuButton>(Make("A")), Add<ShowUpMenuButton>(Make("B")), Add<ShowUpMenuButton>(Make("End")) };
		foreach(ShowUpMenuButton b in menu) {
			b.transform.parent = buttons.transform;
			b.myPanel = Make("Panel " + b.name);
			b.myPanel.transform.parent = panels.transform;
			b.myPanel.SetActive(false);
			b.menu1 = Make("Menu 1");
			b.menu2 = Make("Menu 2");
			b.menu1.SetActive(false);
			b.menu2.SetActive(false);
		}
		// Only the first button gets a glow effect, and only the third is an end button.
		menu[0].myEffect = Make("Glow");
		menu[2].isEnd = true;
		Add<MyAdsManager>(Make("Ads"));
		Add<FullScreen>(Add<Camera>(Make("CameraP")).gameObject);
		panels.SetActive(false);
		Frame();
		return menu;
	}

	[Fact]
	public void MenuButtonsSwapPanelsAndTheEndButtonFreesTheBannerStrip () {
		AdsApp();
		ShowUpMenuButton[] menu = Menu();
		Frame();
		Camera camera = GameObject.Find("CameraP").GetComponent<Camera>();
		// The camera rect starts at y 0.1, leaving a strip at the bottom, and the end button is
		// expected to take it back to 0.
		Assert.Equal(0.1f, camera.rect.y);
		menu[0].OnClick();
		Assert.True(menu[0].myPanel.activeSelf && menu[0].myEffect.transform.parent == menu[0].transform);
		Assert.False(menu[1].myPanel.activeSelf);
		// The selected button grows to 1.1 and shrinks back to 1 when another one is picked.
		Assert.Equal(1.1f, menu[0].transform.localScale.x);
		menu[1].OnClick();
		Assert.Equal(1f, menu[0].transform.localScale.x);
		PlayerLoop.Run(0.3f);
		// The old panel slides out (x above 1 at 0.3 s) and is back at x 0 by 1.3 s, when the new
		// panel is the one shown.
		Assert.True(menu[0].myPanel.transform.position.x > 1f);
		PlayerLoop.Run(1f);
		Assert.Equal(0f, menu[0].myPanel.transform.position.x, 3);
		Assert.True(menu[1].myPanel.activeSelf);
		Assert.False(menu[0].myPanel.activeSelf);
		// The end button's click is expected to produce a "Banner hidden" entry.
		Assert.Contains("Banner hidden", Log(menu[2].OnClick));
		Frame();
		Assert.Equal(0f, camera.rect.y);
		Assert.True(menu[2].menu1.activeSelf && menu[2].menu2.activeSelf);
	}

	[Fact]
	public void TheEndButtonWorksOnceAndOnlyWhenConnected () {
		AdsApp(false);
		ShowUpMenuButton[] menu = Menu();
		Frame();
		// This first click comes while the connection has not answered; with Connected then forced
		// true, the second click is still expected not to hide the banner or open the menus.
		menu[2].OnClick();
		GameObject.Find("LoadAdsApp").GetComponent<TestConnect>().Connected = true;
		Assert.DoesNotContain("Banner hidden", Log(menu[2].OnClick));
		Assert.False(menu[2].menu1.activeSelf);
		Assert.True(GameObject.Find("CameraP").GetComponent<FullScreen>().EnableBanner);
	}

	[Fact]
	public void DressUpSwapsSpritesWithOneWinEffectAtATime () {
		SpriteRenderer target = Add<SpriteRenderer>(Make("Doll"));
		DressUpButton hat = Add<DressUpButton>(Make("Hat")), cap = Add<DressUpButton>(Make("Cap"));
		hat.srTarget = cap.srTarget = target;
		hat.s2Change = Picture(Color.gray);
		cap.s2Change = Picture(Color.yellow);
		// Both buttons share one win effect at x 9, tagged Win and so counted itself; two clicks
		// leaving two Win objects means one copy at a time.
		hat.winEffect = cap.winEffect = Make("Win", 9f);
		hat.winEffect.tag = "Win";
		hat.OnClick();
		cap.OnClick();
		Assert.Same(cap.s2Change, target.sprite);
		Assert.Equal(2, Count("Win"));
		ChangeSprite change = Add<ChangeSprite>(Make("Change"));
		change.sr2Change = target;
		change.otherSr = Add<SpriteRenderer>(Make("Mirror"));
		// With changeOtherSP on, the sprite also goes to the mirror renderer.
		change.changeOtherSP = true;
		change.s = hat.s2Change;
		change.thing2Hide = Make("Hint");
		change.onButtonDownAction();
		Assert.Same(change.s, change.otherSr.sprite);
		Assert.Same(change.s, target.sprite);
		Assert.False(change.thing2Hide.activeSelf);
	}

	[Fact]
	public void TheDrawnTattooIsSavedShownInALaterSceneAndReset () {
		DrawnFinal hand = Brush("Hand", XManager.STEP.ADD, DrawnFinal.MODE.TEXT, Picture(Color.gray), Picture(Color.yellow).texture);
		TattooSelect save = Add<TattooSelect>(Make("Save", 4f));
		Add<BoxCollider2D>(save.gameObject);
		save.saveSprite = true;
		save.myHandSR = hand.GetComponent<SpriteRenderer>();
		save.myHeadSR = Add<SpriteRenderer>(Make("Head"));
		save.myHeadSR.sprite = Picture(Color.gray);
		Frame();
		Click(4f, 0f);
		// The builder is registered before the load, so the Show scene contains a TattooSelect
		// that reads the saved hand and head.
		PlayerLoop.scenes["Show"] = () => {
			TattooSelect show = Add<TattooSelect>(Make("Show"));
			show.getHand = show.getHead = true;
			show.myHandSR = Add<SpriteRenderer>(Make("Hand"));
			show.myHeadSR = Add<SpriteRenderer>(Make("Head"));
		};
		Application.LoadLevel("Show");
		Frame();
		TattooSelect shown = GameObject.Find("Show").GetComponent<TattooSelect>();
		// The later scene is expected to show the very cover texture object, not a copy.
		Assert.Same(hand.coverTex, shown.myHandSR.sprite.texture);
		Assert.Same(save.myHeadSR.sprite, shown.myHeadSR.sprite);
		TattooSelect reset = Add<TattooSelect>(Make("Reset"));
		reset.isReset = true;
		reset.myHandSR = shown.myHandSR;
		reset.myHeadSR = shown.myHeadSR;
		Frame();
		// TattooSelect.handS is static and so outlasts the scene load; the reset object is
		// expected to clear it and the head sprite on its first frame.
		Assert.Null(TattooSelect.handS);
		Assert.Null(shown.myHeadSR.sprite);
	}

	[Fact]
	public void TweenEffectsReachTheirTargets () {
		GameObject mover = Make("Mover", 1f, 1f);
		mover.SetActive(false);
		MoveEffect move = Add<MoveEffect>(mover);
		move.startOffsetPos = new Vector3(-1f, 0f, 0f);
		move.endOffsetPos = new Vector3(1f, 0f, 0f);
		move.time = 0.5f;
		Add<Drag>(mover);
		Add<BoxCollider2D>(mover);
		mover.SetActive(true);
		// Activation is expected to place the mover at its start offset at once: x 1 + -1 = 0.
		Assert.Equal(0f, mover.transform.position.x);
		RotationEffect turn = Add<RotationEffect>(Make("Turn"));
		turn.targetRotation = new Vector3(0f, 0f, 90f);
		ScaleEffect grow = Add<ScaleEffect>(Make("Grow"));
		grow.targetScale = new Vector3(2f, 2f, 1f);
		ShakeEffect shake = Add<ShakeEffect>(Make("Shake", 3f));
		shake.amount = new Vector3(0.5f, 0.5f, 0f);
		turn.time = grow.time = shake.time = 0.5f;
		PlayerLoop.Run(0.3f);
		// At 0.3 s the shake is under way and x has left 3.
		Assert.NotEqual(3f, shake.transform.position.x);
		PlayerLoop.Run(0.3f);
		// After 0.6 s the 0.5 s tweens have ended: the mover reaches 1 + 1 = 2 and the shake
		// settles back at 3.
		Assert.Equal(2f, mover.transform.position.x, 3);
		// A 90 degree turn about z takes (1, 0, 0) to (0, 1, 0), so y reads 1.
		Assert.Equal(1f, (turn.transform.rotation * new Vector3(1f, 0f, 0f)).y, 3);
		Assert.Equal(2f, grow.transform.localScale.x, 3);
		Assert.Equal(3f, shake.transform.position.x, 3);
		// A drag from the mover's spot (2, 1) to the origin is expected to leave the mover where
		// the tween put it.
		Stroke(2f, 1f, 0f, 0f);
		Assert.Equal(2f, mover.transform.position.x, 3);
	}

	[Fact]
	public void PopUpsColliderLayersAndEyesDoTheirPart () {
		GameObject popUp = Make("PopUp");
		popUp.SetActive(false);
		PopUpSound pop = Add<PopUpSound>(popUp);
		// This is a 1 s clip (44100 samples at 44100 Hz); nextThing is expected only after the
		// clip ends, not yet at 1.4 s but by 1.6 s, when the pop-up itself is gone.
		pop.au = AudioClip.Create("Pop", 44100, 1, 44100, false);
		pop.nextThing = Make("Next");
		pop.nextThing.SetActive(false);
		popUp.SetActive(true);
		setLayer layer = Add<setLayer>(Make("Layer", 0f, 0f, 0f, Picture(Color.gray)));
		layer.LayerSort = 3;
		layer.LayerName = "Front";
		ResetCollider reset = Add<ResetCollider>(Make("Reset", 5f));
		EyeController eye = Add<EyeController>(Make("Eye")), face = Add<EyeController>(Make("Face eye", 2f));
		face.transform.parent = Make("Face", 2f).transform;
		// With the pointer at (1, 0), the eye at the origin shifts 0.03 toward it, and the eye
		// under the face at x 2 shifts 0.03 the other way because the pointer lies to its left.
		Point(1f, 0f);
		PlayerLoop.Run(1.4f);
		Assert.False(pop.nextThing.activeSelf);
		Assert.Equal(3, layer.renderer.sortingOrder);
		Assert.Equal("Front", layer.renderer.sortingLayerName);
		Assert.True(reset.collider2D.isTrigger);
		Assert.Equal(0.03f, eye.transform.localPosition.x, 3);
		Assert.Equal(-0.03f, face.transform.localPosition.x, 3);
		PlayerLoop.Run(0.2f);
		Assert.True(pop.nextThing.activeSelf && popUp == null);
		eye.Reset();
		// A pointer straight above the eye gives no sideways shift.
		Point(0f, 1f);
		Frame();
		Assert.Equal(0f, eye.transform.localPosition.x);
	}

	XmlImage Promotion (bool isFirst) {
		GameObject go = Make(isFirst ? "First" : "End", 0f, 0f, 0f, Picture(Color.gray));
		// The object stays off while XmlImage is added and set up and is switched on only
		// afterwards, so its start-up sees isFirst and myXmlImage.
		go.SetActive(false);
		XmlImage image = Add<XmlImage>(go);
		image.myXmlImage = go.GetComponent<SpriteRenderer>();
		image.isFirst = isFirst;
		go.SetActive(true);
		return image;
	}

	[Fact]
	public void ThePromotionShowsTheLoadedImageInALaterSceneAndOpensItsStorePage () {
		LoadXmlImage app = AdsApp().GetComponent<LoadXmlImage>();
		// The 0.1 s lets the loader finish before the promotions are built.
		PlayerLoop.Run(0.1f);
		PlayerLoop.scenes["Menu"] = () => Promotion(true);
		Application.LoadLevel("Menu");
		XmlImage first = GameObject.Find("First").GetComponent<XmlImage>(), end = Promotion(false);
		// The first promotion shows mySprite and the end one mySpriteEnd; the loaded image is 4 px
		// wide.
		Assert.Same(app.mySprite, first.myXmlImage.sprite);
		Assert.Same(app.mySpriteEnd, end.myXmlImage.sprite);
		Assert.Equal(4, app.mySprite.texture.width);
		// gotoLink on the first image is expected to open its store page as a market link.
		Assert.Contains("OpenURL market://details?id=com.example.first", Log(() => first.gameObject.SendMessage("gotoLink")));
		// Destroying through the end image is expected to remove the first one as well after a
		// frame; == null is true for destroyed objects.
		end.gameObject.SendMessage("DestroyXmlImage");
		Frame();
		Assert.True(first == null && end == null);
	}

	[Fact]
	public void ThePromotionHidesOfflineUnconnectedOrWithoutImageOrId () {
		GameObject app = AdsApp();
		PlayerLoop.Run(0.1f);
		// Going offline hides the first promotion; reachability is then restored so the later
		// cases turn on the id, the sprite and the connection.
		Application.internetReachability = NetworkReachability.NotReachable;
		Assert.False(Promotion(true).gameObject.activeSelf);
		Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		// An empty end id hides the end promotion, a missing sprite hides the first one, and a
		// failed connection hides the end one again.
		app.GetComponent<LoadXmlImage>().GooglePlayIdEnd = "";
		Assert.False(Promotion(false).gameObject.activeSelf);
		app.GetComponent<LoadXmlImage>().mySprite = null;
		Assert.False(Promotion(true).gameObject.activeSelf);
		app.GetComponent<TestConnect>().Connected = false;
		Assert.False(Promotion(false).gameObject.activeSelf);
	}
}
