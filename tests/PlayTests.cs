/*
 * Scene tests that play through the game's objects by building them by hand, stepping frames with
 * PlayerLoop, and aiming the pointer with the SceneTest helpers. Each test wires only the fields
 * its component needs. It then clicks, drags or waits in game time, and checks what changed: the
 * XManager step, active flags, colours, saved PlayerPrefs and the loaded scene name. Waits are
 * split so that one check falls before a delay ends and the next check falls after it.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class PlayTests : SceneTest {

	[Fact]
	public void AStepButtonChangesTheStepASecondLaterAndHides () {
		Manager();
		ButtonChangeStep button = Add<ButtonChangeStep>(Make("Button", 4f));
		Add<BoxCollider2D>(button.gameObject);
		button.myStep = XManager.STEP.ADD;
		button.things2Hide = new[] { Make("Hint") };
		Frame();
		Click(4f, 0f);
		Assert.False(button.gameObject.activeSelf || button.things2Hide[0].activeSelf);
		Assert.Equal(XManager.STEP.NONE, XManager.currentStep);
		PlayerLoop.Run(1f);
		Assert.Equal(XManager.STEP.ADD, XManager.currentStep);
	}

	[Fact]
	public void ScrubbingAPatchClearsItShowsTheToolAndTheCheckerSlidesAway () {
		checkClearnDoneNNext checker = Add<checkClearnDoneNNext>(Make("Checker", 0f, -3f));
		checker.newPos = Make("Slot", 2f, 0f).transform;
		checker.myO = Make("Tool", 0f, -3f);
		Add<BoxCollider2D>(checker.myO);
		Add<Drag>(checker.myO);
		checker.myO.SetActive(false);
		ClearDust patch = Add<ClearDust>(Make("Patch", 0f, 0f, 0f, Picture(Color.gray)));
		patch.canClear = patch.DelCheckerWhenEnd = true;
		patch.checker = checker.gameObject;
		Frame();
		CoverRows();
		Assert.Equal(0.002f, patch.GetComponent<SpriteRenderer>().sprite.texture.GetPixel(50, 50).a);
		Assert.True(patch.checkDone() && checker.myO.activeSelf);
		// After 2.1 seconds the checker and the patch are both inactive, and the ClearDust
		// component has been removed.
		PlayerLoop.Run(2.1f);
		Assert.False(checker.gameObject.activeSelf || patch.gameObject.activeSelf);
		Assert.Null(patch.GetComponent<ClearDust>());
		Point(2f, 0f);
		PlayerLoop.button = true;
		Frame();
		Point(3f, 1f);
		Frame();
		// While the button is held, the tool follows the pointer's y of 1. After release its x is
		// 2, the slot's x, rather than the pointer's 3.
		Assert.Equal(1f, checker.myO.transform.position.y, 3);
		PlayerLoop.button = false;
		Frame();
		Assert.Equal(2f, checker.myO.transform.position.x, 3);
	}

	[Fact]
	public void PatchesCountUpToTheirNumber () {
		ClearnDustAddIn addin = Add<ClearnDustAddIn>(Make("Checker"));
		checkClearnDoneNNext checker = Add<checkClearnDoneNNext>(addin.gameObject);
		addin.numOfDust = checker.numOfDust = 2;
		checker.newPos = Make("Slot").transform;
		checker.myO = Make("Tool");
		checker.myO.SetActive(false);
		Frame();
		Assert.False(addin.canDel());
		checker.OnShow();
		Assert.False(checker.myO.activeSelf);
		Assert.True(addin.canDel());
		checker.OnShow();
		Assert.True(checker.myO.activeSelf);
	}

	[Fact]
	public void TheSpongeLeavesFoamOnDustOncePerSpotWhileTheCheckerIsOn () {
		makeWhenTouchTag sponge = Add<makeWhenTouchTag>(Make("Sponge", 0.2f));
		Add<BoxCollider2D>(sponge.gameObject).isTrigger = true;
		sponge.xaphongPrefab = Make("Foam", 9f);
		sponge.checker = Make("Checker");
		GameObject dust = Make("Dirt");
		dust.tag = "Dust";
		Add<BoxCollider2D>(dust);
		Frame();
		Frame();
		Assert.Equal("Foam", dust.transform.Cast<Transform>().Single().name);
		// Moving to a new spot adds a second foam. Once the checker is inactive, a further move
		// adds none.
		sponge.transform.position = new Vector3(0.3f, 0f, 0f);
		Frame();
		Assert.Equal(2, dust.transform.Cast<Transform>().Count());
		sponge.checker.SetActive(false);
		sponge.transform.position = new Vector3(0.4f, 0f, 0f);
		Frame();
		Assert.Equal(2, dust.transform.Cast<Transform>().Count());
	}

	[Fact]
	public void TenPressesWinAndTheNextThingShowsLater () {
		BreakControlButton button = Add<BreakControlButton>(Make("Button"));
		Add<BoxCollider2D>(button.gameObject);
		button.myHint = Make("Hint");
		button.Clock_tick = Make("Tick", 3f);
		button.winEffect = Make("Win", 9f);
		button.winEffect.tag = "Win";
		button.currentThing = Make("Current", 5f);
		button.nextThing = Make("Next", 6f);
		button.nextThing.SetActive(false);
		Frame();
		Point(0f, 0f);
		PlayerLoop.button = true;
		Frame();
		Assert.Equal(0.7f, button.transform.localScale.x);
		Assert.Equal(-0.5f, (button.Clock_tick.transform.rotation * new Vector3(1f, 0f, 0f)).y, 3);
		for(int i = 0; i < 10; i++)
			Click(0f, 0f);
		Assert.Equal(2, Count("Win"));
		Assert.False(button.collider2D.enabled);
		Assert.True(button.myHint == null);
		PlayerLoop.Run(2f);
		// By 2 seconds the tick points up at about 70 degrees, since 0.940 is roughly sin 70°. The
		// next thing appears between 2 and 3.1 seconds, and the current one is then hidden.
		Assert.Equal(0.940f, (button.Clock_tick.transform.rotation * new Vector3(1f, 0f, 0f)).y, 3);
		Assert.False(button.nextThing.activeSelf);
		PlayerLoop.Run(1.1f);
		Assert.True(button.nextThing.activeSelf);
		Assert.False(button.currentThing.activeSelf);
	}

	[Fact]
	public void AChosenLevelLoadsPlay2AndLockedLevelsAreGrey () {
		PlayerLoop.scenes["Play2"] = () => Make("Play2 scene");
		PlayerPrefs.SetInt("Level", 1);
		LevelChooseButton hand = Add<LevelChooseButton>(Make("Hand"));
		Add<BoxCollider2D>(hand.gameObject);
		hand.myLevel = LevelChooseRunner.LEVEL.HAND;
		LoadLevelChoose open = Add<LoadLevelChoose>(Make("Level 1", 3f, 0f, 0f, Picture(Color.gray)));
		LoadLevelChoose locked = Add<LoadLevelChoose>(Make("Level 2", 5f, 0f, 0f, Picture(Color.gray)));
		open.myLevel = 1;
		locked.myLevel = 2;
		Add<BoxCollider2D>(locked.gameObject);
		Add<BoxCollider2D>(Make("Label", 5f, 0f, 0f, Picture(Color.gray))).transform.parent = locked.transform;
		Frame();
		Assert.Equal(new Color(1f, 1f, 1f), open.GetComponent<SpriteRenderer>().color);
		Assert.Equal(Color.gray, locked.GetComponent<SpriteRenderer>().color);
		Assert.False(locked.collider2D.enabled || GameObject.Find("Label").collider2D.enabled);
		// The click at the origin hits Hand. The Runner added afterwards then loads the Play2
		// builder, and the load clears the Runner.
		Click(0f, 0f);
		Add<LevelChooseRunner>(Make("Runner"));
		Frame();
		Assert.Equal(LevelChooseRunner.LEVEL.HAND, LevelChooseRunner.myLevel);
		Assert.Equal("Play2", Application.loadedLevelName);
		Assert.NotNull(GameObject.Find("Play2 scene"));
		Assert.Null(GameObject.Find("Runner"));
	}

	[Fact]
	public void TheSavedLevelIsZeroAtFirstAndOnlyRises () {
		UpdateLevel three = Add<UpdateLevel>(Make("Unlock 3")), two = Add<UpdateLevel>(Make("Unlock 2", 3f));
		Add<BoxCollider2D>(three.gameObject);
		Add<BoxCollider2D>(two.gameObject);
		three.LevelToUnlock = 3;
		two.LevelToUnlock = 2;
		LoadLevelChoose first = Add<LoadLevelChoose>(Make("Level 0", 6f, 0f, 0f, Picture(Color.gray)));
		LoadLevelChoose second = Add<LoadLevelChoose>(Make("Level 1", 6f, 0f, 0f, Picture(Color.gray)));
		second.myLevel = 1;
		Frame();
		Assert.Equal(new Color(1f, 1f, 1f), first.GetComponent<SpriteRenderer>().color);
		Assert.Equal(Color.gray, second.GetComponent<SpriteRenderer>().color);
		Click(0f, 0f);
		Click(3f, 0f);
		Assert.Equal(3, PlayerPrefs.GetInt("Level"));
	}

	/// <summary>
	/// Builds a clickable door at the origin with an Old object to clear and a Sparkle tagged par.
	/// It also registers a Menu builder. autoPlay is off, so only a click starts it.
	/// </summary>
	nextScene Door (string level) {
		nextScene door = Add<nextScene>(Make("Door", 0f, 0f, 0f, Picture(Color.gray)));
		Add<BoxCollider2D>(door.gameObject);
		door.nameLever = level;
		door.autoPlay = false;
		door.thing2Destroy = new[] { Make("Old") };
		Make("Sparkle").tag = "par";
		PlayerLoop.scenes["Menu"] = () => Make("Menu scene");
		return door;
	}

	[Fact]
	public void ADoorPulsesClearsTheSceneAndLoadsItsLevel () {
		nextScene door = Door("Menu");
		Add<SpriteRenderer>(Make("Label")).transform.parent = door.transform;
		Frame();
		Click(0f, 0f);
		Assert.Equal(10, door.renderer.sortingOrder);
		Assert.Equal(10, GameObject.Find("Label").GetComponent<SpriteRenderer>().sortingOrder);
		PlayerLoop.Run(0.5f);
		Assert.True(door.transform.localScale.x > 1.05f);
		Assert.NotNull(GameObject.Find("Sparkle"));
		PlayerLoop.Run(0.6f);
		Assert.Equal("Menu", Application.loadedLevelName);
		Assert.NotNull(GameObject.Find("Menu scene"));
		Assert.True(door.thing2Destroy[0] == null && GameObject.Find("Sparkle") == null);
	}

	[Fact]
	public void AUiButtonWithoutASpriteLoadsItsLevelToo () {
		nextScene button = Door("Menu");
		Object.Destroy(button.renderer);
		Frame();
		button.OnClick();
		PlayerLoop.Run(1.1f);
		Assert.Equal("Menu", Application.loadedLevelName);
	}

	[Fact]
	public void ADoorWithoutANameOnlySaysSo () {
		Door(null);
		Frame();
		Assert.Contains("NO NAME LEVER", Log(() => Click(0f, 0f)));
		PlayerLoop.Run(1.1f);
		Assert.NotNull(GameObject.Find("Old"));
	}

	[Fact]
	public void AutoPlayLoadsThroughGameManagerAndReplayReloadsTheLevel () {
		nextScene door = Door("Menu");
		door.useLoad = door.autoPlay = true;
		PlayerLoop.scenes["Menu"] = () => {
			nextScene replay = Add<nextScene>(Make("Replay"));
			replay.Replay = true;
			replay.thing2Destroy = new GameObject[0];
		};
		PlayerLoop.Run(1.1f);
		GameObject first = GameObject.Find("Replay");
		Assert.NotNull(first);
		PlayerLoop.Run(1.1f);
		Assert.True(first == null);
		Assert.Equal("Menu", Application.loadedLevelName);
		Assert.NotNull(GameObject.Find("Replay"));
	}

	[Fact]
	public void TheIntroSoundStartsAfterASecondAndAHalf () {
		AudioSource source = Add<AudioSource>(Make("Intro"));
		source.clip = AudioClip.Create("Intro", 441000, 1, 44100, false);
		Add<intro>(source.gameObject);
		PlayerLoop.Run(1.4f);
		Assert.False(source.isPlaying);
		PlayerLoop.Run(0.2f);
		Assert.True(source.isPlaying);
	}
}
