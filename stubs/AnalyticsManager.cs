// Stand-in for the analytics service: records the session's start and end in the log.
using UnityEngine;

public static class AnalyticsManager
{
	public static void init() { Debug.Log("Analytics: session start"); }
	public static void stop() { Debug.Log("Analytics: session end"); }
}
