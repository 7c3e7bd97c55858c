// Stand-in for the phone's share sheet: it is not rebuilt, and prints what it shares.
using System;
using UnityEngine;

public class ShareSheet
{
	public string caption;

	public string message;

	public Texture2D image;

	public void Show()
	{
		Console.WriteLine("Share \"" + caption + "\" \"" + message + "\"" + (image == null ? "" : ", image " + image.width + "x" + image.height));
	}
}
