// Replacement for Anti-Cheat Toolkit's detectors (CodeStage.AntiCheat.Detectors): plain stand-ins that keep their callback; nothing here can measure memory or clock tampering, so they never fire on their own.
using System;

namespace CodeStage.AntiCheat.Detectors
{
	public static class ObscuredCheatingDetector
	{
		public static Action callback;
		public static void StartDetection(Action detectionCallback) { callback = detectionCallback; }
	}

	public static class SpeedHackDetector
	{
		public static Action callback;
		public static void StartDetection(Action detectionCallback) { callback = detectionCallback; }
	}
}
