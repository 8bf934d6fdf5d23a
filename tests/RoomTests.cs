/*
 * Plays the sample room through taps and checks the view, held items, event locks, the text window
 * and scene changes. Every test starts in Sc03Main, loaded by the constructor after the base
 * reset, and reads state through the helper properties. TakeBottle and GetKey are command
 * sequences reused to reach later states.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The main room, played by taps on the sample data.
/// </summary>
public class RoomTests : GameTest
{
	private static readonly string[] TakeBottle = { "tap desk", "wait 1", "tap bottle", "tap BtnClose", "tap back", "wait 1" };
	/// <summary>
	/// Continues from TakeBottle: fill the bottle at the sink, water the plant, take the key it
	/// reveals and return to the front.
	/// </summary>
	private static readonly string[] GetKey = TakeBottle.Concat(new[] { "tap arrowLeft", "tap ItemBox0", "tap sink", "tap plant", "tap plantKey", "tap BtnClose", "tap arrowRight" }).ToArray();

	public RoomTests() { Load("Sc03Main"); }

	private static string View { get { return Find<RoomView>()._viewId; } }
	/// <summary>
	/// A hotspot counts as shown only while it is active and its collider is enabled, so a taken
	/// item and a hidden spot both read false.
	/// </summary>
	private static bool Shown(string iHotspot) { return Active(iHotspot) != null && Active(iHotspot).GetComponent<Collider>().enabled; }
	private static bool TextOpen { get { return Find<TextWindow>() != null; } }

	private static string Held
	{
		// Comma-joined ids of the filled boxes in box order, or an empty string when nothing is
		// held.
		get { return string.Join(",", Find<ItemWindow>()._itemBoxes.Where(b => b._item != null).Select(b => b._item.StringID)); }
	}

	private static string Selected
	{
		get { ItemBox aBox = Find<ItemWindow>()._selectItemBox; return aBox == null ? null : aBox._item.StringID; }
	}

	[Fact]
	public void ViewsChangeByZoomAndSimpleChange()
	{
		Assert.Equal("front", View);
		Assert.Equal(new[] { "front" }, UnityEngine.Object.FindObjectsOfType(typeof(RoomView)).Select(v => ((RoomView)v)._viewId));
		Play("tap event58", "tap desk");
		Assert.Equal("desk", View);
		// Mid-zoom the desk is still scaled below 1; after a second of play it is at full size.
		Assert.True(Active("desk").transform.localScale.x < 1f);
		Assert.Equal("The door is locked.", Text("Text"));
		Play("wait 1");
		Assert.Equal(1f, Active("desk").transform.localScale.x);
		Play("tap back", "wait 1");
		Assert.Equal("front", View);
		// The text window survives the back transition, but a simple arrow change closes it.
		Assert.True(TextOpen);
		Play("tap arrowLeft");
		Assert.Equal("left", View);
		Assert.False(TextOpen);
		Assert.Contains(SoundManager.GetInstance().GetComponentsInChildren<AudioSource>(), s => s.isPlaying && s.clip.name == "step");
	}

	[Fact]
	public void ItemsAreTakenSelectedChangedAndReleased()
	{
		Play("tap desk", "wait 1", "tap bottle");
		Assert.Equal("bottle", Held);
		Assert.False(Shown("bottle"));
		Assert.Equal("You got an empty bottle.", Text("Text"));
		Assert.NotNull(Active("item_bottle(Clone)"));
		Assert.Equal("Textures/RoomItems/bottle.png", Active("ItemBox0").GetComponentsInChildren<SpriteRenderer>()[0].sprite.name);
		Play("tap BtnClose", "tap back", "wait 1", "tap arrowLeft", "tap plant");
		Assert.Equal("A thirsty plant.", Text("Text"));
		Play("tap ItemBox0");
		Assert.Equal("bottle", Selected);
		Play("tap ItemBox0");
		Assert.Null(Selected);
		// Selecting box 1 and then box 0 leaves the bottle selected, and tapping the sink turns it
		// into water.
		Play("tap ItemBox1", "tap ItemBox0", "tap sink");
		Assert.Equal("water", Selected);
		Assert.Equal("The bottle is full of water.", Text("Text"));
		Assert.False(Shown("plantKey"));
		Play("tap plant");
		// Watering the plant uses up the water, so nothing is held.
		Assert.Equal("", Held);
		Assert.Equal("Something shines in the soil.", Text("Text"));
		Play("tap plantKey");
		Assert.Equal("key", Held);
		Assert.False(Shown("plantKey"));
	}

	[Fact]
	public void TriggerListsNeedTheirEventsLockedOrWithBangUnlocked()
	{
		Play("tap desk", "wait 1", "tap switch");
		// Until the bottle is taken the switch shows the blocking text and event999 stays locked.
		Assert.Equal("The bottle is in the way.", Text("Text"));
		Assert.True(Events.GetInstance().GetEvent("event999").IsLocked);
		Play("tap bottle", "tap switch");
		Assert.Equal("Click! Something opened by the plant.", Text("Text"));
		Assert.False(Events.GetInstance().GetEvent("event999").IsLocked);
		Play("tap BtnClose", "tap switch");
		// After event999 is unlocked, tapping the switch opens no text.
		Assert.False(TextOpen);
	}

	[Fact]
	public void TextWindowClosesByCloseTextDownArrowAndNo()
	{
		Play("tap desk", "wait 1", "tap drawer", "tap memo");
		Assert.Equal("A memo: plants love water.", Text("Text"));
		Play("tap drawerClose");
		Assert.False(TextOpen);
		Assert.Null(Find<EventView>());
		Play("tap drawer", "tap DownArrow");
		Assert.False(TextOpen);
		Assert.Null(Find<EventView>());
		Play("tap back", "wait 1", "tap event67", "tap BtnNo");
		Assert.False(TextOpen);
		Assert.Equal("Sc03Main", Scene);
	}

	[Fact]
	public void YesOnTheThreeChoicesEndsTheGame()
	{
		Play("tap event67", "tap BtnYes", "wait 1");
		Assert.Equal("Sc05GameOver", Scene);
		Assert.Contains("interstitial gameover-interstitial shown", Log.ToString());
		Load("Sc03Main");
		Play(TakeBottle);
		// Taking the bottle and pressing the switch unlock event999 on the left wall, and
		// answering yes there leads to the true ending.
		Play("tap desk", "wait 1", "tap switch", "tap back", "wait 1", "tap arrowLeft", "tap event999", "tap BtnYes", "wait 1");
		Assert.Equal("Sc07TrueClear", Scene);
		// Resets so the key route starts without the previous run's progress.
		Engine.Reset();
		Load("Sc03Main");
		Play(GetKey);
		Play("tap event58");
		Assert.Equal("The door is locked.", Text("Text"));
		// With the key selected, the door asks instead of reporting that it is locked.
		Play("tap ItemBox0", "tap event58", "tap BtnYes", "wait 1");
		Assert.Equal("Sc04GameClear", Scene);
	}

	[Fact]
	public void ProgressIsBackAfterARestartWithContinue()
	{
		string aStart = PlayerPrefs.GetString("START_TIME");
		Play(TakeBottle);
		Play("quit");
		Engine.Reset(true);
		Load("Sc02Title");
		Play("tap BtnContinue", "wait 2");
		Assert.Equal("Sc03Main", Scene);
		Assert.Equal("bottle", Held);
		Assert.True(Events.GetInstance().GetEvent("bottle").IsLocked);
		Assert.False(Events.GetInstance().GetEvent("event58").IsLocked);
		// Continue restores items and event locks and keeps the original start time.
		Assert.Equal(aStart, PlayerPrefs.GetString("START_TIME"));
	}

	[Fact]
	public void AMissingPictureIsLoggedAndTheGameGoesOn()
	{
		SpriteRenderer aImage = Find<Sc03Main>()._textWindow._image;
		MainCtrl.GetInstance().StartCoroutine(MainCtrl.GetInstance().loadSprite("Textures/RoomViews/none.png", aImage));
		// The failed load is logged and leaves the sprite unset, and play goes on.
		Assert.Contains("[error] loadSprite Textures/RoomViews/none.png", Log.ToString());
		Assert.Null(aImage.sprite);
		Play("tap desk", "wait 1");
		Assert.Equal("desk", View);
	}
}
