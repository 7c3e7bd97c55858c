/*
 * Opens the platform share sheet with a caption and message, attaching the image only when one is
 * given.
 */
using UnityEngine;

public class SocialSharingManager
{
	public static void ShowNativeShareDialog(string caption, string message, Texture2D image = null)
	{
		ShareSheet sheet = new ShareSheet { caption = caption, message = message };
		if (image != null)
		{
			sheet.image = image;
		}
		sheet.Show();
	}
}
