/*
 * Each test drives the example's scenes through Scenes.Click and Host frames, then checks the
 * screen that Host.Render draws and the console text captured in a StringWriter. The constructor
 * resets the Host, PlayerPrefs and billing before each test and starts the game again. Tests run
 * one at a time because they share static state: Console output, Host's objects, Time.timeScale
 * and the prefs file. Tap adds a frame after each click, because a scene load or a Start that a
 * click asks for only happens on the next frame.
 */
using System;
using System.Collections.Generic;
using System.IO;
using IAP;
using LocalNotifications;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the example's scenes anew, with empty PlayerPrefs, and reads what is printed.
/// </summary>
public class GameTests
{
	protected StringWriter output = new StringWriter();

	/// <summary>
	/// Output is redirected first so that the text Start prints is captured. DeleteAll removes the
	/// prefs file, so progress and purchases from an earlier test are gone. A fresh BillingService
	/// starts with takesPayment false and nothing owned.
	/// </summary>
	public GameTests()
	{
		Console.SetOut(output);
		Host.Reset();
		PlayerPrefs.DeleteAll();
		BillingService.SharedInstance = new BillingService();
		Scenes.Start();
	}

	/// <summary>
	/// Returns the text printed since the last call and clears it, so each assertion sees only what
	/// the steps after that call printed.
	/// </summary>
	protected string Printed()
	{
		string printed = output.ToString();
		output.GetStringBuilder().Clear();
		return printed;
	}

	/// <summary>
	/// The frame after the click is what completes a scene load the click requested.
	/// </summary>
	protected static void Tap(string objectName, string methodName)
	{
		Scenes.Click(objectName, methodName);
		Host.Frame();
	}

	/// <summary>
	/// Find only sees objects that are active in the hierarchy, so an inactive object and a missing
	/// one both give false.
	/// </summary>
	protected static bool Shown(string objectName)
	{
		return GameObject.Find(objectName) != null;
	}

	/// <summary>
	/// Level buttons are found by their number as the object name, so PlayLevel(2) taps the object
	/// named 2.
	/// </summary>
	private static void PlayLevel(int level)
	{
		Tap("UIManager", "OnMainMenuPlayNextClicked");
		Tap(level.ToString(), "OnLevelSelected");
	}

	[Fact]
	public void StartShowsOnlyTheMainMenuWithSavedCashAndMenuMusic()
	{
		// The cash is saved before the restart, so the new start has to read it back from the
		// prefs file.
		PlayerPrefs.SetInt("_cash", 1500);
		Host.Reset();
		Printed();
		Scenes.Start();
		string screen = Host.Render();
		// The C0 format follows the current culture, so the expected currency text is built the
		// same way the game formats it. The two-space and four-space indents mark mainMenu under
		// UIManager and cash under mainMenu.
		Assert.Contains("  mainMenu\n    cash \"" + $"{1500:C0}" + "\"\n", screen);
		// Once mainMenu is removed from the text, no other panel whose name ends in Menu may be on
		// screen.
		Assert.DoesNotContain("Menu", screen.Replace("mainMenu", ""));
		Assert.DoesNotContain("loadingPanel", screen);
		Assert.StartsWith("Ad: banner\nAudio plays menuBGClip loop volume 1\n", Printed());
	}

	[Fact]
	public void MenusOpenAndGoBack()
	{
		Tap("UIManager", "OnMainMenuPlayNextClicked");
		Assert.False(Shown("mainMenu"));
		// With no saved progress only level 1 takes clicks; levels 2 and 3 are drawn as not
		// interactable.
		Assert.Contains("1 [button]\n        label \"1\"\n      2 [button, not interactable]", Host.Render());
		Assert.Contains("3 [button, not interactable]", Host.Render());
		Tap("UIManager", "OnLevelsMenuBackClicked");
		Assert.True(Shown("mainMenu") && !Shown("levelsMenu"));
		// Child 1 is userHeroSelectionMenu because of the order in which the scene builds its
		// panels; the test shows that panel by hand.
		GameObject.Find("UIManager").transform.GetChild(1).gameObject.SetActive(true);
		Tap("UIManager", "OnUserHeroSelectionNextClicked");
		Assert.True(Shown("levelsMenu") && !Shown("userHeroSelectionMenu"));
		GameObject.Find("UIManager").transform.GetChild(1).gameObject.SetActive(true);
		Tap("UIManager", "OnUserHeroSelectionBackClicked");
		Assert.True(Shown("mainMenu") && !Shown("userHeroSelectionMenu"));
	}

