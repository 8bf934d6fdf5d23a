/*
 * Exercises reusable components, some taken from a loaded scene and others built on bare
 * GameObjects: touch handling, tap-type routing, the sound pool, save registration, XML import,
 * text wrapping, the identifiable dictionary, the data holder and the editor context menus.
 * Progress counts the ISaveLoad callbacks, so a test can see when registration, save, pause, quit
 * and reset reach a registrant.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>
/// The first commit's ready-made parts, as the game's scenes use them.
/// </summary>
public class PartsTests : GameTest
{
	private class Progress : ISaveLoad
	{
		public int Saves, Loads;
		public void save(SaveData iSaveData) { Saves++; }
		public void load(SaveData iSaveData) { Loads++; }
	}

	private static Vector3 ScreenPoint(string iName) { return Camera.main.WorldToScreenPoint(Active(iName).transform.position); }

	[Fact]
	public void TouchHandlerTapsTheObjectPressedOnlyWhenReleasedOverIt()
	{
		Load("Sc02Title");
		PressedTapBehaviour aStart = Active("BtnStart").GetComponent<PressedTapBehaviour>();
		aStart.scaleUp = 1.5f;
		Engine.Press(ScreenPoint("BtnStart"));
		Assert.True(aStart.pressedObject.activeSelf);
		Assert.False(aStart.releaseObject.activeSelf);
		Engine.Run(0.5f);
		Assert.Equal(1.5f, aStart.transform.localScale.x);
		// Releasing over a different button taps neither one: Help and the confirm dialog stay
		// closed, though the release image shows and the scale returns to 1.
		Engine.Release(ScreenPoint("BtnHelp"));
		Assert.True(aStart.releaseObject.activeSelf);
		Assert.Null(Active("Help"));
		Assert.Null(Active("Confirm"));
		Engine.Run(0.5f);
		Assert.Equal(1f, aStart.transform.localScale.x);
		Engine.Press(ScreenPoint("BtnHelp"));
		Engine.Release(ScreenPoint("BtnHelp"));
		Assert.NotNull(Active("Help"));
	}

	[Fact]
	public void TapTypeBehaviourPassesOnlyItsReactionToTheButtonGroup()
	{
		Load("Sc03Main");
		Play("tap desk", "wait 1", "tap bottle");
		ItemWindow aWindow = Find<ItemWindow>();
		TapTypeBehaviour aBox = Active("ItemBox0").GetComponent<TapTypeBehaviour>();
		// With DOWN the box still reports itself as the item window's caller but selects nothing;
		// only TAP makes the same tap select the item.
		aBox.reactionType = TapTypeBehaviour.ReactionType.DOWN;
		Play("tap ItemBox0");
		Assert.Same(aBox, aWindow.GetCaller());
		Assert.Null(aWindow._selectItemBox);
		aBox.reactionType = TapTypeBehaviour.ReactionType.TAP;
		Play("tap ItemBox0");
		Assert.NotNull(aWindow._selectItemBox);
	}

	[Fact]
	public void SoundManagerPlaysStopsAndFadesOnFreeSources()
	{
		Load("Sc01Splash");
		SoundManager aSound = SoundManager.GetInstance();
		AudioSource[] aSources = aSound.GetComponentsInChildren<AudioSource>();
		aSound.PlayBGM(1);
		// Asking again for the BGM already set does not restart a source that was stopped.
		aSources[0].Stop();
		aSound.PlayBGM(1);
		Assert.False(aSources[0].isPlaying);
		aSound.PlayBGM(2);
		Assert.Equal("bgm01", aSources[0].clip.name);
		aSound.PlaySE(3);
		aSound.PlaySE("step.ogg.wav");
		aSound.PlaySE(4, true);
		// Effects take the sources after the first, in order, while source 0 keeps the BGM.
		Assert.Equal(new[] { "se03", "step", "se04" }, new[] { aSources[1].clip.name, aSources[2].clip.name, aSources[3].clip.name });
		Engine.Run(1f);
		Assert.False(aSources[1].isPlaying);
		Assert.True(aSources[3].isPlaying);
		aSound.StopSE(4);
		Assert.False(aSources[3].isPlaying);
		// se05 lands on source 1, which is free again because se03 has ended. The fade takes more
		// than one second and less than two.
		aSound.PlaySE(5, true);
		aSound.FadeOutSE(5);
		Engine.Run(1f);
		Assert.True(aSources[1].isPlaying);
		Engine.Run(1f);
		Assert.False(aSources[1].isPlaying);
		// Sixteen looping effects occupy the free sources, so se08 finds none and is played
		// nowhere.
		for (int i = 0; i < 16; i++) aSound.PlaySE(7, true);
		aSound.PlaySE(8);
		Assert.DoesNotContain(aSources, s => s.clip != null && s.clip.name == "se08");
	}

	[Fact]
	public void SaveDataRegistersSavesLoadsAndResets()
	{
		Load("Sc01Splash");
		SaveData aSave = SaveData.GetInstance();
		Progress aFirst = new Progress(), aSecond = new Progress(), aLoaded = new Progress();
		aSave.addRegister("a", aFirst);
		aSave.addRegister("a", aSecond, true);
		aSave.addRegister("b", aLoaded, true);
		aSave.set("P", "int", 7);
		aSave.set("P", "float", 1.5f);
		aSave.set("P", "text", "x");
		aSave.set("P", "flag", true);
		aSave.save();
		// The duplicate key a keeps aFirst, so aSecond is never called. Passing true for b gave
		// aLoaded one load, and save reached aFirst once.
		Assert.Equal(new[] { 1, 0, 1, 0 }, new[] { aFirst.Saves, aSecond.Saves + aSecond.Loads, aLoaded.Loads, aFirst.Loads });
		Engine.Pause(true);
		Engine.Pause(false);
		Application.Quit();
		// The pause cycle and the quit add two more saves to aFirst's count.
		Assert.Equal(3, aFirst.Saves);
		Engine.Reset(true);
		Load("Sc01Splash");
		aSave = SaveData.GetInstance();
		// After a restart that keeps PlayerPrefs, each typed value comes back. The bool is stored
		// as the int 1 under the key P_flag, and a stored 2 then reads as false.
		Assert.Equal(new object[] { 7, 1.5f, "x", true, 1 }, new object[] { aSave.get("P", "int", 0), aSave.get("P", "float", 0f), aSave.get("P", "text", ""), aSave.get("P", "flag", false), PlayerPrefs.GetInt("P_flag") });
		PlayerPrefs.SetInt("P_flag", 2);
		Assert.False(aSave.get("P", "flag", true));
		aSave.addRegister("a", aFirst);
		// reset drops both the registrations and the stored values. The following save leaves
		// aFirst at 3, and the int falls back to its default.
		aSave.reset();
		aSave.save();
		Assert.Equal(3, aFirst.Saves);
		Assert.Equal(0, aSave.get("P", "int", 0));
	}

	[Fact]
	public void XMLImportFillsPrimitiveAndStringFieldsAndLeavesEmptyPrimitivesUnset()
	{
		GameObject aObject = new GameObject("Events");
		// The object stays inactive until XML is set, so the text is in place when activation
		// fills List.
		aObject.SetActive(false);
		Events aEvents = aObject.AddComponent<Events>();
		aEvents.XML = new TextAsset("<Events><Element><StringID>a</StringID><Lock>true</Lock></Element><Element><StringID>b</StringID><Lock></Lock><Message></Message></Element></Events>");
		aObject.SetActive(true);
		// Element b has an empty Lock, which stays false, and an empty Message, which becomes an
		// empty string.
		Assert.Equal(new object[] { "a", true, "b", false, "" }, new object[] { aEvents.List[0].StringID, aEvents.List[0].Lock, aEvents.List[1].StringID, aEvents.List[1].Lock, aEvents.List[1].Message });
	}

	[Fact]
	public void TextBoxWrapsByCharacterOrWordWithinItsWidth()
	{
		TextBox aBox = new GameObject("Box").AddComponent<TextBox>();
		aBox.Area = new Rect(0, 0, 5, 1);
		// At width 5 four characters fit per line. With no wrapping the text stays whole. Wrapping
		// by character breaks it into abcd and efgh, keeps the given newline and ends every line
		// with a newline. Wrapping by word at width 6 breaks at the space after cd.
		aBox.draw("abcdefgh", LINE_CHANGE_TYPE.NONE_CHANGE_LINE);
		Assert.Equal("abcdefgh", aBox.GetComponent<TextMesh>().text);
		aBox.draw("abcdefgh\nij");
		Assert.Equal("abcd\nefgh\nij\n", aBox.GetComponent<TextMesh>().text);
		aBox.Area = new Rect(0, 0, 6, 1);
		aBox.draw("ab cd ef", LINE_CHANGE_TYPE.WORD);
		Assert.Equal("ab cd\nef\n", aBox.GetComponent<TextMesh>().text);
	}

	[Fact]
	public void IIdentifiableDictionaryKeepsTheFirstOfDuplicatesAndSkipsTheInvalidId()
	{
		Item aFirst = new Item { StringID = "a" };
		// The second a is dropped in favour of the first, and the entry carrying the id passed as
		// invalid is skipped, leaving one entry. A missing key returns null.
		IIdentifiableDictionary<string, Item> aItems = new IIdentifiableDictionary<string, Item>(new[] { aFirst, new Item { StringID = "a" }, new Item { StringID = "-" } }, "-");
		Assert.Single(aItems);
		Assert.Same(aFirst, aItems.Get("a"));
		Assert.Null(aItems.Get("b"));
	}

	[Fact]
	public void ObjectInfomationHoldsDataOfItsType()
	{
		ObjectInfomation aInfo = new GameObject("Info").AddComponent<ObjectInfomation>();
		aInfo.SetData(new List<int> { 3 });
		Assert.True(aInfo.IsData<List<int>>());
		Assert.False(aInfo.IsData<string>());
		Assert.Equal(3, aInfo.GetData<List<int>>()[0]);
	}

	[Fact]
	public void EditorContextMenusSetAndRevertImagesAndCollectPoints()
	{
		Load("Sc02Title");
		PressedTapBehaviour aStart = Active("BtnStart").GetComponent<PressedTapBehaviour>();
		Menu(aStart, "PRESS");
		Assert.True(aStart.pressedObject.activeSelf);
		Menu(aStart, "RELEASE");
		Assert.True(aStart.releaseObject.activeSelf);
		RoomView aView = ((GameObject)Object.Instantiate(Resources.Load<GameObject>("Sc03Main/EventViews/drawerOpen"))).GetComponent<RoomView>();
		// Clearing the points first shows that the menu fills them anew, in the order memo then
		// drawerClose.
		aView._eventPoints = null;
		Menu(aView, "set event points");
		Assert.Equal(new[] { "memo", "drawerClose" }, System.Array.ConvertAll(aView._eventPoints, p => p.name));
		// set image loads the debug texture named after the view, and revert image clears the
		// sprite again. On an event point the same menu also records its image id.
		Menu(aView, "set image");
		Assert.Equal("___Debug/Textures/RoomViews/drawerOpen", aView.GetComponent<SpriteRenderer>().sprite.name);
		Menu(aView, "revert image");
		Assert.Null(aView.GetComponent<SpriteRenderer>().sprite);
		Menu(aView._eventPoints[0], "set image");
		Assert.Equal("memo", aView._eventPoints[0]._imageId);
		Assert.NotNull(aView._eventPoints[0].GetComponent<SpriteRenderer>().sprite);
	}
}
