/*
 * Loads the menu scene and drives it with the same command lines the host reads, then checks panel
 * visibility, the screen state, saved preferences and the volume. Several tests set static fields
 * or PlayerPrefs before LoadLevel, since the menu reads them when its scripts start.
 */
using UnityEngine;
using Xunit;

public class menu : play
{
	[Fact]
	public void the_menu_buttons_swap_panels_follow_the_screen_and_start_the_range()
	{
		Application.LoadLevel(0);
		var sound = find<AudioSource>("sound");
		var gui = find<guimainmenu>("gui");
		var main = gui.mainmenu;
		run("click showmissionselection");
		Assert.True(sound.isPlaying);
		Assert.Equal(GameScreen.LevelSelectionPanel, GameStatus.CurrentScreen);
		Assert.True(!main.IsVisible && !main.IsInteractive && gui.missionselection.IsVisible);
		run("click buttonback");
		Assert.True(main.IsVisible && main.IsInteractive && !gui.missionselection.IsVisible);
		run("click option");
		Assert.Equal(GameScreen.SettingPanel, GameStatus.CurrentScreen);
		Assert.True(!main.IsVisible && gui.option.IsVisible);
		run("click Back", "click moregames");
		Assert.True(main.IsVisible && !gui.option.IsVisible);
		Assert.Contains("Application.OpenURL", printed.ToString());
		run("click startgamebutton");
		Assert.Equal(1, Application.loadedLevel);
	}

	[Theory]
	[InlineData(10, 1)]
	[InlineData(11, 2)]
	public void start_loads_the_range_scene_of_the_level(int level, int scene)
	{
		// The data maps level 10 to scene 1 and level 11 to scene 2.
		levelcompleted.currentlevel = level;
		Application.LoadLevel(0);
		run("click startgamebutton");
		Assert.Equal(scene, Application.loadedLevel);
	}

	[Theory]
	[InlineData(0)]
	[InlineData(3)]
	public void levelplayed_unlocks_the_level_buttons_after_the_first_and_a_first_run_saves_1(int levelplayed)
	{
		if (levelplayed > 0)
			PlayerPrefs.SetInt("levelplayed", levelplayed);
		Application.LoadLevel(0);
		// 0.02 seconds is one engine step, so this runs one frame and gives every script its
		// Start.
		run("wait 0.02");
		var unlocked = PlayerPrefs.GetInt("levelplayed");
		Assert.Equal(System.Math.Max(levelplayed, 1), unlocked);
		var buttons = find<buttonbehaviour>("missionselection").buttons;
		for (int i = 1; i < buttons.Length; i++)
		{
			// For example, with levelplayed 3, buttons 1 and 2 become interactive with sprites "2"
			// and "3", while buttons 3 and 4 stay locked.
			Assert.Equal(i < unlocked, buttons[i].IsInteractive);
			Assert.Equal(i < unlocked ? (i + 1).ToString() : "lock", buttons[i].BackgroundSprite);
		}
	}

	[Fact]
	public void the_volume_bar_sets_every_sound_and_is_kept_for_the_next_scene()
	{
		ProgressBarEvents.volumevalue = 0.5f;
		Application.LoadLevel(0);
		run("wait 0.02");
		Assert.Equal(0.5f, find<dfProgressBar>("volume").Value);
		Assert.Equal(0.5f, find<AudioSource>("sound").volume);
		run("click option", "slide volume 0.3");
		Assert.Equal(0.3f, find<AudioSource>("sound").volume);
		// Goes to the range and back to the menu, then runs one frame so that the rebuilt bar's
		// value can be checked for the 0.3 set earlier.
		run("click Back", "click startgamebutton", "click pause", "click Mainmenu", "wait 0.02");
		Assert.Equal(0.3f, find<dfProgressBar>("volume").Value);
	}
}
