// The engine's part of the game: its two scenes, built in code as the editor would have saved them,
// and a console that sends the messages a player's taps would.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using LocalNotifications;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Scenes
{
	/// <summary>
	/// Reads commands until standard input ends. "wait S" runs S seconds of frames, "pause" and
	/// "resume" send OnApplicationPause with true or false, and "screen" prints the rendered tree.
	/// Any other line is read as an object name and a method name for Click.
	/// </summary>
	public static void Main()
	{
		Start();
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0)
			{
				continue;
			}
			if (words[0] == "wait")
			{
				// Host.Run rounds S divided by the 0.02 s step, so "wait 1" runs 50 frames, and
				// the frame after the command adds one more.
				Host.Run(float.Parse(words[1], CultureInfo.InvariantCulture));
			}
			else if (words[0] == "pause" || words[0] == "resume")
			{
				Host.Pause(words[0] == "pause");
			}
			else if (words[0] == "screen")
			{
				Console.Write(Host.Render());
			}
			else
			{
				// With only one word the method name is empty, so SendMessage finds no receiver
				// and logs that.
				Click(words[0], words.Length > 1 ? words[1] : string.Empty);
			}
			// A frame after each command lets a scene load the command asked for complete, and
			// lets new behaviours get Start, before the next line is read.
			Host.Frame();
		}
	}

	/// <summary>
	/// Registers the scenes in build order, loads the first and runs its first frame.
	/// </summary>
	public static void Start()
	{
		Host.AddScene("UI_Scene", BuildUIScene);
		Host.AddScene("Game_Play", BuildGamePlay);
		// This only queues the load. The frame below builds UI_Scene, which is index 0 because it
		// was added first, and then wakes its objects.
		SceneManager.LoadSceneAsync(0);
		Host.Frame();
	}

	/// <summary>
	/// Sends the message to the active object of that name, as a button wired in the scene does; a
	/// button that is not interactable takes no click.
	/// </summary>
	public static void Click(string objectName, string methodName)
	{
		// Find searches only objects that are active in the hierarchy, so a hidden panel counts as
		// missing.
		GameObject target = GameObject.Find(objectName);
		if (target == null)
		{
			Console.WriteLine("No active object " + objectName);
		}
		else if (target.GetComponent<Button>() != null && !target.GetComponent<Button>().interactable)
		{
			Console.WriteLine(objectName + " is not interactable");
		}
		else
		{
			// SendMessage calls the named method on each component of the object that has a
			// parameterless method of that name.
			target.SendMessage(methodName);
		}
	}

	private static void BuildUIScene()
	{
		GameObject ui = new GameObject("UIManager");
		UIManager manager = ui.AddComponent<UIManager>();
		// The panels become children in this order, so child 0 is mainMenu and child 2 is
		// levelsMenu; the lines below and the tests rely on that.
		foreach (string panel in new[] { "mainMenu", "userHeroSelectionMenu", "levelsMenu", "gamePausedMenu", "levelClearMenu", "levelFailedMenu", "gamePlayMenu", "loadingPanel" })
		{
			Set(manager, panel, Child(ui, panel));
		}
		GameObject mainMenu = ui.transform.GetChild(0).gameObject;
		Set(manager, "playerCashText", Child(mainMenu, "cash").AddComponent<Text>());
		Set(manager, "numberOfLevels", 3);
		Set(manager, "levelsParent", Child(ui.transform.GetChild(2).gameObject, "levels").transform);
		GameObject level = new GameObject("level");
		level.AddComponent<Button>();
		Set(level.AddComponent<LevelView>(), "levelNumberLabel", Child(level, "label").AddComponent<Text>());
		// Taking the level object out of the scene roots means it is neither shown nor woken.
		Host.MakePrefab(level);
		Set(manager, "levelPrefab", level);
		// InitLevels is not public, so it is reached by reflection. It runs while the scene is
		// being built, when Host wakes nothing, so it runs before the manager's Awake.
		manager.GetType().GetMethod("InitLevels", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(manager, null);
		GameObject restore = Child(mainMenu, "Restore");
		restore.AddComponent<Button>();
		restore.AddComponent<PlatformSpecificButton>();

		GameObject audio = new GameObject("AudioManager");
		AudioManager audioManager = audio.AddComponent<AudioManager>();
		Set(audioManager, "musicSource", audio.AddComponent<AudioSource>());
		// These are two separate AudioSource components, so music and effects each keep their own
		// clip and looping.
		Set(audioManager, "sfxSource", audio.AddComponent<AudioSource>());
		foreach (string clip in new[] { "buttonClip", "levelButtonClip", "gameOverClip", "gameCompleteClip", "menuBGClip", "gamePlayBGClip" })
		{
			// Each clip is named after its field, and that name is what gets printed when it
			// plays.
			Set(audioManager, clip, new AudioClip { name = clip });
		}

		IAPController iap = new GameObject("IAPController").AddComponent<IAPController>();
		Set(iap, "androidSecretKey", "example-secret");
		Set(iap, "androidSKU", new List<string> { "com.example.game.noads" });
		Set(iap, "iosProductID", new List<string> { "com.example.game.noads" });

		GameObject popup = new GameObject("Popup");
		PopupView view = popup.AddComponent<PopupView>();
		Set(view, "headingText", Child(popup, "heading").AddComponent<Text>());
		Set(view, "bodyText", Child(popup, "body").AddComponent<Text>());
		foreach (string side in new[] { "left", "middle", "right" })
		{
			GameObject button = Child(popup, side + "Button");
			Set(view, side + "Button", button.AddComponent<Button>());
			Set(view, side + "ButtonText", Child(button, "title").AddComponent<Text>());
		}
		Host.MakePrefab(popup);
		Set(new GameObject("GenericPopup").AddComponent<GenericPopup>(), "popupPrefab", popup);

		LocalNotificationManager notifications = new GameObject("LocalNotificationManager").AddComponent<LocalNotificationManager>();
		Set(notifications, "icon", new Texture2D(192, 192) { name = "icon" });
		// Delays are in seconds: 86400 is one day and 259200 is three days.
		Set(notifications, "localNotifiactions", new List<LocalNotificationModel>
		{
			new LocalNotificationModel { title = "Come back!", message = "Your levels are waiting.", timeDelayInSeconds = 86400 },
			new LocalNotificationModel { title = "Free cash", message = "Watch an ad to earn cash.", timeDelayInSeconds = 259200, useCustomParams = true, customParams = new LocalNotificationSettings { isVibrationEnabled = true, soundName = "coins", iconName = "small_icon" } }
		});
	}

	private static void BuildGamePlay()
	{
		// Only public fields are used here, so they are set directly; Set handles the non-public
		// ones.
		GameObject root = new GameObject("GamePlayController");
		GamePlayController controller = root.AddComponent<GamePlayController>();
		controller.levelParent = Child(root, "levels");
		controller.levelText = new[] { "Jump over the gap.", "Mind the spikes.", "Reach the flag." };
		// One level child is made per entry of levelText, named level 1 to level 3, and each
		// starts inactive.
		for (int i = 1; i <= controller.levelText.Length; i++)
		{
			Child(controller.levelParent, "level " + i).SetActive(false);
		}
		controller.image1 = Child(root, "hint1");
		controller.image2 = Child(root, "hint2");
		controller.image1.SetActive(false);
		controller.image2.SetActive(false);
		GameObject text = Child(root, "text");
		controller.textObject = text.AddComponent<Text>();
		UiTextAnimatorScript animator = text.AddComponent<UiTextAnimatorScript>();
		animator.audioSource = text.AddComponent<AudioSource>();
		animator.clip = new AudioClip { name = "typeClip" };
	}

	/// <summary>
	/// A new GameObject starts as a scene root, and SetParent then drops it from the roots, so only
	/// the top object of each tree stays a root.
	/// </summary>
	private static GameObject Child(GameObject parent, string name)
	{
		GameObject child = new GameObject(name);
		child.transform.SetParent(parent.transform);
		return child;
	}

	/// <summary>
	/// Only non-public instance fields are found, and private fields of a base class are not found
	/// either. A name that is not found makes GetField return null, and the call then throws
	/// NullReferenceException.
	/// </summary>
	private static void Set(object target, string field, object value)
	{
		target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
	}
}
