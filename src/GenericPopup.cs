/*
 * Persistent popup factory. Create instantiates the popup prefab under this object, resets its
 * transform and rect, and passes the texts and callbacks to the PopupView on the prefab. That view
 * is returned to the caller.
 */
using UnityEngine;

public class GenericPopup : MonoBehaviour
{
	[SerializeField]
	private GameObject popupPrefab;

	private static GenericPopup _instance;

	public static GenericPopup SharedInstance
	{
		get
		{
			return _instance;
		}
	}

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

	public PopupView Create(string heading, string body, string buttonTitle1, System.Action<GameObject> buttonClickEvent1, string buttonTitle2 = "", System.Action<GameObject> buttonClickEvent2 = null, string buttonTitle3 = "", System.Action<GameObject> buttonClickEvent3 = null)
	{
		GameObject popup = Object.Instantiate(popupPrefab, base.transform);
		popup.transform.localScale = Vector3.one;
		popup.transform.localPosition = Vector3.zero;
		RectTransform rectTransform = popup.GetComponent<RectTransform>();
		// With zero anchored position and size delta, the rect covers exactly the area its anchors
		// span.
		rectTransform.anchoredPosition = Vector2.zero;
		rectTransform.sizeDelta = Vector2.zero;
		PopupView popupView = popup.GetComponent<PopupView>();
		popupView.Init(heading, body, buttonTitle1, buttonClickEvent1, buttonTitle2, buttonClickEvent2, buttonTitle3, buttonClickEvent3);
		return popupView;
	}
}
