// Stand-in for the analytics service (not the service itself): each tracked event is printed, one line.
using System;
using UnityEngine;

[System.Serializable]
public class AnalyticsStandIn : MonoBehaviour
{
	void TrackEvent (string eventName)
	{
		Console.WriteLine("analytics: " + eventName);
	}//TrackEvent.
}//AnalyticsStandIn.
