/*
 * Wall-clock UTC seconds from DateTime ticks (100 ns each), and seconds since static
 * initialisation.
 */
using System;
using UnityEngine;

public static class SystemTime {
	public static double time {
		get {
			return DateTime.UtcNow.Ticks * 1e-07;
		}
	}

	public static double timeSinceLaunch {
		get {
			return time - _timeAtLaunch;
		}
	}
	
	private static double _timeAtLaunch = SystemTime.time;
}
