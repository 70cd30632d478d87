// Language, save and load, delete game, offers, ads, pause.
using System.IO;
using UnityEngine;
using Xunit;

public class MenuTests
{
	static string SaveFile(string dataPath)
	{
		// This is the single save file that SaveGame writes into a data folder from
		// Scene.NewDataPath.
		return Path.Combine(dataPath, "savedGamesgta1.gd");
	}

	[Fact]
	public void LanguageRelabelsTheLanguageScreenAtOnceAndTheOtherScreensAfter()
	{
		Scene.Start();
		// On the language screen, SetCurrentLang relabels at once. The main menu shows Russian
		// only once it is switched to, and language 2 reaches the HUD on the next switch.
		string screen = Scene.Run("send GameController SwitchToMenuOptionsLang", "send GameController SetCurrentLang 1", "show");
		Assert.Contains("Title: Выберите язык", screen);

		screen = Scene.Run("send GameController SwitchToMenuMain", "show");
		Assert.Contains("Play: Играть", screen);
		screen = Scene.Run("send GameController SetCurrentLang 2", "send GameController SwitchToGameMain", "show");
		Assert.Contains("Mission: Misión 1", screen);
	}

	[Fact]
	public void LanguageChosenOutsideTheLanguageScreenWaitsForTheNextScreen()
	{
		Scene.Start();
		// Without a screen switch the stored language changes, but the Play label keeps its
		// English text.
		Scene.Run("send GameController SetCurrentLang 1");

		Assert.Equal(1, GameControllerScript._currentLang);
		Assert.Equal("Play", Scene.Find("Play").GetComponent<UnityEngine.UI.Text>().text);
	}

	[Fact]
	public void ExitSavesAndTheNextStartRestoresTheGame()
	{
		string data = Scene.NewDataPath();
		Scene.Start(dataPath: data);
		// Way point, language and position all change before exit, so the reload below can show
		// which of them are kept.
		Scene.Run("send GameController SwitchToGameMain", "send GameController SetCurrentLang 2", "send GameController SetNextWayPoint 12",
			"stick JoystickWalk 0 1", "wait 1", "release JoystickWalk");
		PlayerScript.currentMoney = 700;
		PlayerScript.currentBulletsRifle = 33;
		PlayerScript._CurrentStar = 1;
		PlayerScript._IsGotBat = true;
		PlayerScript._IsGotPistol = false;
		PlayerScript.currentHealth = 64;
		// ExitApp writes the save and then asks the engine to quit.
		Scene.Run("send MainPlayer ExitApp");
		Assert.True(EngineHost.QuitRequested);
		Assert.True(File.Exists(SaveFile(data)));

		Scene.Start(dataPath: data);
		Assert.Equal(2, GameControllerScript._currentLang);
		// The saved way point comes back as 11 with the pistol mission collider on. The player
		// stands at StartPoint, not where it walked.
		Assert.Equal(11, GameControllerScript._currentWayPoint);
		Assert.True(Scene.Find("MissionPistolCollider").activeSelf);
		Assert.Equal(700, PlayerScript.currentMoney);
		Assert.Equal(33, PlayerScript.currentBulletsRifle);
		Assert.Equal(1, PlayerScript._CurrentStar);
		Assert.False(PlayerScript._IsGotPistol);
		Assert.True(PlayerScript._IsGotBat);
		Assert.Equal(64, PlayerScript.currentHealth);
		Assert.Equal(Scene.Find("StartPoint").transform.position, Scene.Find("MainPlayer").transform.position);
		Assert.Contains("Play: Jugar", Scene.Run("show"));
	}

