// Stand-in for the Chartboost ad service's SDK (Chartboost, CBLocation, CBExternal): no ad is shown;
// each call prints a line.
using System;

namespace ChartboostSDK {
	public enum CBLocation { Default }

	public static class Chartboost {
		public static void showInterstitial (CBLocation location) { Console.WriteLine ("Chartboost interstitial " + location); }
	}

	public static class CBExternal {
		public static void init () { Console.WriteLine ("Chartboost init"); }
	}
}
