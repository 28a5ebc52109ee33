/*
 * Drives each scene as a typed session would. Each test builds a scene with Scenes and feeds
 * command lines through Program.Command, which runs engine frames. It then checks script fields,
 * saved values, the loaded level and the printed lines. Every builder resets the static engine, so
 * each test starts from an empty scene, and the tests must not run in parallel.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine stand-in is static: one scene at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each feature through the start's scenes and typed commands.</summary>
public class GameTests
{
	/// <summary>Runs the typed commands and returns what they printed.</summary>
	static string Run(params string[] lines)
	{
		TextWriter console = Console.Out;
		StringWriter printed = new StringWriter();
		// Analytics, store and sound lines printed during the commands all land here.
		Console.SetOut(printed);
		try
		{
			foreach (string line in lines)
			{
				Program.Command(line);
			}
		}
		finally
		{
			// Restored in finally, so a failing command doesn't leave later output captured.
			Console.SetOut(console);
		}
		return printed.ToString();
	}

	static T Find<T>(string name) where T : Component
	{
		// A missing or inactive object makes Find return null, so this throws.
		return (T)GameObject.Find(name).GetComponent(typeof(T));
	}

	[Fact]
	public void ShopShowsTheSavedBalanceRefreshedEachSecond()
	{
		PropertySceneScript shop = Scenes.Property();
		Run("coins 700");
		Assert.Equal("Your Coins:700", shop.totalCash3DText.text);
		// Elapsed time is 1 + 1 + 25 frames, or 0.54 s, and the text still reads 700; 30 more
		// frames reach 1.14 s, past one second, and it reads 900.
		Run("coins 900", "wait 0.5");
		Assert.Equal("Your Coins:700", shop.totalCash3DText.text);
		Run("wait 0.6");
		Assert.Equal("Your Coins:900", shop.totalCash3DText.text);
	}

	[Fact]
	public void ShopButtonsAndEscapeLoadTheirLevels()
	{
		Scenes.Property();
		// Each point is the world position where Scenes placed that button.
		foreach (var (point, level) in new[] { ("-4 6", "acc_mainGameScene"), ("-2 6", "acc_mainMenuScene"), ("0 6", "acc_StoreScene") })
		{
			string printed = Run("wait 0.1", "down " + point, "up");
			Assert.Equal(level, Application.loadedLevelName);
			Assert.Contains("sound: touch", printed);
		}
		Run("key Escape");
		Assert.Equal("acc_mainMenuScene", Application.loadedLevelName);
	}

	[Fact]
	public void ArrowsSlideTheRowAndTheTriggerSelects()
	{
		PropertySceneScript shop = Scenes.Property();
		// Set before any frame, so the car already counts as owned when the shop first runs.
		PlayerPrefs.SetInt("2Car", 1);
		// The left arrow at initialPos 0 leaves the row in place, with the unowned phone over the
		// trigger.
		Run("wait 1", "down -4 2", "up", "wait 1");
		Assert.Equal(0, shop.allButtons.transform.position.x);
		Assert.True(shop.buyCashButton.activeInHierarchy);
		Assert.False(shop.ownedGO.activeInHierarchy);
		// The second press comes within gapTime of the first and is ignored.
		Run("down 4 2", "up", "down 4 2", "up", "wait 1");
		// One slide of moveDistance brings the car, placed at x 3, over the trigger at the origin.
		Assert.Equal(-3, shop.allButtons.transform.position.x);
		Assert.Equal("2Car", shop.currentSelection);
		Assert.Equal("5000", shop.buyCostText.text);
		Assert.Equal("4000", shop.sellCostText.text);
		Assert.True(shop.ownedGO.activeInHierarchy);
		Assert.True(shop.sellCashButton.activeInHierarchy);
		Assert.False(shop.buyCashButton.activeInHierarchy);
		// Two presses a second apart stop at finalPos -6, where 20YourSelf sits over the trigger.
		Run("down 4 2", "up", "wait 1", "down 4 2", "up", "wait 1");
		Assert.Equal(-6, shop.allButtons.transform.position.x);
		Assert.Equal("You Can't", shop.buyCostText.text);
		// 20YourSelf can't be bought, and its buttons don't sell the car.
		Run("coins 1000000", "down 2 -2", "up", "down 1 -4", "up", "down -2 -2", "up", "down -3 -4", "up");
		Assert.Equal(1000000, PlayerPrefs.GetInt("totalCash"));
		Assert.Equal(1, PlayerPrefs.GetInt("2Car"));
		Run("down -4 2", "up", "wait 1");
		Assert.Equal(-3, shop.allButtons.transform.position.x);
	}

	[Fact]
	public void BuyingTakesTheCostOnlyWhenCoinsSuffice()
	{
		PropertySceneScript shop = Scenes.Property();
		// 499 is one short of the phone's buyCost of 500; (-2,-2) is the buy button and (-3,-4) is
		// BuyYes.
		Run("coins 499", "wait 1", "down -2 -2", "up", "down -3 -4", "up");
		Assert.Equal(499, PlayerPrefs.GetInt("totalCash"));
		Assert.Equal(0, PlayerPrefs.GetInt("1CellPhone"));
		Assert.True(shop.notEnoughCash.activeInHierarchy);
		Run("wait 1.5");
		Assert.False(shop.notEnoughCash.activeInHierarchy);
		// (-1,-4) is BuyNo: the dialog closes and nothing is taken.
		Run("down -2 -2", "up", "down -1 -4", "up");
		Assert.False(shop.buyConfirmation.activeInHierarchy);
		Assert.Equal(499, PlayerPrefs.GetInt("totalCash"));
		// Exactly the cost is enough: 500 - 500 leaves 0.
		string printed = Run("coins 500", "down -2 -2", "up");
		Assert.True(shop.buyConfirmation.activeInHierarchy);
		printed += Run("down -3 -4", "up");
		Assert.False(shop.buyConfirmation.activeInHierarchy);
		Assert.Equal(0, PlayerPrefs.GetInt("totalCash"));
		Assert.Equal(1, PlayerPrefs.GetInt("1CellPhone"));
		Assert.Contains("analytics: 1CellPhoneBought", printed);
		// The owned phone hides its buy button, and a dialog opened at the car doesn't buy it again.
		Assert.False(shop.buyCashButton.activeInHierarchy);
		Run("coins 500", "down 4 2", "up", "wait 1", "down -2 -2", "up", "down -4 2", "up", "wait 1", "down -3 -4", "up");
		Assert.Equal(500, PlayerPrefs.GetInt("totalCash"));
	}

	[Fact]
	public void SellingAddsTheSellPrice()
	{
		PropertySceneScript shop = Scenes.Property();
		PlayerPrefs.SetInt("1CellPhone", 1);
		PlayerPrefs.SetInt("2Car", 1);
		// (3,-4) is SellNo, so the balance stays at 100.
		string printed = Run("coins 100", "wait 1", "down 2 -2", "up", "down 3 -4", "up");
		Assert.False(shop.sellConfirmation.activeInHierarchy);
		Assert.Equal(100, PlayerPrefs.GetInt("totalCash"));
		// (1,-4) is SellYes, which adds the phone's sellCost: 100 + 400 = 500.
		printed += Run("down 2 -2", "up", "down 1 -4", "up");
		Assert.Equal(500, PlayerPrefs.GetInt("totalCash"));
		Assert.Equal(0, PlayerPrefs.GetInt("1CellPhone"));
		Assert.Contains("analytics: 1CellPhoneSold", printed);
		// The sold phone hides its sell button, and a dialog opened at the car doesn't sell it again.
		Assert.False(shop.sellCashButton.activeInHierarchy);
		Run("down 4 2", "up", "wait 1", "down 2 -2", "up", "down -4 2", "up", "wait 1", "down 1 -4", "up");
		Assert.Equal(500, PlayerPrefs.GetInt("totalCash"));
	}

	[Fact]
	public void CoinPacksAreAskedForAndNotPaid()
	{
		PropertySceneScript shop = Scenes.Property();
		string printed = Run("coins 10", "wait 1");
		Assert.Contains("analytics: Player entered Property scene", printed);
		foreach (var (x, coins) in new[] { (-3, "5000"), (-1, "50000"), (1, "500000"), (3, "5000000") })
		{
			// Coin packs sit at y 4, at x -3, -1, 1 and 3.
			printed = Run("down " + x + " 4", "up");
			Assert.Contains("store: " + coins + "cashmonumenthitman not paid", printed);
			Assert.Contains("analytics: " + coins + " coins button tapped", printed);
		}
		Run("wait 1");
		// TryToConsumeProduct only prints, so the balance stays at 10.
		Assert.Equal("Your Coins:10", shop.totalCash3DText.text);
	}

	[Fact]
	public void ReadyPopupStartsTheGameAndFreesTheSlingHalfASecondLater()
	{
		SlingShotScript sling = Scenes.Game();
		// The tap at the origin hits the 4 by 2 popup box, not the sling.
		Run("down 0 0", "up");
		Assert.True(Find<MainGame>("MainGame").gameStarted);
		Assert.False(Find<Renderer>("ReadyPopup").enabled);
		// A tap on the sling right after gives no shot; after 25 more frames, one does.
		Run("down -4.5 -2.8", "up");
		Assert.Null(sling.shot);
		Run("wait 0.5", "down -4.5 -2.8", "up");
		Assert.NotNull(sling.shot);
	}

	[Fact]
	public void SlingLaunchesOnceWithTenTimesThePull()
	{
		SlingShotScript sling = Scenes.Game();
		// The pointer at (-7.5, -6.8) is (-3, -4) from the rest point (-4.5, -2.8), 5 units away;
		// capped at 1.75 along (-0.6, -0.8), the shot sits at (-5.55, -4.2).
		Run("down 0 0", "up", "wait 0.6", "down -4.5 -2.8", "move -7.5 -6.8", "move -7.5 -6.8");
		// Dragged 5 units away: the pull is capped at 1.75, toward the pointer.
		Assert.Equal(-5.55f, sling.shot.transform.position.x, 3);
		Assert.Equal(-4.2f, sling.shot.transform.position.y, 3);
		Vector3 firstDot = sling.pixelsGO[0].transform.position;
		// At t 0.1 the velocity is (0.6, 0.8) × 10 × 1.75 = (10.5, 14), so x = -4.5 + 1.05 = -3.45
		// and y = -2.8 + 1.4 - 9.81 × 0.01 / 2 = -1.449.
		Assert.Equal(-3.45f, firstDot.x, 3);
		Assert.Equal(-1.449f, firstDot.y, 3);
		string printed = Run("up");
		Assert.Equal(sling.transform.position, sling.pixelsGO[0].transform.position);
		Assert.Equal(new Vector3(-4.5f, -2.8f, 0), sling.lineRenderer.GetPosition(1));
		Assert.Contains("sound: jump", printed);
		// The launch uses the same (10.5, 14) that the dots were drawn with.
		Assert.Equal(10.5f, sling.shot.rigidbody2D.velocity.x, 3);
		Assert.Equal(14f, sling.shot.rigidbody2D.velocity.y, 3);
		GameObject shot = sling.shot;
		// A second pull after the launch keeps the first shot.
		Run("down -4.5 -2.8", "move -6 -4", "up");
		Assert.Same(shot, sling.shot);
	}

	[Fact]
	public void PlayerSlidesTowardTheTouchWithinItsRange()
	{
		Scenes.Game();
		Transform player = GameObject.Find("Player").transform;
		// One frame of holding at x 10 moves the player 0.74 toward the touch.
		Run("down 10 0");
		Assert.Equal(0.74f, player.position.x, 3);
		for (int frame = 0; frame < 10; frame++)
		{
			// wait 0.02 rounds to one frame; five more steps of 0.74 would pass 3, so the range
			// stops the player at maxRight.
			Run("wait 0.02");
			Assert.InRange(player.position.x, -3, 3);
		}
		Assert.Equal(3, player.position.x);
	}

	[Fact]
	public void GameOverTextReadsYouMissed()
	{
		Scenes.GameOver();
		// Show writes the text's newline as a backslash and n.
		Assert.Contains("GameOverText (0, 0, 0) text \"You missed\\nGame Over\"", Run("show"));
	}

	[Fact]
	public void TwoPlayerTurnShowsOnceAndEndsWithTheLaunch()
	{
		SlingShotScript_Multiplayer sling = Scenes.Multiplayer();
		// wait 0.1 is five frames; the turn text is set by then and empty after 1.5 s more.
		Run("wait 0.1");
		Assert.Equal("Your Turn", sling.whoseTurnText.text);
		Run("wait 1.5");
		Assert.Equal("", sling.whoseTurnText.text);
		// The same pull as in the one-player test, with no ready popup, gives the same launch.
		Run("down -4.5 -2.8", "move -7.5 -6.8", "move -7.5 -6.8", "up");
		Assert.False(sling.player2Played);
		Assert.Equal(10.5f, sling.shot.rigidbody2D.velocity.x, 3);
		Assert.Equal(14f, sling.shot.rigidbody2D.velocity.y, 3);
		GameObject shot = sling.shot;
		// Two seconds later a second pull still keeps the first shot, and the turn text stays
		// empty.
		Run("wait 2", "down -4.5 -2.8", "move -6 -4", "up");
		Assert.Same(shot, sling.shot);
		Assert.Equal("", sling.whoseTurnText.text);
	}
}
