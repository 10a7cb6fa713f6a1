using UnityEngine;

/// <summary>
/// The range's counters. They are static, so they outlive each scene load.
/// </summary>
public class levelcompleted : MonoBehaviour 
{
	public static int currentlevel = 1;
	// Ten disks plus five per level, as guicontroller sets it for the next level.
	public static int totalthrowdisk = 15;
	public static int totaldisk;
	public static int count;
	public static int totalshoot;
	public static int shoothit;
	public static float totaltime;
}
