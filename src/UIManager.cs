/*
 * Persistent menu and flow controller for the game. It switches menu panels, loads scenes behind a
 * loading panel, and keeps progress in PlayerPrefs. It pauses or resumes play through
 * Time.timeScale. Most button handlers play the click sound, call an AdsManager hook and swap
 * panels. GamePlayController and LevelView read and set the level properties here through
 * SharedInstance.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class UIManager : MonoBehaviour
{
	[SerializeField]
	private GameObject mainMenu;

	[SerializeField]
	private GameObject userHeroSelectionMenu;

	[SerializeField]
	private GameObject levelsMenu;

	[SerializeField]
	private GameObject gamePausedMenu;

	[SerializeField]
	private GameObject levelClearMenu;

	[SerializeField]
	private GameObject levelFailedMenu;

	[SerializeField]
	private GameObject gamePlayMenu;

	[SerializeField]
	private GameObject loadingPanel;

	[SerializeField]
	private Text playerCashText;

	[SerializeField]
	private int numberOfLevels;

	[SerializeField]
	private GameObject levelPrefab;

	[SerializeField]
	private Transform levelsParent;

	/// <summary>
	/// Cleared on pause, fail and clear, and set again on resume and restart; returning to the main
	/// menu leaves it unchanged.
	/// </summary>
	public bool isTime;

	private static UIManager _instance;

	public static UIManager SharedInstance
	{
		get
		{
			return _instance;
		}
	}

	/// <summary>
	/// Stored in PlayerPrefs, so the choice survives restarts; reads 0 when never set.
	/// </summary>
	public int CurrentSelectedHero
	{
		get
		{
			return PlayerPrefs.GetInt("_selectedUserHero", 0);
		}
		set
		{
			PlayerPrefs.SetInt("_selectedUserHero", value);
		}
	}

	/// <summary>
	/// Setting cash saves it and shows it as currency with no decimals. For example, 1500 displays
	/// as $1,500 under a US culture.
	/// </summary>
	public int PlayerCash
	{
		get
		{
			return PlayerPrefs.GetInt("_cash", 0);
		}
		set
		{
			PlayerPrefs.SetInt("_cash", value);
			if (playerCashText != null)
			{
				playerCashText.text = $"{value:C0}";
			}
		}
	}

	/// <summary>
	/// Defaults to 1, so the first level is open on a fresh install; level buttons compare their
	/// numbers against it.
	/// </summary>
	public int UnlockedLevelNumber
	{
		get
		{
			return PlayerPrefs.GetInt("_lvlUnlocked", 1);
		}
		set
		{
			PlayerPrefs.SetInt("_lvlUnlocked", value);
		}
	}

	/// <summary>
	/// Held only in memory and 1-based. LevelView sets it before gameplay loads, and
	/// GamePlayController indexes with it minus one.
	/// </summary>
	public int CurrentSelectedLevel { get; set; }

	/// <summary>
	/// The first instance claims the static slot and survives scene loads; a later copy destroys
	/// its whole object at once.
	/// </summary>
	private void Awake()
	{
		if (_instance == null)
		{
			_instance = this;
			Object.DontDestroyOnLoad(base.gameObject);
		}
		else
		{
			Object.DestroyImmediate(base.gameObject);
		}
	}

	private void Start()
	{
		// Keeps the screen on while the app runs.
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		AdsManager.Instance.ShowBanner();
		// Only the main menu starts visible; every other panel, including loading, is hidden.
		mainMenu.SetActive(value: true);
		levelsMenu.SetActive(value: false);
		userHeroSelectionMenu.SetActive(value: false);
		gamePausedMenu.SetActive(value: false);
		levelClearMenu.SetActive(value: false);
		levelFailedMenu.SetActive(value: false);
		gamePlayMenu.SetActive(value: false);
		loadingPanel.SetActive(value: false);
		if (playerCashText != null)
		{
			playerCashText.text = $"{PlayerCash:C0}";
		}
		AudioManager.SharedInstance.PlayMenuBGSound();
	}

	public void LoadSceneAsync(string sceneName, System.Action OnSceneLoaded = null)
	{
		StartCoroutine(SceneLoader(sceneName, OnSceneLoaded));
	}

	public void LoadSceneAsync(int sceneBuildIndex, System.Action OnSceneLoaded = null)
	{
		StartCoroutine(SceneLoader(sceneBuildIndex, OnSceneLoaded));
	}

	public void ShowLoadingPanel()
	{
		loadingPanel.SetActive(value: true);
	}

	public void HideLoadingPanel()
	{
		loadingPanel.SetActive(value: false);
	}

	/// <summary>
	/// The activeSelf check makes the sound, flag change and ad call happen only once on repeated
	/// calls. timeScale still drops to 0 each time.
	/// </summary>
	public void ShowLevelFailed()
	{
		if (!levelFailedMenu.activeSelf)
		{
			AudioManager.SharedInstance.PlayGameOverSound();
			isTime = false;
			levelFailedMenu.SetActive(value: true);
			AdsManager.Instance.OnGameFail();
		}
		Time.timeScale = 0f;
	}

	public void ShowLevelClear()
	{
		if (!levelClearMenu.activeSelf)
		{
			AudioManager.SharedInstance.PlayGameCompleteSound();
			isTime = false;
			levelClearMenu.SetActive(value: true);
			AdsManager.Instance.OnGameComplete();
		}
		Time.timeScale = 0f;
	}

	public void OnNoAdsClicked()
	{
		// Index 0 is the first Android SKU, which IAPController's award step treats as ad removal.
		IAPController.SharedInstance.PurchaseNonConsumableProduct(0);
	}

	public void OnRestoreClicked()
	{
		IAPController.SharedInstance.RestorePurchases();
	}

	public void OnMainMenuPlayNextClicked()
	{
		AudioManager.SharedInstance.PlayButtonClickedSound();
		mainMenu.SetActive(value: false);
		levelsMenu.SetActive(value: true);
		AdsManager.Instance.OnPlayButton();
	}

	public void OnMainMenuMoreGamesClicked()
	{
		AudioManager.SharedInstance.PlayButtonClickedSound();
		Application.OpenURL("https://play.google.com/store/apps/developer?id=Example+Studio");
	}

	public void OnMainMenuEarnCashClicked()
	{
		AudioManager.SharedInstance.PlayButtonClickedSound();
		AdsManager.Instance.OnNextButton();
	}

	public void OnMainMenuRateUsClicked()
	{
		AudioManager.SharedInstance.PlayButtonClickedSound();
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.game");
	}

	public void OnMainMenuLikeUsClicked()
	{
		AudioManager.SharedInstance.PlayButtonClickedSound();
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.game");
	}

	public void OnLevelsMenuNextClicked()
	{
		AudioManager.SharedInstance.PlayButtonClickedSound();
		AdsManager.Instance.OnNextButton();
		levelsMenu.SetActive(value: false);
		// The gameplay panel turns on right away while the scene still loads behind the loading
		// panel; this object survives the load.
		LoadSceneAsync("Game_Play");
		gamePlayMenu.SetActive(value: true);
	}

	public void OnLevelsMenuBackClicked()
	{
		AudioManager.SharedInstance.PlayButtonClickedSound();
		mainMenu.SetActive(value: true);
		levelsMenu.SetActive(value: false);
		AdsManager.Instance.OnNextButton();
	}

	public void OnUserHeroSelectionNextClicked()
	{
		AudioManager.SharedInstance.PlayButtonClickedSound();
		userHeroSelectionMenu.SetActive(value: false);
		levelsMenu.SetActive(value: true);
		AdsManager.Instance.OnNextButton();
	}

	public void OnUserHeroSelectionBackClicked()
	{
		AudioManager.SharedInstance.PlayButtonClickedSound();
		mainMenu.SetActive(value: true);
		userHeroSelectionMenu.SetActive(value: false);
		AdsManager.Instance.OnNextButton();
	}

	public void OnPauseGameClicked()
	{
		AdsManager.Instance.OnGamePause();
		AudioManager.SharedInstance.PlayButtonClickedSound();
		isTime = false;
		gamePausedMenu.SetActive(value: true);
		// Stopping scaled time also halts Invoke timers such as the level 1 hint timeout until
		// resume or restart sets it back to 1.
		Time.timeScale = 0f;
	}

	public void OnLevelRestartClicked()
	{
		AudioManager.SharedInstance.PlayButtonClickedSound();
		isTime = true;
		// Time returns to 1 before the reload, so the new scene does not start frozen from the
		// pause or result screen.
		Time.timeScale = 1f;
		AdsManager.Instance.OnReplayButton();
		gamePausedMenu.SetActive(value: false);
		levelClearMenu.SetActive(value: false);
		levelFailedMenu.SetActive(value: false);
		LoadSceneAsync("Game_Play");
	}

	public void OnMainMenuClicked()
	{
		AudioManager.SharedInstance.PlayButtonClickedSound();
		Time.timeScale = 1f;
		gamePausedMenu.SetActive(value: false);
		levelClearMenu.SetActive(value: false);
		levelFailedMenu.SetActive(value: false);
		gamePlayMenu.SetActive(value: false);
		mainMenu.SetActive(value: true);
		AdsManager.Instance.OnHomeButton();
		// Menu music restarts immediately, before the menu scene finishes loading.
		LoadSceneAsync("UI_Scene");
		AudioManager.SharedInstance.PlayMenuBGSound();
	}

	public void OnPauseMenuResumeClicked()
	{
		AudioManager.SharedInstance.PlayButtonClickedSound();
		Time.timeScale = 1f;
		isTime = true;
		gamePausedMenu.SetActive(value: false);
	}

	public void OnLevelClearPlayNextClicked()
	{
		Time.timeScale = 1f;
		AdsManager.Instance.OnNextButton();
		AudioManager.SharedInstance.PlayButtonClickedSound();
		// Advancing stops at numberOfLevels, so "next" on level 10 of 10 reloads level 10.
		if (CurrentSelectedLevel < numberOfLevels)
		{
			CurrentSelectedLevel++;
		}
		levelClearMenu.SetActive(value: false);
		LoadSceneAsync("Game_Play");
	}

	/// <summary>
	/// The loading panel stays up until the async load completes. The optional callback runs after
	/// the panel is hidden.
	/// </summary>
	private IEnumerator SceneLoader(string sceneName, System.Action OnSceneLoaded)
	{
		ShowLoadingPanel();
		yield return SceneManager.LoadSceneAsync(sceneName);
		HideLoadingPanel();
		if (OnSceneLoaded != null)
		{
			OnSceneLoaded();
		}
	}

	private IEnumerator SceneLoader(int sceneBuildIndex, System.Action OnSceneLoaded)
	{
		ShowLoadingPanel();
		yield return SceneManager.LoadSceneAsync(sceneBuildIndex);
		HideLoadingPanel();
		if (OnSceneLoaded != null)
		{
			OnSceneLoaded();
		}
	}

	/// <summary>
	/// Run from the inspector's context menu. It creates numberOfLevels buttons named 1, 2, 3 and
	/// so on, which are the names LevelView parses into level numbers.
	/// </summary>
	[ContextMenu("Init Levels")]
	private void InitLevels()
	{
		for (int i = 0; i < numberOfLevels; i++)
		{
			GameObject level = Object.Instantiate(levelPrefab, levelsParent);
			level.name = (i + 1).ToString();
			level.transform.localScale = Vector3.one;
			level.transform.localPosition = Vector3.zero;
		}
	}
}
