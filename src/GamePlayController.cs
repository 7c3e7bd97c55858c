/*
 * Sets up a gameplay scene for the level chosen in the menus by turning on the matching child
 * level object and label text. On level 1 it shows two hint images for five seconds. It starts
 * gameplay music, and on a win or loss it hands control back to UIManager's result screens.
 */
using UnityEngine;
using UnityEngine.UI;

public class GamePlayController : MonoBehaviour
{
	private static GamePlayController _controller;

	public GameObject levelParent;

	public GameObject image1;

	public GameObject image2;

	public string[] levelText;

	public Text textObject;

	public static GamePlayController SharedInstance
	{
		get
		{
			return _controller;
		}
	}

	private void Awake()
	{
		// CurrentSelectedLevel is 1-based, so level 3 activates child index 2 and uses
		// levelText[2].
		levelParent.transform.GetChild(UIManager.SharedInstance.CurrentSelectedLevel - 1).gameObject.SetActive(true);
		textObject.text = levelText[UIManager.SharedInstance.CurrentSelectedLevel - 1];
		if (_controller == null)
		{
			_controller = this;
		}
		else
		{
			Object.DestroyImmediate(base.gameObject);
		}
		if (UIManager.SharedInstance.CurrentSelectedLevel == 1)
		{
			image1.SetActive(value: true);
			image2.SetActive(value: true);
			// Calls off by name after five seconds of scaled time, so pausing delays it.
			Invoke("off", 5f);
		}
	}

	private void off()
	{
		image1.SetActive(value: false);
		image2.SetActive(value: false);
	}

	private void Start()
	{
		AudioManager.SharedInstance.PlayGamePlayBGSound();
	}

	public void OnGameWin()
	{
		Debug.Log("Level Cleared! Perform level clear related work here...");
		// Only clearing the highest unlocked level unlocks the next. Replaying level 2 with 5
		// unlocked changes nothing.
		if (UIManager.SharedInstance.CurrentSelectedLevel == UIManager.SharedInstance.UnlockedLevelNumber)
		{
			UIManager.SharedInstance.UnlockedLevelNumber++;
		}
		UIManager.SharedInstance.ShowLevelClear();
	}

	public void OnGameLose()
	{
		Debug.Log("Level Failed! Perform level failed reated work here...");
		UIManager.SharedInstance.ShowLevelFailed();
	}
}
