// Start and screens, through scene 0 as the start program builds it.
using UnityEngine;
using Xunit;

public class ScreenTests
{
	[Fact]
	public void StartShowsTheMainMenuWithPlayerAndCityHidden()
	{
		Scene.Start();
		string screen = Scene.Run("wait 1", "show");

		Assert.Contains("[CanvasMenu]", screen);
		Assert.Contains("Play: Play", screen);
		Assert.Contains("Exit: Exit", screen);
		Assert.DoesNotContain("[CanvasGame]", screen);
		Assert.Contains("player off", screen);
		Assert.False(Scene.Find("City").activeSelf);
		Assert.Equal(0, EngineHost.ExceptionCount);
	}

	[Theory]
	[InlineData("SwitchToMenuOptions", "[CanvasOptions]", "DeleteGame: Delete game")]
	[InlineData("SwitchToMenuOptionsLang", "[CanvasOptionsLang]", "Title: Select language")]
	[InlineData("SwitchToMenuShop", "[CanvasShop]", "Title: Shop")]
	[InlineData("SwitchToMenuMap", "[CanvasMap]", "Title: Map")]
	[InlineData("SwitchToMenuMain", "[CanvasMenu]", "Options: Options")]
	public void EachScreenShowsItsCanvasAndLabels(string method, string canvas, string label)
	{
		Scene.Start();
		string screen = Scene.Run("send GameController " + method, "show");

		Assert.Contains(canvas, screen);
		Assert.Contains(label, screen);
		// Splitting on "[Canvas" gives one piece more than there are canvas headers, so this
		// asserts that exactly one canvas is shown after the switch.
		Assert.Equal(1, screen.Split("[Canvas").Length - 1);
		Assert.Equal(0, EngineHost.ExceptionCount);
	}

	[Fact]
	public void GameMainShowsTheHudWithHealthMoneyAndMission()
	{
		Scene.Start();
		// The two-second wait is what the HUD clock must show as 00:02. Money and health are read
		// before any pickup or damage.
		string screen = Scene.Run("send GameController SwitchToGameMain", "wait 2", "show");

		Assert.Contains("[CanvasGame]", screen);
		Assert.Contains("Money: $ 0", screen);
		Assert.Contains("Health: 1.00", screen);
		Assert.Contains("Mission: Mission 1", screen);
		Assert.Contains("Clock: 00:02", screen);
		Assert.Contains("player on", screen);
		Assert.True(Scene.Find("City").activeSelf);
		Assert.True(Scene.Game._backAction.isPlaying);
		// After the switch, the radar target point is expected to sit exactly on the WayPtn1
		// waypoint.
		Assert.Equal(Scene.Find("WayPtn1").transform.position, Scene.Find("TargetRadarPoint").transform.position);
		Assert.Equal(0, EngineHost.ExceptionCount);
	}
}
