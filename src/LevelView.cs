/*
 * Level-select button whose level number is parsed from its object's name, so an object named 7 is
 * level 7. It is clickable only up to the unlocked level. Choosing it sets the current level and
 * starts loading gameplay.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelView : MonoBehaviour
{
	[SerializeField]
	private Text levelNumberLabel;

	private int levelNumber;

	private Button button;

	private void Awake()
	{
		levelNumber = int.Parse(base.transform.name);
		button = GetComponent<Button>();
	}

	private void OnEnable()
	{
		if (levelNumber <= UIManager.SharedInstance.UnlockedLevelNumber)
		{
			button.interactable = true;
		}
		else
		{
			button.interactable = false;
		}
	}

	private void Start()
	{
		levelNumberLabel.text = levelNumber.ToString();
	}

	public void OnLevelSelected()
	{
		AudioManager.SharedInstance.PlayLevelButtonSound();
		Debug.Log("Level: " + levelNumber + " is selected.");
		if (UIManager.SharedInstance.UnlockedLevelNumber < levelNumber)
		{
			return;
		}
		UIManager.SharedInstance.CurrentSelectedLevel = levelNumber;
		UIManager.SharedInstance.OnLevelsMenuNextClicked();
	}
}
