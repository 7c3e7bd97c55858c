/*
 * Each time the object is enabled, it switches itself off unless enableAndroid is checked.
 */
using UnityEngine;

public class PlatformSpecificButton : MonoBehaviour
{
	[SerializeField]
	private bool enableAndroid;

	[SerializeField]
	private bool enableApple = true;

	private void OnEnable()
	{
		base.gameObject.SetActive(enableAndroid);
	}
}
