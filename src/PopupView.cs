/*
 * Fills a popup with a heading, a body and up to three buttons. Each click passes the popup's own
 * object to its callback, so the handler can hide or destroy it. The first button is always wired.
 * The second and third are hidden when both their title and callback are empty.
 */
using UnityEngine;
using UnityEngine.UI;

public class PopupView : MonoBehaviour
{
	[SerializeField]
	private Text headingText;

	[SerializeField]
	private Text bodyText;

	[SerializeField]
	private Button leftButton;

	[SerializeField]
	private Button middleButton;

	[SerializeField]
	private Button rightButton;

	[SerializeField]
	private Text leftButtonText;

	[SerializeField]
	private Text middleButtonText;

	[SerializeField]
	private Text rightButtonText;

	public void Init(string heading, string body, string buttonTitle1, System.Action<GameObject> buttonClickEvent1, string buttonTitle2, System.Action<GameObject> buttonClickEvent2, string buttonTitle3, System.Action<GameObject> buttonClickEvent3)
	{
		headingText.text = heading;
		bodyText.text = body;
		leftButtonText.text = buttonTitle1;
		leftButton.onClick.AddListener(delegate
		{
			buttonClickEvent1(base.gameObject);
		});
		// A title alone or a callback alone is enough to keep the middle button visible and wired.
		if (string.IsNullOrEmpty(buttonTitle2) && buttonClickEvent2 == null)
		{
			middleButton.gameObject.SetActive(false);
		}
		else
		{
			middleButtonText.text = buttonTitle2;
			middleButton.onClick.AddListener(delegate
			{
				buttonClickEvent2(base.gameObject);
			});
		}
		if (string.IsNullOrEmpty(buttonTitle3) && buttonClickEvent3 == null)
		{
			rightButton.gameObject.SetActive(false);
			// Returning here skips wiring the right button, which is the last step.
			return;
		}
		rightButtonText.text = buttonTitle3;
		rightButton.onClick.AddListener(delegate
		{
			buttonClickEvent3(base.gameObject);
		});
	}

	public void Hide()
	{
		base.gameObject.SetActive(false);
	}

	public void Destroy()
	{
		Object.Destroy(base.gameObject);
	}
}
