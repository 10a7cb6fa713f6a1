// Stand-in for the AdMob plug-in (AdmobVNTIS, AdmobVNTIS_Interstitial): no ad service is reached;
// it prints that the ad was shown.
using System;

public class AdmobVNTIS
{
	public static void _showBanner()
	{
		Console.WriteLine("AdMob: banner shown");
	}
}

public class AdmobVNTIS_Interstitial
{
	public static void _showInterstitialImmediately()
	{
		Console.WriteLine("AdMob: interstitial shown");
	}
}