	[Fact]
	public void ChoosingLevelOneLoadsItAndALockedLevelIsRefused()
	{
		Tap("UIManager", "OnMainMenuPlayNextClicked");
		// Level 2 is locked, so Click refuses it and the levels menu stays.
		Tap("2", "OnLevelSelected");
		Assert.True(Shown("levelsMenu"));
		// This click runs without a frame, so the loading panel is still up until the frame below
		// loads Game_Play.
		Scenes.Click("1", "OnLevelSelected");
		Assert.True(Shown("loadingPanel") && Shown("gamePlayMenu"));
		Printed();
		Host.Frame();
		Assert.False(Shown("loadingPanel"));
		Assert.True(Shown("level 1") && !Shown("level 2"));
		Assert.Contains("Audio plays gamePlayBGClip loop volume 1", Printed());
		Host.Run(1f);
		Assert.Contains("text \"Jump over the gap.\"", Host.Render());
	}

	[Fact]
	public void LevelOneHintsHideAfterFiveSecondsOfGameTime()
	{
		PlayLevel(1);
		// At 0.02 s a frame, 4.9 s is 245 frames and 0.1 s is five more, so the two checks bracket
		// the five-second mark.
		Host.Run(4.9f);
		Assert.True(Shown("hint1") && Shown("hint2"));
		Host.Run(0.1f);
		Assert.False(Shown("hint1") || Shown("hint2"));
	}

