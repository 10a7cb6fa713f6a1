// Stand-in for the Google Analytics plug-in: no hit is sent; the live instance prints each screen hit.
using System;
using UnityEngine;

public class GoogleAnalytics : MonoBehaviour
{
	public static GoogleAnalytics instance;

	public GoogleAnalytics()
	{
		instance = this;
	}

	public void LogScreen(string title)
	{
		Console.WriteLine("GoogleAnalytics: screen " + title);
	}
}
