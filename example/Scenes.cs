/*
 * Builds each scene in code. Every builder first calls Engine.Reset, directly or through Begin, so
 * the objects, timers, saved values and input of an earlier scene are gone. It then creates
 * objects through Make and Button and fills the scripts' public fields. No script method runs
 * here: Awake and Start come with the first Engine.Frame, so the fields are already set when the
 * scripts first run. Every x,y given is a world point, which is also the screen point to tap.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Builds each scene from the real scripts with the values an inspector would set, as Unity loads a
/// scene. The camera sits at (0,0,-10), so a screen point is the world point of the same x,y.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// Program.Main looks a builder up by its one command-line word and drops the returned script;
	/// GameOver returns nothing, so it fits here as a method group.
	/// </summary>
	public static readonly Dictionary<string, System.Action> byName = new Dictionary<string, System.Action>
	{
		{ "property", () => Property() },
		{ "game", () => Game() },
		{ "multiplayer", () => Multiplayer() },
		{ "gameover", GameOver },
	};

	public static PropertySceneScript Property()
	{
		Begin();
		new GameObject("FlurryPersistantObject").AddComponent<AnalyticsStandIn>();
		new GameObject("IAPPersistentObject").AddComponent<StoreStandIn>();
		GameObject scene = new GameObject("PropertyScene");
		// A 1 by 1 trigger at the origin. CheckTriggers reports a pair only when one box is a
		// trigger and their centres are less than 1 apart on both axes, so only the property slid
		// to x 0 touches it.
		scene.AddComponent<BoxCollider2D>().isTrigger = true;
		GameObject row = new GameObject("AllButtons");
		// Properties sit 3 apart at x 0, 3 and 6, matching moveDistance; moving the row between
		// initialPos 0 and finalPos -6 brings each one in turn over the trigger.
		AddProperty(row, "1CellPhone", 0, 500, 400);
		AddProperty(row, "2Car", 3, 5000, 4000);
		AddProperty(row, "20YourSelf", 6, 1000000, 0);
		foreach (var (name, x, y) in new[] { ("PlayAgainButton", -4f, 6f), ("MainMenuButton", -2f, 6f), ("GetMoreCashButton", 0f, 6f),
			("5000Coins", -3f, 4f), ("50000Coins", -1f, 4f), ("500000Coins", 1f, 4f), ("5000000Coins", 3f, 4f), ("LeftArrow", -4f, 2f), ("RightArrow", 4f, 2f) })
		{
			Button(name, x, y, null);
		}
		PropertySceneScript shop = scene.AddComponent<PropertySceneScript>();
		shop.allButtons = row;
		shop.moveDistance = 3;
		shop.initialPos = 0;
		shop.finalPos = -6;
		shop.gapTime = 0.5f;
		shop.totalCash3DText = Make("TotalCash", 0, 8, null).AddComponent<TextMesh>();
		shop.buyCashButton = Button("BuyForTextButton", -2, -2, null);
		// A child of the buy button, so deactivating the button hides this text too.
		shop.buyCostText = Make("BuyCostText", -2, -2, shop.buyCashButton).AddComponent<TextMesh>();
		shop.sellCashButton = Button("SellForTextButton", 2, -2, null);
		shop.sellCostText = Make("SellCostText", 2, -2, shop.sellCashButton).AddComponent<TextMesh>();
		shop.ownedGO = Make("Owned", 0, -2, null);
		shop.buyConfirmation = Make("BuyConfirmation", -2, -4, null);
		// Children of the dialog: ray hits skip inactive objects, so these buttons answer only
		// while the dialog is shown.
		Button("BuyYes", -3, -4, shop.buyConfirmation);
		Button("BuyNo", -1, -4, shop.buyConfirmation);
		shop.sellConfirmation = Make("SellConfirmation", 2, -4, null);
		Button("SellYes", 1, -4, shop.sellConfirmation);
		Button("SellNo", 3, -4, shop.sellConfirmation);
		shop.notEnoughCash = Make("NotEnoughCash", 0, -6, null);
		return shop;
	}//Property.

	public static SlingShotScript Game()
	{
		SlingShotScript sling = AddSling<SlingShotScript>();
		sling.ammoType = Ammo();
		sling.pixelsGO = Dots();
		new GameObject("MainGame").AddComponent<MainGame>();
		GameObject popup = Make("ReadyPopup", 0, 0, null);
		popup.AddComponent<Renderer>();
		// Sized 4 by 2 so that a tap at the origin hits it, while the sling at (-4.5, -2.8) lies
		// outside it.
		popup.AddComponent<BoxCollider2D>().size = new Vector2(4, 2);
		popup.AddComponent<ReadyPopupScript>();
		PlayerScript player = Make("Player", 0, -4, null).AddComponent<PlayerScript>();
		player.maxLeft = -3;
		player.maxRight = 3;
		GameObject background = new GameObject("Background");
		background.transform.position = new Vector3(0, 0, 10);
		// The only BoxCollider: Physics.Raycast from a camera ray meets its near face at z 9.5
		// anywhere within 50 units of the origin.
		background.AddComponent<BoxCollider>().size = new Vector3(100, 100, 1);
		return sling;
	}//Game.

	public static SlingShotScript_Multiplayer Multiplayer()
	{
		SlingShotScript_Multiplayer sling = AddSling<SlingShotScript_Multiplayer>();
		sling.ammoType = Ammo();
		sling.pixelsGO = Dots();
		sling.player2Played = true;
		new GameObject("WhoseTurnText").AddComponent<TextMesh>();
		return sling;
	}//Multiplayer.

	public static void GameOver()
	{
		Engine.Reset();
		GameObject text = new GameObject("GameOverText");
		text.AddComponent<TextMesh>();
		text.AddComponent<ShowTextScript>();
	}//GameOver.

	/// <summary>An empty scene with the camera and the "Sounds" object.</summary>
	static void Begin()
	{
		Engine.Reset();
		new GameObject("Main Camera").AddComponent<Camera>().transform.position = new Vector3(0, 0, -10);
		GameObject soundsGO = new GameObject("Sounds");
		soundsGO.AddComponent<AudioSource>();
		Sounds sounds = soundsGO.AddComponent<Sounds>();
		// These names are what AudioSource prints, as in "sound: touch".
		sounds.touchSound = new AudioClip { name = "touch" };
		sounds.jumpSound = new AudioClip { name = "jump" };
	}//Begin.

	/// <summary>The sling at the band's rest point, with "Hand".</summary>
	static T AddSling<T>() where T : MonoBehaviour, new()
	{
		Begin();
		new GameObject("Hand").AddComponent<HandLookAtScript>();
		// A 1 by 1 box, so a press within half a unit of (-4.5, -2.8) hits it.
		GameObject sling = Button("SlingShot", -4.5f, -2.8f, null);
		sling.AddComponent<TrajectoryScript>();
		sling.AddComponent<LineRenderer>();
		return sling.AddComponent<T>();
	}//AddSling.

	/// <summary>The shot's template, kept inactive as a prefab; Instantiate's copies are active.</summary>
	static GameObject Ammo()
	{
		GameObject ammo = new GameObject("Ammo");
		ammo.AddComponent<Rigidbody2D>();
		// Kept inactive so that All skips its components; Instantiate builds a new GameObject,
		// which starts active.
		ammo.SetActive(false);
		return ammo;
	}//Ammo.

	static GameObject[] Dots()
	{
		GameObject[] dots = new GameObject[5];
		for (int i = 0; i < dots.Length; i++)
		{
			// Each dot starts on the sling's point.
			dots[i] = Make("Dot" + (i + 1), -4.5f, -2.8f, null);
		}
		return dots;
	}//Dots.

	static void AddProperty(GameObject row, string name, float x, int buyCost, int sellCost)
	{
		PropertyScript property = Button(name, x, 0, row).AddComponent<PropertyScript>();
		property.buyCost = buyCost;
		property.sellCost = sellCost;
	}//AddProperty.

	static GameObject Button(string name, float x, float y, GameObject parent)
	{
		GameObject button = Make(name, x, y, parent);
		button.AddComponent<BoxCollider2D>();
		return button;
	}//Button.

	static GameObject Make(string name, float x, float y, GameObject parent)
	{
		GameObject made = new GameObject(name);
		// The parent must be set first: the position setter subtracts the parent's position, so
		// the given x,y stays a world point. The other order would shift the child by its parent's
		// position.
		made.transform.parent = parent == null ? null : parent.transform;
		made.transform.position = new Vector3(x, y, 0);
		return made;
	}//Make.
}//Scenes.
