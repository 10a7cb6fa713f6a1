using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the game anew, with the statics as at launch, and plays the example's commands
/// on the scenes the example builds.
/// </summary>
public abstract class play
{
	protected StringWriter printed = new StringWriter();

	protected play()
	{
		levelcompleted.currentlevel = 1;
		levelcompleted.totalthrowdisk = 15;
		levelcompleted.totaldisk = levelcompleted.count = levelcompleted.totalshoot = levelcompleted.shoothit = 0;
		levelcompleted.totaltime = 0;
		MISSITIONMANAGER.missionnumber = 9;
		MISSITIONMANAGER.headshot = false;
		MISSITIONMANAGER.enemykilled = MISSITIONMANAGER.bulletfired = 0;
		Gamemanager.guienable1 = true;
		ProgressBarEvents.volumevalue = 1;
		Time.timeScale = 1;
		PlayerPrefs.DeleteAll();
		Application.isPlaying = true;
		Application.builder = host.build;
		Console.SetOut(printed);
	}

	protected static void run(params string[] commands)
	{
		foreach (var command in commands)
			host.command(command);
	}

	// Runs frames until done holds, at most limit seconds; returns the seconds it took.
	protected static float until(Func<bool> done, float limit = 30)
	{
		float seconds = 0;
		for (; !done() && seconds < limit; seconds += Engine.step)
			Engine.Frame();
		return seconds;
	}

	protected static T find<T>(string name)
	{
		return GameObject.Find(name).GetComponent<T>();
	}

	protected static string label(string tag)
	{
		return GameObject.FindGameObjectWithTag(tag).GetComponent<dfLabel>().Text;
	}
}
