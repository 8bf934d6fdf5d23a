// The host's part: the objects and field values that the game's Unity scene and prefab files
// would hold, registered with the engine stand-in by scene name and prefab path.
using System.Linq;
using UnityEngine;

/// <summary>
/// Each builder creates its scene's objects and sets the fields the scene scripts read; every scene
/// builder starts with managers(), and buttons route taps by SendMessage to the object named as
/// their target.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// Given to the title's Menu_Sns, whose share opens it.
	/// </summary>
	public const string SHARE_URL = "https://example.com/room-escape";

	public static void Register()
	{
		Engine.RegisterScene("Sc01Splash", splash);
		Engine.RegisterScene("Sc02Title", title);
		Engine.RegisterScene("Sc06Prologue", prologue);
		Engine.RegisterScene("Sc03Main", main);
		Engine.RegisterPrefab("Sc03Main/RoomEvents/_RoomEvent", roomEvent);
		foreach (string aItem in new[] { "key", "bottle", "water" })
		{
			// Each iteration captures its own aItem, so the key, bottle and water views get their
			// own ids; the views sit at z -2, in front of the room views at 0.
			Engine.RegisterPrefab("Sc03Main/ItemViews/" + aItem, () => view<ItemView>("item_" + aItem, -2f).gameObject);
		}
		// Two hotspots, relative to the view: memo at (0, 1) and drawerClose at (0, -1.5).
		Engine.RegisterPrefab("Sc03Main/EventViews/drawerOpen", () => view<EventView>("drawerOpen", -2f, "memo", 0f, 1f, "drawerClose", 0f, -1.5f).gameObject);
	}

	private static GameObject make(string iName, Transform iParent, float iX, float iY, float iZ)
	{
		GameObject aObject = new GameObject(iName);
		// Parent is set before localPosition so the coordinates are relative to the parent;
		// setting the parent afterwards would keep the world position instead.
		aObject.transform.parent = iParent;
		aObject.transform.localPosition = new Vector3(iX, iY, iZ);
		return aObject;
	}

	private static TextMesh label(GameObject iObject, string iText)
	{
		TextMesh aText = iObject.AddComponent<TextMesh>();
		aText.text = iText;
		aText.characterSize = 0.1f;
		return aText;
	}

	private static Sprite blank(string iName, int iWidth, int iHeight)
	{
		// At the default 100 pixels per unit, 640 by 1136 pixels is 6.4 by 11.36 units, which
		// fills the camera's view of 2 × 5.68 units high.
		Sprite aSprite = Sprite.Create(new Texture2D(iWidth, iHeight), new Rect(0, 0, iWidth, iHeight), new Vector2(0.5f, 0.5f));
		aSprite.name = iName;
		return aSprite;
	}

	/// <summary>
	/// A labelled button that sends iFunction to iTarget. A PressedTapBehaviour shows its label
	/// as released and in brackets as pressed.
	/// </summary>
	private static T button<T>(string iName, Transform iParent, float iX, float iY, GameObject iTarget, string iFunction, string iLabel) where T : BRMenuButton
	{
		GameObject aObject = make(iName, iParent, iX, iY, 0f);
		aObject.AddComponent<SpriteRenderer>();
		// No BoxCollider is added here; the one sized below has to come with T.
		T aButton = aObject.AddComponent<T>();
		aButton.target = iTarget;
		aButton.functionName = iFunction;
		// A 2 by 0.8 unit tap area, which is 200 by 80 pixels on screen.
		aObject.GetComponent<BoxCollider>().size = new Vector3(2f, 0.8f, 0.1f);
		PressedTapBehaviour aPressed = aButton as PressedTapBehaviour;
		// Plain buttons carry their label themselves; a PressedTapBehaviour gets two child labels,
		// Up and Down, with the pressed one bracketed, e.g. [Start].
		if (aPressed == null) label(aObject, iLabel);
		else
		{
			aPressed.releaseObject = label(make("Up", aObject.transform, 0f, 0f, 0f), iLabel).gameObject;
			aPressed.pressedObject = label(make("Down", aObject.transform, 0f, 0f, 0f), "[" + iLabel + "]").gameObject;
		}
		return aButton;
	}

	private static T manager<T>() where T : MonoBehaviour
	{
		// Each manager is a root object named after its type.
		return make(typeof(T).Name, null, 0f, 0f, 0f).AddComponent<T>();
	}

	private static AudioClip[] clips(string iPrefix, int iCount, float iSeconds)
	{
		// Names run prefix00, prefix01 and so on; each clip has iSeconds × 44100 samples at 44100
		// Hz, so clips("se", 23, 0.5f) gives 23 clips of 22050 samples, half a second each.
		return Enumerable.Range(0, iCount).Select(i => AudioClip.Create(iPrefix + i.ToString("00"), (int)(iSeconds * 44100), 1, 44100, false)).ToArray();
	}

	private static void table<T>() where T : XMLSingleton<T>
	{
		manager<T>().XML = Resources.Load<TextAsset>("XML/" + typeof(T).Name);
	}

	/// <summary>
	/// Every scene holds every manager and a camera; a manager kept from an earlier scene drops
	/// the new one.
	/// </summary>
	private static void managers()
	{
		// The camera at z -10 looks along +z, so a smaller z is nearer to it; the fade at -9 lies
		// in front of everything else built here.
		make("Main Camera", null, 0f, 0f, -10f).AddComponent<Camera>();
		MainCtrl aMainCtrl = manager<MainCtrl>();
		aMainCtrl._fade = make("Fade", aMainCtrl.transform, 0f, 0f, -9f).AddComponent<SpriteRenderer>();
		aMainCtrl._fade.sprite = blank("fade", 640, 1136);
		aMainCtrl._fade.gameObject.SetActive(false);
		SoundManager aSound = manager<SoundManager>();
		aSound.volume = new SoundVolume();
		aSound.bgms = clips("bgm", 2, 60f);
		// 24 sound clips: se00 to se22, then step, each half a second at 44100 Hz.
		aSound.ses = clips("se", 23, 0.5f).Concat(new[] { AudioClip.Create("step", 22050, 1, 44100, false) }).ToArray();
		manager<SaveData>();
		manager<TouchHandler>();
		manager<GameSettings>();
		AdmobManager aAdmob = manager<AdmobManager>();
		// In test mode, AdvertisementManager's footer banner request names this device id.
		aAdmob._TestMode = true;
		aAdmob._TestDeviceId = "test-device";
		AdvertisementManager aAds = manager<AdvertisementManager>();
		aAds._BannerAndroidID = "footer-banner";
		// One interstitial, shown when Sc03Main.changeGameOver asks for the GameOver type.
		aAds._Interstitials = new[] { new AdmobInterstitial { _AdInterstitialType = AdInterstitialType.GameOver, _AndroidAppID = "gameover-interstitial", _Frequency = 1 } };
		table<Events>();
		table<Items>();
		table<Views>();
		table<SEs>();
	}

	private static void splash()
	{
		managers();
		label(make("Splash", null, -1f, 0f, 0f), "A small studio");
		manager<Sc01Splash>();
	}

	private static void title()
	{
		managers();
		Sc02Title aTitle = manager<Sc02Title>();
		GameObject aScene = aTitle.gameObject;
		Transform aMenu = make("Menu", null, 0f, 0f, -1f).transform;
		// Every title button targets the Sc02Title object, so each tap sends its action name there
		// with the button's object as argument.
		button<PressedTapBehaviour>("BtnStart", aMenu, 0f, -1f, aScene, "actionBtnStart", "Start");
		aTitle._continue = button<PressedTapBehaviour>("BtnContinue", aMenu, 0f, -2f, aScene, "actionBtnContinue", "Continue").gameObject;
		button<PressedTapBehaviour>("BtnOption", aMenu, 0f, -3f, aScene, "actionBtnOption", "Option");
		button<PressedTapBehaviour>("BtnHelp", aMenu, 0f, -4f, aScene, "actionBtnHelp", "Help");
		button<BRMenuButton>("BtnFacebook", aMenu, -1.5f, -5f, aScene, "actionFaceBook", "Facebook");
		button<BRMenuButton>("BtnTwitter", aMenu, 1.5f, -5f, aScene, "actionTwitter", "Twitter");

		// The confirm, options and help panels sit at z -2, so where they overlap the menu at -1,
		// a tap ray from the camera reaches them first.
		aTitle._confirm = make("Confirm", null, 0f, 0f, -2f);
		label(make("ConfirmText", aTitle._confirm.transform, -2.5f, 1f, 0f), "Start a new game? The saved game is lost.");
		button<BRMenuButton>("BtnAccept", aTitle._confirm.transform, -1.2f, 0f, aScene, "actionBtnAccept", "Yes");
		button<BRMenuButton>("BtnReject", aTitle._confirm.transform, 1.2f, 0f, aScene, "actionBtnReject", "No");

		aTitle._optionCtrl = make("Options", null, 0f, 0f, -2f).AddComponent<OptionCtrl>();
		// The label starts blank, and OptionCtrl.apply writes Sound ON or Sound OFF into it. This
		// button targets the options object, so OptionCtrl.actionBtnSound receives the tap.
		aTitle._optionCtrl._soundLabel = button<BRMenuButton>("BtnSound", aTitle._optionCtrl.transform, 0f, 1f, aTitle._optionCtrl.gameObject, "actionBtnSound", string.Empty).GetComponent<TextMesh>();
		button<BRMenuButton>("BtnCloseOption", aTitle._optionCtrl.transform, 0f, -1f, aScene, "actionCloseOption", "Close");

		aTitle._help = make("Help", null, 0f, 0f, -2f);
		label(make("HelpText", aTitle._help.transform, -2.5f, 1f, 0f), "Tap the room to look around. Tap an item to use it.");
		aTitle._black = make("Black", null, 0f, 0f, -5f).transform;
		aTitle._black.gameObject.AddComponent<SpriteRenderer>().sprite = blank("black", 640, 1136);
		// A 6.4 by 2 unit strip centred at y -6.5 spans -7.5 to -5.5, while the view's bottom edge
		// is at -5.68.
		aTitle._fade = make("Curtain", null, 0f, -6.5f, -5f).transform;
		aTitle._fade.gameObject.AddComponent<SpriteRenderer>().sprite = blank("curtain", 640, 200);
		aTitle._sns = make("Sns", null, 0f, 0f, 0f).AddComponent<Menu_Sns>();
		aTitle._sns._shareUrl = SHARE_URL;
	}

	private static void prologue()
	{
		managers();
		Sc06Prologue aPrologue = manager<Sc06Prologue>();
		label(make("Story", null, -2.5f, 2f, 0f), "You wake up in a locked room.");
		button<BRMenuButton>("BtnNext", null, 0f, -3f, aPrologue.gameObject, "actionBtnNext", "Next");
	}

	/// <summary>
	/// A view named after its id, with a hotspot point for each (event id, x, y).
	/// </summary>
	private static T view<T>(string iViewId, float iZ, params object[] iPoints) where T : RoomView
	{
		GameObject aObject = make(iViewId, null, 0f, 0f, iZ);
		aObject.AddComponent<SpriteRenderer>();
		T aView = aObject.AddComponent<T>();
		aView._viewId = iViewId;
		// Points come in triples (event id, x, y), and one or two trailing values are dropped by
		// the integer division. The coordinates are unboxed as float, so they must be written as
		// float literals such as 0f; a plain 0 would fail the cast.
		aView._eventPoints = Enumerable.Range(0, iPoints.Length / 3).Select(i =>
		{
			GameObject aPoint = make((string)iPoints[3 * i], aObject.transform, (float)iPoints[3 * i + 1], (float)iPoints[3 * i + 2], 0f);
			aPoint.AddComponent<SpriteRenderer>();
			return aPoint.AddComponent<RoomEventPoint>();
		}).ToArray();
		return aView;
	}

	private static GameObject roomEvent()
	{
		GameObject aObject = new GameObject("_RoomEvent");
		aObject.AddComponent<SpriteRenderer>();
		aObject.AddComponent<RoomEvent>();
		// The button targets its own object, so a tap sends actionBtnRoomEvent to the RoomEvent
		// beside it.
		BRMenuButton aButton = aObject.AddComponent<BRMenuButton>();
		aButton.target = aObject;
		aButton.functionName = "actionBtnRoomEvent";
		return aObject;
	}

	private static void main()
	{
		managers();
		Sc03Main aMain = manager<Sc03Main>();
		// front comes first, so Sc03Main.initializeViews shows it after initializing all three.
		aMain._views = new RoomView[] {
			view<RoomView>("front", 0f, "arrowLeft", -2.6f, 0f, "desk", 0f, -1f, "event58", 1.5f, 1.5f, "event67", -1f, 2f),
			view<RoomView>("left", 0f, "arrowRight", 2.6f, 0f, "plant", -1.5f, -1f, "plantKey", -1.5f, -2f, "sink", 1f, 1f, "event999", -1.5f, 2.5f),
			view<RoomView>("desk", 0f, "back", 0f, -2.5f, "bottle", -1.5f, 1f, "drawer", 1f, -1f, "switch", 1.5f, 2f),
		};

		GameObject aItems = make("ItemWindow", null, 0f, 4.8f, -1f);
		aMain._itemWindow = aItems.AddComponent<ItemWindow>();
		aMain._itemWindow._itemBoxes = Enumerable.Range(0, 5).Select(i =>
		{
			// Five boxes 1.2 units apart: box 0 at x -2.4, box 4 at -2.4 + 4.8 = 2.4.
			GameObject aBox = make("ItemBox" + i, aItems.transform, -2.4f + 1.2f * i, 0f, 0f);
			aBox.AddComponent<TapTypeBehaviour>();
			ItemBox aItemBox = aBox.AddComponent<ItemBox>();
			aItemBox._roomItem = make("ItemImage", aBox.transform, 0f, 0f, 0f).AddComponent<RoomItem>();
			aItemBox._roomItem._image = aItemBox._roomItem.gameObject.AddComponent<SpriteRenderer>();
			return aItemBox;
		}).ToArray();

		// At z -3 the text window lies in front of the item window at -1 and the views at 0; its
		// buttons target it, so TextWindow receives their actions.
		GameObject aWindow = make("TextWindow", null, 0f, -4f, -3f);
		TextWindow aText = aMain._textWindow = aWindow.AddComponent<TextWindow>();
		aText._image = make("TextImage", aWindow.transform, 0f, 2.5f, 0f).AddComponent<SpriteRenderer>();
		aText._event = make("EventPos", aWindow.transform, 0f, 4f, 1f);
		aText._text = label(make("Text", aWindow.transform, -3f, 0.5f, 0f), string.Empty);
		aText._btnYes = button<BRMenuButton>("BtnYes", aWindow.transform, -1f, -0.8f, aWindow, "actionBtnYes", "Yes").gameObject;
		aText._btnNo = button<BRMenuButton>("BtnNo", aWindow.transform, 1f, -0.8f, aWindow, "actionBtnNo", "No").gameObject;
		aText._downArrow = button<BRMenuButton>("DownArrow", aWindow.transform, 2.6f, -1.2f, aWindow, "actionDownArrow", "v").gameObject;
		button<BRMenuButton>("BtnClose", aWindow.transform, 2.6f, 1.2f, aWindow, "actionBtnClose", "x");
		aWindow.SetActive(false);
	}
}
