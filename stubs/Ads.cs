// Stand-in for the ad service plug-in: no ad network is reached and nothing is shown; each call prints the
// ad that would be shown.
using System;

public static class ConsoliGSSUtills
{
	public static void showBanner() { Console.WriteLine("ad: banner shown"); }
	public static void hideBanner() { Console.WriteLine("ad: banner hidden"); }
	public static void showAd(int id) { Console.WriteLine("ad: interstitial " + id); }
}

public enum RequestedAdType { }

public class CAScene { }
