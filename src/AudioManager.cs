/*
 * Keeps one audio object alive across scene loads and plays sounds through two sources. Effects go
 * out as one-shots on the effects source, so they can overlap. Background tracks replace the clip
 * on the music source and loop.
 */
using UnityEngine;

public class AudioManager : MonoBehaviour
{
	[SerializeField]
	private AudioSource musicSource;

	[SerializeField]
	private AudioSource sfxSource;

	[SerializeField]
	private AudioClip buttonClip;

	[SerializeField]
	private AudioClip levelButtonClip;

	[SerializeField]
	private AudioClip gameOverClip;

	[SerializeField]
	private AudioClip gameCompleteClip;

	[SerializeField]
	private AudioClip menuBGClip;

	[SerializeField]
	private AudioClip gamePlayBGClip;

	private static AudioManager _instance;

	public static AudioManager SharedInstance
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

	public void PlayButtonClickedSound()
	{
		sfxSource.PlayOneShot(buttonClip);
	}

	public void PlayLevelButtonSound()
	{
		sfxSource.PlayOneShot(levelButtonClip);
	}

	public void PlayGameOverSound()
	{
		sfxSource.PlayOneShot(gameOverClip);
	}

	public void PlayGameCompleteSound()
	{
		sfxSource.PlayOneShot(gameCompleteClip);
	}

	/// <summary>
	/// A volume of 0, the default, keeps the source's current volume. Any other value, such as 0.5,
	/// overwrites it before the looped menu track starts.
	/// </summary>
	public void PlayMenuBGSound(float volume = 0f)
	{
		if (volume != 0f)
		{
			musicSource.volume = volume;
		}
		musicSource.clip = menuBGClip;
		musicSource.loop = true;
		musicSource.Play();
	}

	public void PlayGamePlayBGSound(float volume = 0f)
	{
		if (volume != 0f)
		{
			musicSource.volume = volume;
		}
		musicSource.clip = gamePlayBGClip;
		musicSource.loop = true;
		musicSource.Play();
	}

	public void PauseBGMusic()
	{
		musicSource.Pause();
	}

	public void StopBGMusic()
	{
		musicSource.Stop();
	}
}
