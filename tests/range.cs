/*
 * Drives the skeet range scenes (scene 1 up to level 10, scene 2 after) and the menu scene 0. Each
 * test presets levelcompleted statics, loads a scene and plays "wait", "hit", "shoot", "click" and
 * "key" commands. It then checks disks, counters, dfPanel and dfLabel state, Time.timeScale and
 * PlayerPrefs. Ad, analytics and URL calls are checked through the console text that play captures
 * in printed.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class range : play
{
	/// <summary>
	/// Colour for each throwing point by its index in diskthrow.throwingpoint: 0 blue, 1 cyan, 2
	/// yellow, 3 red.
	/// </summary>
	static Color[] colours = { Color.blue, Color.cyan, Color.yellow, Color.red };

	[Fact]
	public void a_disk_is_thrown_every_two_seconds_coloured_by_its_point_until_the_counter_passes_the_total()
	{
		Application.LoadLevel(1);
		// Without checkstatus the level never ends, so diskthrow's own limit shows.
		find<checkstatus>("checkstatus").enabled = false;
		// The first disk comes at 2 s, so at 2.02 s exactly one exists.
		run("wait 2.02");
		var thrown = Object.FindObjectsOfType<disk>().Single();
		var points = find<diskthrow>("diskthrow").throwingpoint;
		// The disk must still sit within 1 mm of the point that threw it.
		var point = points.Single(p => Vector3.Distance(p.transform.position, thrown.transform.position) < 0.001f);
		Assert.Equal(colours[System.Array.IndexOf(points, point)], thrown.GetComponent<MeshRenderer>().materials[0].color);
		Assert.Equal(2.02f, levelcompleted.totaltime, 3);
		run("wait 40");
		// A disk every two seconds over 42 s would make 21, but throwing stops at 16, one past
		// totalthrowdisk 15.
		Assert.Equal(16, levelcompleted.totaldisk);
		Assert.Equal(42.02f, levelcompleted.totaltime, 1);
	}

	[Fact]
	public void a_disk_is_pushed_harder_each_level_and_goes_after_ten_seconds()
	{
		levelcompleted.currentlevel = 3;
		Application.LoadLevel(1);
		run("wait 2.04");
		var thrown = Object.FindObjectsOfType<disk>().Single();
		// At level 3 the expected z speed is 20600 × 0.02 = 412.
		Assert.Equal(20600 * 0.02f, thrown.rigidbody.velocity.z, 2);
		run("wait 9.9");
		Assert.True(thrown);
		// The disk still exists at 11.94 s and is gone by 12.08 s, about ten seconds after its
		// throw.
		run("wait 0.14");
		Assert.False(thrown);
	}

	[Fact]
	public void a_hit_disk_is_counted_shown_and_broken_into_pieces_that_go()
	{
		Application.LoadLevel(1);
		run("wait 2.1", "hit");
		Assert.Equal(1, levelcompleted.count);
		Assert.Equal(1, levelcompleted.shoothit);
		// The label reads hits/total.
		Assert.Equal("1/15", label("totaldiskhitted"));
		Assert.Empty(Object.FindObjectsOfType<disk>());
		// The hit disk is replaced by four pieces, which are gone within 5.1 s.
		Assert.Equal(4, Object.FindObjectsOfType<destroybrokenpics>().Length);
		run("wait 5.1");
		Assert.Empty(Object.FindObjectsOfType<destroybrokenpics>());
	}

	[Fact]
	public void enough_hits_complete_the_level_freeze_it_lock_the_controls_and_save_it()
	{
		levelcompleted.currentlevel = 2;
		levelcompleted.totalthrowdisk = 20;
		Application.LoadLevel(1);
		// The count is preset after the load. A shot alone leaves the panel hidden, and the hit
		// that takes the count from 9 to 10 completes level 2.
		levelcompleted.count = 9;
		run("wait 2.1", "shoot");
		Assert.False(find<dfPanel>("levelcompletedpanel").IsVisible);
		run("hit", "wait 0.02");
		Assert.True(find<dfPanel>("levelcompletedpanel").IsVisible);
		Assert.Equal("1", label("totalshoot"));
		Assert.Equal("1", label("l-sh"));
		Assert.Equal(0, Time.timeScale);
		var main = find<dfPanel>("mainpanel");
		Assert.False(main.IsVisible || main.IsInteractive || find<dfButton>("zoom").IsInteractive);
		Assert.False(find<dfButton>("fire").IsVisible || find<dfButton>("fire").IsInteractive);
		// Completing level 2 stores 2 as levelplayed.
		Assert.Equal(2, PlayerPrefs.GetInt("levelplayed"));
	}

	[Fact]
	public void all_disks_thrown_with_too_few_hits_end_the_game_and_clear_the_counters()
	{
		Application.LoadLevel(1);
		// 31 s more lets all 15 disks go by with only one hit.
		run("wait 2.1", "shoot", "hit", "shoot", "wait 31");
		Assert.True(find<dfPanel>("gameoverpanel").IsVisible);
		Assert.Equal("2", label("ts"));
		Assert.Equal("1", label("sh"));
		Assert.Equal(0, Time.timeScale);
		Assert.False(find<dfPanel>("mainpanel").IsVisible);
		// The game over clears every counter.
		Assert.Equal(0, levelcompleted.totaldisk + levelcompleted.count + levelcompleted.totalshoot + levelcompleted.shoothit);
	}

	[Fact]
	public void nextlevel_plays_the_next_level_with_its_total_and_saves_it()
	{
		Application.LoadLevel(1);
		var sound = find<AudioSource>("sound");
		// The preset count lets the level complete so the rateus and nextlevel buttons can be
		// clicked.
		levelcompleted.count = 5;
		run("wait 0.02", "click rateus");
		Assert.True(sound.isPlaying);
		Assert.Contains("Application.OpenURL", printed.ToString());
		run("click nextlevel");
		Assert.Equal(2, levelcompleted.currentlevel);
		// Level 2 throws 20 disks against level 1's 15.
		Assert.Equal(20, levelcompleted.totalthrowdisk);
		Assert.Equal(2, PlayerPrefs.GetInt("levelplayed"));
		Assert.Equal(1, Application.loadedLevel);
		run("wait 2.1");
		Assert.Equal("0/20", label("totaldiskhitted"));
		Assert.Single(Object.FindObjectsOfType<disk>());
	}

	[Fact]
	public void restart_after_a_game_over_plays_the_same_level_again()
	{
		levelcompleted.currentlevel = 4;
		Application.LoadLevel(1);
		run("wait 2.1", "hit");
		// Zeroing the timer, as in the theory below, brings up the restart button after one frame.
		find<checkstatus>("checkstatus").timer = 0;
		run("wait 0.02", "click restart", "wait 2.1");
		Assert.Equal(4, levelcompleted.currentlevel);
		// The hit made before the restart is not kept.
		Assert.Equal("0/15", label("totaldiskhitted"));
		Assert.Single(Object.FindObjectsOfType<disk>());
	}

	[Theory]
	[InlineData("nextlevel", 9, 1)]
	[InlineData("nextlevel", 10, 2)]
	[InlineData("restart", 10, 1)]
	[InlineData("restart", 11, 2)]
	public void the_range_is_scene_1_up_to_level_10_and_scene_2_after(string button, int level, int scene)
	{
		levelcompleted.currentlevel = level;
		// For example, nextlevel from level 9 gives level 10 and stays in scene 1, and nextlevel
		// from 10 gives 11 in scene 2. restart keeps level 10 in scene 1 and level 11 in scene 2.
		Application.LoadLevel(level <= 10 ? 1 : 2);
		if (button == "nextlevel")
			levelcompleted.count = 100;
		else
			find<checkstatus>("checkstatus").timer = 0;
		run("wait 0.02", "click " + button);
		Assert.Equal(scene, Application.loadedLevel);
	}

	[Fact]
	public void pause_resume_and_main_menu_leave_no_hits_and_a_level_that_plays()
	{
		Application.LoadLevel(1);
		run("wait 2.1", "hit", "click pause");
		Assert.True(find<dfPanel>("pausepanel").IsVisible);
		// The pause panel's ZOrder of 10 sits under the quit panel's 12.
		Assert.Equal(10, find<dfPanel>("pausepanel").ZOrder);
		Assert.False(find<dfPanel>("mainpanel").IsVisible);
		Assert.Equal(0, Time.timeScale);
		run("click resume");
		Assert.True(find<dfPanel>("mainpanel").IsVisible && !find<dfPanel>("pausepanel").IsVisible);
		Assert.Equal(1, Time.timeScale);
		run("click pause", "click Mainmenu");
		Assert.Equal(0, Application.loadedLevel);
		Assert.Contains("AdMob: interstitial shown", printed.ToString());
		// A fresh start from the menu shows no hits from before the pause.
		run("click startgamebutton", "wait 2.1");
		Assert.Equal("0/15", label("totaldiskhitted"));
		Assert.Single(Object.FindObjectsOfType<disk>());
	}

	[Theory]
	[InlineData(0, "exit")]
	[InlineData(1, "quit")]
	public void escape_shows_an_ad_and_the_quit_panel_on_top_which_quits_or_closes(int scene, string name)
	{
		Application.LoadLevel(scene);
		run("wait 0.02", "key Escape");
		// Only the menu scene also shows a banner. The quit panel is named "exit" in scene 0 and
		// "quit" in scene 1.
		Assert.Equal(scene == 0, printed.ToString().Contains("AdMob: banner shown"));
		Assert.Contains("AdMob: interstitial shown", printed.ToString());
		var quit = find<dfPanel>(name);
		Assert.True(quit.IsVisible);
		Assert.Equal(12, quit.ZOrder);
		run("click quitno");
		Assert.False(quit.IsVisible);
		// quitno hides the panel, and quityes stops the application.
		run("key Escape", "click quityes");
		Assert.False(Application.isPlaying);
	}

	[Theory]
	[InlineData(0, "Mainmenu", true)]
	[InlineData(1, "skeetsottingrange", true)]
	[InlineData(2, "scene2", true)]
	[InlineData(1, "skeetsottingrange", false)]
	public void each_scene_logs_its_screen_while_analytics_is_there(int scene, string screen, bool analytics)
	{
		Application.LoadLevel(scene);
		if (!analytics)
			Object.Destroy(GameObject.Find("GoogleAnalytics"));
		run("wait 0.02");
		Assert.Equal(analytics, printed.ToString().Contains("GoogleAnalytics: screen " + screen));
	}
}