	/// <summary>
	/// Loading maps some saved way points back to an earlier one (3 to 1, 6 to 5, 8 to 7, 17 to 15,
	/// 36 to 33) and keeps others as saved. Several of them re-enable their mission collider, and
	/// the briefcase is in hand only after loading at 5 or 19.
	/// </summary>
	[Theory]
	[InlineData(1, 1, null)]
	[InlineData(3, 1, null)]
	[InlineData(6, 5, null)]
	[InlineData(7, 7, "MissionBiteCollider")]
	[InlineData(9, 9, "MissionCarCollider1")]
	[InlineData(11, 11, "MissionPistolCollider")]
	[InlineData(13, 13, "MissionPistolMarketCollider")]
	[InlineData(25, 25, "MissionCarCollider2")]
	[InlineData(31, 31, "MissionPistolSuperMarketCollider")]
	[InlineData(8, 7, "MissionBiteCollider")]
	[InlineData(10, 9, "MissionCarCollider1")]
	[InlineData(14, 13, "MissionPistolMarketCollider")]
	[InlineData(17, 15, null)]
	[InlineData(20, 19, null)]
	[InlineData(26, 25, "MissionCarCollider2")]
	[InlineData(32, 31, "MissionPistolSuperMarketCollider")]
	[InlineData(36, 33, null)]
	public void LoadGameMapsTheSavedWayPointBackAndReenablesItsCollider(int saved, int loaded, string collider)
	{
		string data = Scene.NewDataPath();
		Scene.Start(dataPath: data);
		GameControllerScript._currentWayPoint = saved;
		Scene.Game.SaveGame(false);

		Scene.Start(dataPath: data);
		Assert.Equal(loaded, GameControllerScript._currentWayPoint);
		if (collider != null)
		{
			Assert.True(Scene.Find(collider).activeSelf);
		}
		Assert.Equal(loaded == 5 || loaded == 19, PlayerScript._IsBriefCaseInHand);
	}

	[Fact]
	public void ASaveAtWayPointZeroKeepsLanguageButNotProgress()
	{
		string data = Scene.NewDataPath();
		Scene.Start(dataPath: data);
		GameControllerScript._currentLang = 1;
		PlayerScript.currentMoney = 500;
		// A save at way point 0 still restores the language but leaves the money at 0.
		Scene.Game.SaveGame(false);

		Scene.Start(dataPath: data);
		Assert.Equal(1, GameControllerScript._currentLang);
		Assert.Equal(0, PlayerScript.currentMoney);
	}

	[Fact]
	public void TheSaveRecordHoldsEachValueUnderItsOwnField()
	{
		Scene.Start();
		GameControllerScript._currentWayPoint = 9;
		GameControllerScript._currentLang = 2;
		PlayerScript.currentMoney = 1;
		PlayerScript.currentBullets = 2;
		PlayerScript.currentBulletsRifle = 3;
		PlayerScript.currentHealth = 4;
		PlayerScript._CurrentStar = 5;
		PlayerScript._IsGotBat = false;
		PlayerScript._IsGotPistol = true;
		PlayerScript.additionalTime = 10f;
		Scene.Game.SaveGame(false);
		// Clearing the in-memory list before Load means the single record read back comes from
		// disk.
		SaveLoad.savedGames.Clear();
		SaveLoad.Load();

		Character saved = Assert.Single(SaveLoad.savedGames);
		Assert.Equal("game", saved.name);
		Assert.Equal(9, saved._levelNumber);
		Assert.Equal(2, saved._currentLang);
		Assert.Equal(1, saved._moneyCount);
		Assert.Equal(2, saved._bulletCount);
		Assert.Equal(3, saved._bulletCountRifle);
		Assert.Equal(4, saved._health);
		Assert.Equal(5, saved._currentStar);
		Assert.False(saved._IsGotBat);
		Assert.True(saved._IsGotPistol);
		// The additional time is stored with the current Time.time added, so here it is 10 +
		// Time.time.
		Assert.Equal(10f + Time.time, saved._additionalTime, 3);
	}

	[Fact]
	public void DeleteGameAsksThenNoClosesAndYesResetsAndReloads()
	{
		string data = Scene.NewDataPath();
		Scene.Start(dataPath: data);
		GameControllerScript._currentWayPoint = 9;
		PlayerScript.currentMoney = 300;
		Scene.Game.SaveGame(false);

		// Delete asks first. Answer 0 closes the question and keeps way point 9.
		string screen = Scene.Run("send GameController SwitchToMenuOptions", "send GameController DeleteGameButton", "show");
		Assert.Contains("Question: Delete the saved game?", screen);
		screen = Scene.Run("send GameController SendYesNoAnswerForDeleteGame 0", "show");
		Assert.DoesNotContain("[CanvasYesNo]", screen);
		Assert.Equal(9, GameControllerScript._currentWayPoint);

		GameObject oldPlayer = Scene.Find("MainPlayer");
		// Answer 1 destroys the player within the second and returns to the menu. It also zeroes
		// the way point and money, sets IsGameOver, and overwrites the save at level 0.
		screen = Scene.Run("send GameController DeleteGameButton", "send GameController SendYesNoAnswerForDeleteGame 1", "wait 1", "show");
		Assert.True(oldPlayer == null);
		Assert.Contains("[CanvasMenu]", screen);
		Assert.Equal(0, GameControllerScript._currentWayPoint);
		Assert.Equal(0, PlayerScript.currentMoney);
		Assert.True(GameControllerScript.IsGameOver);
		SaveLoad.Load();
		Assert.Equal(0, SaveLoad.savedGames[0]._levelNumber);
	}