	[Fact]
	public void WinningTheNewestLevelUnlocksTheNextAndFreezesTime()
	{
		PlayLevel(1);
		Printed();
		GamePlayController.SharedInstance.OnGameWin();
		Assert.Equal(2, UIManager.SharedInstance.UnlockedLevelNumber);
		Assert.True(Shown("levelClearMenu"));
		// Winning sets the time scale to 0, so game time stops until the next level is chosen.
		Assert.Equal(0f, Time.timeScale);
		Assert.Contains("Audio plays once gameCompleteClip volume 1\nAd: interstitial on level clear\n", Printed());
		Tap("UIManager", "OnLevelClearPlayNextClicked");
		Assert.True(Shown("level 2") && !Shown("levelClearMenu"));
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void ReplayingAnOlderLevelUnlocksNothingAndTheLastLevelPlaysAgain()
	{
		// Level 3 is already unlocked, so winning level 1 changes nothing. Winning level 3, the
		// last of three, raises the count to 4, and playing next stays on level 3.
		PlayerPrefs.SetInt("_lvlUnlocked", 3);
		PlayLevel(1);
		GamePlayController.SharedInstance.OnGameWin();
		Assert.Equal(3, UIManager.SharedInstance.UnlockedLevelNumber);
		Tap("UIManager", "OnMainMenuClicked");
		PlayLevel(3);
		GamePlayController.SharedInstance.OnGameWin();
		Assert.Equal(4, UIManager.SharedInstance.UnlockedLevelNumber);
		Tap("UIManager", "OnLevelClearPlayNextClicked");
		Assert.True(Shown("level 3"));
		Assert.Equal(3, UIManager.SharedInstance.CurrentSelectedLevel);
	}

	[Fact]
	public void LosingShowsTheFailedMenuOnceAndRestartRunsTheLevelAgain()
	{
		PlayLevel(1);
		GamePlayController first = GamePlayController.SharedInstance;
		Printed();
		GamePlayController.SharedInstance.OnGameLose();
		GamePlayController.SharedInstance.OnGameLose();
		// Both calls log the message, but the game-over sound and the ad come only from the first.
		Assert.Equal("Level Failed! Perform level failed reated work here...\nAudio plays once gameOverClip volume 1\nAd: interstitial on level failed\nLevel Failed! Perform level failed reated work here...\n", Printed());
		Assert.True(Shown("levelFailedMenu"));
		Assert.Equal(0f, Time.timeScale);
		Tap("UIManager", "OnLevelRestartClicked");
		Assert.False(Shown("levelFailedMenu"));
		Assert.True(Shown("level 1") && UIManager.SharedInstance.isTime);
		// A restart brings a new controller instance rather than reusing the first one.
		Assert.NotSame(first, GamePlayController.SharedInstance);
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void PauseResumeAndMainMenuKeepOneManagerEach()
	{
		PlayLevel(1);
		Tap("UIManager", "OnPauseGameClicked");
		Assert.True(Shown("gamePausedMenu") && Time.timeScale == 0f);
		// With a time scale of 0 each frame adds no game time, so six seconds of frames leave the
		// hints shown.
		Host.Run(6f);
		Assert.True(Shown("hint1"));
		Tap("UIManager", "OnPauseMenuResumeClicked");
		Assert.False(Shown("gamePausedMenu"));
		Assert.Equal(1f, Time.timeScale);
		Printed();
		Tap("UIManager", "OnMainMenuClicked");
		Assert.DoesNotContain("banner", Printed());
		string screen = Host.Render();
		Assert.StartsWith("UIManager\n  mainMenu\n", screen);
		// When IndexOf and LastIndexOf give the same position the line occurs once, so going back
		// to the menu did not add a second kept manager.
		Assert.Equal(screen.IndexOf("UIManager\n"), screen.LastIndexOf("UIManager\n"));
		Assert.Equal(screen.IndexOf("AudioManager\n"), screen.LastIndexOf("AudioManager\n"));
		Assert.DoesNotContain("GamePlayController", screen);
	}

	[Fact]
	public void MainMenuLinksOpenTheirAddressesAndEarnCashAsksForAnAd()
	{
		Printed();
		Tap("UIManager", "OnMainMenuMoreGamesClicked");
		Tap("UIManager", "OnMainMenuRateUsClicked");
		Tap("UIManager", "OnMainMenuLikeUsClicked");
		Tap("UIManager", "OnMainMenuEarnCashClicked");
		string printed = Printed();
		Assert.Contains("OpenURL https://play.google.com/store/apps/developer?id=Example+Studio\n", printed);
		// The part count minus one is the number of times the address occurs: the rate and like
		// buttons both open the same details page.
		Assert.Equal(2, printed.Split("OpenURL https://play.google.com/store/apps/details?id=com.example.game\n").Length - 1);
		Assert.EndsWith("Ad: interstitial on next\n", printed);
	}

	[Fact]
	public void PopupsShowTheirButtonsAndCallBack()
	{
		GameObject clicked = null;
		// A popup with one button; the rendered tree ends with the clone under GenericPopup,
		// followed by the next root.
		PopupView one = GenericPopup.SharedInstance.Create("Hi", "Body", "OK", g => clicked = g);
		Assert.EndsWith("GenericPopup\n  Popup\n    heading \"Hi\"\n    body \"Body\"\n    leftButton [button]\n      title \"OK\"\nLocalNotificationManager\n", Host.Render());
		// The button's onClick is invoked directly, because Click would send a message instead of
		// firing the listeners.
		GameObject.Find("leftButton").GetComponent<Button>().onClick.Invoke();
		Assert.Same(one.gameObject, clicked);
		one.Destroy();
		// The middle button gets an empty title but still has a callback, and the right button
		// shows "C".
		PopupView three = GenericPopup.SharedInstance.Create("Q", "?", "A", g => { }, "", g => clicked = g, "C", null);
		GameObject.Find("middleButton").GetComponent<Button>().onClick.Invoke();
		Assert.Same(three.gameObject, clicked);
		Assert.Contains("rightButton [button]\n      title \"C\"", Host.Render());
		three.Hide();
		Assert.False(Shown("Popup"));
		// With no third title and callback given, the right button is hidden.
		GenericPopup.SharedInstance.Create("Q", "?", "A", g => { }, "B", g => { });
		Assert.True(Shown("middleButton") && !Shown("rightButton"));
	}

	[Fact]
	public void TypewriterShowsOneCharacterEveryFiftiethOfASecondWithAClick()
	{
		PlayLevel(1);
		Text text = GamePlayController.SharedInstance.textObject;
		int shown = text.text.Length;
		Printed();
		// At 0.02 s a frame, 0.1 s is five frames, and each frame adds one character and plays one
		// click.
		Host.Run(0.1f);
		Assert.Equal(shown + 5, text.text.Length);
		Assert.Equal(5, Printed().Split("Audio plays once typeClip volume 1\n").Length - 1);
		Time.timeScale = 0f;
		// At a time scale of 0 no game time passes, so no further character appears.
		Host.Run(0.1f);
		Assert.Equal(shown + 5, text.text.Length);
	}

	[Fact]
	public void RestoreButtonIsHiddenOnAndroid()
	{
		Assert.True(Shown("cash"));
		// Application.platform reports Android, and the Restore button is hidden on that platform.
		Assert.False(Shown("Restore"));
	}

	[Fact]
	public void ProgressSurvivesANewStart()
	{
		PlayLevel(1);
		GamePlayController.SharedInstance.OnGameWin();
		// Reset leaves the prefs file in place, so the unlocked level 2 comes back while the
		// selected level starts at 0.
		Host.Reset();
		Scenes.Start();
		Tap("UIManager", "OnMainMenuPlayNextClicked");
		Assert.Contains("2 [button]\n", Host.Render());
		Assert.Equal(0, UIManager.SharedInstance.CurrentSelectedLevel);
	}

	[Fact]
	public void PurchasesAreInitializedAtStart()
	{
		Assert.Contains("In App Purchase Manger Initialized!!!\n", Printed());
		Assert.True(IAPController.SharedInstance.IsIAPInitialized);
	}

	[Fact]
	public void UnpaidNoAdsFailsAndTheAdsGoOn()
	{
		Printed();
		Tap("UIManager", "OnNoAdsClicked");
		Tap("UIManager", "OnMainMenuEarnCashClicked");
		// The billing service declines unpaid purchases, so the ads still show after the failed
		// purchase.
		Assert.Equal("InApp Purchase Failed. Reason = Payment declined\nAudio plays once buttonClip volume 1\nAd: interstitial on next\n", Printed());
	}

	[Fact]
	public void PaidNoAdsRemovesTheAdsAndRestoreAwardsItAgain()
	{
		BillingService.SharedInstance.takesPayment = true;
		IAPController.SharedInstance.PurchaseConsumableProduct(0);
		// A consumable purchase leaves nothing owned, while the no-ads purchase below stays owned.
		Assert.Empty(BillingService.SharedInstance.Owned());
		Tap("UIManager", "OnNoAdsClicked");
		Assert.Equal(new List<string> { "com.example.game.noads" }, BillingService.SharedInstance.Owned());
		// Clearing the prefs forgets that ads were removed, so only the restore can turn them off
		// again; the tap on earn cash then prints no ad.
		PlayerPrefs.DeleteAll();
		Printed();
		Tap("UIManager", "OnRestoreClicked");
		Tap("UIManager", "OnMainMenuEarnCashClicked");
		Assert.Equal("Award user against purchased item.\nAudio plays once buttonClip volume 1\n", Printed());
	}

	[Fact]
	public void ProductDetailsByIndexAndById()
	{
		Assert.Equal("com.example.game.noads", IAPController.SharedInstance.GetProductDetails(0).productId);
		// An id that is not known still gives a details value, with a null productId.
		Assert.Null(IAPController.SharedInstance.GetProductDetails("com.example.game.coins").productId);
	}

	[Fact]
	public void InitWithoutSkusOrSecretIsNotInitialized()
	{
		// The constructor is not public, so the nonPublic flag is needed to create the object.
		// Both calls below fail: one has no SKUs and the other an empty secret.
		IAPManager manager = (IAPManager)Activator.CreateInstance(typeof(IAPManager), true);
		manager.InitIAP(null, new List<string>(), "secret");
		manager.InitIAP(null, new List<string> { "com.example.game.noads" }, string.Empty);
		Assert.False(manager.IsInAppInitialized());
		Assert.EndsWith("couldn't be found.\nAndroid Product Identifiers or Secret key couldn't be found.\n", Printed());
	}

	[Fact]
	public void PauseSchedulesTheRemindersAndANewStartCancelsThem()
	{
		Printed();
		// Pausing sends OnApplicationPause(true) to every shown behaviour, which schedules both
		// reminders from the scene.
		Host.Pause(true);
		Assert.Equal("Notification \"Come back!\" \"Your levels are waiting.\" in 86400 s, large icon icon\nNotification \"Free cash\" \"Watch an ad to earn cash.\" in 259200 s, large icon icon, vibrate True, sound coins, small icon small_icon\n", Printed());
		Host.Reset();
		Scenes.Start();
		Assert.Empty(NotificationService.scheduled);
	}

	[Fact]
	public void AnAddedReminderIsScheduledAtTheNextPause()
	{
		LocalNotificationManager.SharedInstance.AddLocalNotificationToScheduler(new LocalNotificationModel { title = "Hi", message = "Play", timeDelayInSeconds = 60 });
		Host.Pause(false);
		Assert.Empty(NotificationService.scheduled);
		Host.Pause(true);
		// The added reminder comes after the two the scene defines, at index 2; resuming scheduled
		// nothing.
		Assert.Equal(60, NotificationService.scheduled[2].delayInSeconds);
	}

	[Fact]
	public void ShareDialogWithAndWithoutAnImage()
	{
		Printed();
		// The dialog is shown through a static call and needs no object in the scene.
		SocialSharingManager.ShowNativeShareDialog("My score", "I cleared level 3!");
		SocialSharingManager.ShowNativeShareDialog("My score", "Look!", new Texture2D(64, 32));
		Assert.Equal("Share \"My score\" \"I cleared level 3!\"\nShare \"My score\" \"Look!\", image 64x32\n", Printed());
	}
}
