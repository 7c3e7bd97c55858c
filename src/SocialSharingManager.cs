using UnityEngine;

/// <summary>
/// Static share entry point; the image is optional.
/// </summary>
public class SocialSharingManager
{
	public static void ShowNativeShareDialog(string caption, string message, Texture2D image = null)
	{
		if (image != null)
		{
		}
	}
}