	[Fact]
	public void OffersHealAndReturnToTheGame()
	{
		Scene.Start();
		Scene.Run("send GameController SwitchToGameMain");
		PlayerScript.currentHealth = 40;

		// The hospital offer answered 0 keeps health at 40, and answered 1 restores it to 100,
		// shown on the HUD as 1.00.
		string screen = Scene.Run("send GameController SwitchToMenuHospitalYesNo", "show");
		Assert.Contains("Question: Hospital: restore health?", screen);
		screen = Scene.Run("send GameController SendYesNoAnswerForHospital 0", "show");
		Assert.Contains("[CanvasGame]", screen);
		Assert.Equal(40, PlayerScript.currentHealth);

		screen = Scene.Run("send GameController SwitchToMenuHospitalYesNo", "send GameController SendYesNoAnswerForHospital 1", "show");
		Assert.Contains("Health: 1.00", screen);
		Assert.Equal(100, PlayerScript.currentHealth);

		PlayerScript.currentHealth = 95;
		// Pizza at 95 health caps at 100. A second pizza at full health stays at 100 and still
		// returns to the game screen without an exception.
		Scene.Run("send GameController SwitchToMenuPizzaYesNo", "send GameController SendYesNoAnswerForPizza 1");
		Assert.Equal(100, PlayerScript.currentHealth);
		screen = Scene.Run("send GameController SwitchToMenuPizzaYesNo", "send GameController SendYesNoAnswerForPizza 1", "show");
		Assert.Equal(100, PlayerScript.currentHealth);
		Assert.Contains("[CanvasGame]", screen);
		Assert.Equal(0, EngineHost.ExceptionCount);
	}

	[Fact]
	public void AnAdSwitchesToTheMenuWhileShownAndBackWhenClosed()
	{
		Scene.Start();
		Scene.Run("send GameController SwitchToGameMain", "send GameController SetCurrentLang 1");
		// SetCurrentLang outside the language screen leaves the Play label English, so its change
		// to Russian shows that the interstitial passed through the menu. Afterwards the game
		// canvas is back and the menu hidden.
		Assert.Equal("Play", Scene.Find("Play").GetComponent<UnityEngine.UI.Text>().text);

		Assert.True(AppodealAds.Unity.Api.Appodeal.show(AppodealAds.Unity.Api.Appodeal.INTERSTITIAL));

		Assert.Equal("Играть", Scene.Find("Play").GetComponent<UnityEngine.UI.Text>().text);
		Assert.True(Scene.Find("CanvasGame").activeSelf);
		Assert.False(Scene.Find("CanvasMenu").activeSelf);
	}

	[Fact]
	public void TheClockShowsAnAdOnceTwoMinutesHavePassed()
	{
		Scene.Start();
		// No ad has been shown by 128 s of waiting. By 131 s one has, which relabels Play, and
		// lastAppodealShow records 130.
		Scene.Run("send GameController SwitchToGameMain", "send GameController SetCurrentLang 1", "wait 128");
		Assert.Equal("Play", Scene.Find("Play").GetComponent<UnityEngine.UI.Text>().text);

		Scene.Run("wait 3");
		Assert.Equal("Играть", Scene.Find("Play").GetComponent<UnityEngine.UI.Text>().text);
		Assert.Equal(130, PlayerScript.lastAppodealShow);
	}

	[Fact]
	public void ResumingFromPauseLetsGoOfTheJoystickAndIdles()
	{
		Scene.Start();
		Scene.Run("send GameController SwitchToGameMain", "stick JoystickWalk 0 1", "wait 1");
		Assert.True(PlayerScript.isRun);

		// Resuming from pause lets go of the stick: running stops, the position holds for the next
		// second, and the animation idles.
		Scene.Run("pause false");
		Vector3 stopped = Scene.Find("MainPlayer").transform.position;
		Scene.Run("wait 1");

		Assert.False(PlayerScript.isRun);
		Assert.Equal(stopped, Scene.Find("MainPlayer").transform.position);
		Assert.True(Scene.Player.animControll.GetCurrentAnimatorStateInfo(0).IsName("Idle"));
	}
}
