/*
 * Typewriter effect. The Text's initial content is cleared and then written back one character
 * every 0.02 seconds, with a click per character, so 100 characters take about two seconds.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class UiTextAnimatorScript : MonoBehaviour
{
	private Text txt;

	private string story;

	public AudioSource audioSource;

	public AudioClip clip;

	private void Awake()
	{
		txt = GetComponent<Text>();
		story = txt.text;
		txt.text = string.Empty;
		StartCoroutine("PlayText");
	}

	private IEnumerator PlayText()
	{
		foreach (char c in story)
		{
			txt.text += c;
			audioSource.PlayOneShot(clip, 1f);
			yield return new WaitForSeconds(0.02f);
		}
	}
}
