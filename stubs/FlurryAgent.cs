// Stand-in for the Flurry analytics service's agent: nothing is sent; each call prints a line.
using System;

public class FlurryAgent {
	public static readonly FlurryAgent Instance = new FlurryAgent ();

	public void onStartSession (string apiKey) { Console.WriteLine ("Flurry session start " + apiKey); }

	public void logEvent (string eventName) { Console.WriteLine ("Flurry event " + eventName); }

	public void onEndSession () { Console.WriteLine ("Flurry session end"); }
}
