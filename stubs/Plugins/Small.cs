// Stand-ins for the small plugins: Vibration (prints the length), NativeShare (prints what it
// was handed) and RateBox (an empty component).
using System;
using System.Collections.Generic;
using UnityEngine;

public static class Vibration
{
	public static void Vibrate(long milliseconds)
	{
		Console.WriteLine("Vibrate " + milliseconds + " ms");
	}
}

public class NativeShare
{
	readonly List<Texture2D> mFiles = new List<Texture2D>();

	public NativeShare AddFile(Texture2D texture, string createdFileName = "Screenshot.png")
	{
		mFiles.Add(texture);
		return this;
	}

	public void Share()
	{
		foreach (Texture2D texture in mFiles)
		{
			Console.WriteLine("Share: picture " + texture.width + "x" + texture.height);
		}
	}
}

namespace PaperPlaneTools
{
	public class RateBoxPrefabScript : MonoBehaviour
	{
	}
}
