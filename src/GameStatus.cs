/*
 * Keeps the currently open menu screen in one static field shared by all scripts.
 */
using UnityEngine;

public enum GameScreen
{
	LevelSelectionPanel,
	SettingPanel,
}

public class GameStatus : MonoBehaviour 
{
	public static GameScreen CurrentScreen;
}
