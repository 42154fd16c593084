// Plain stand-ins for the services the game calls and that are not rebuilt: analytics, the phone's
// local notifications, its share sheet and the store's rating page. Each prints what it was asked.
using System;

namespace GoogleAnalytics
{
	public static class Client
	{
		public static void SendEventHit(string category, string action, string label, int value) =>
			Console.WriteLine($"[analytics] {category} | {action} | {label} | {value}");
	}
}

public class UM_NotificationController
{
	public static UM_NotificationController instance { get; } = new UM_NotificationController();
	public void CancelAllLocalNotifications() => Console.WriteLine("[notifications] all cancelled");
	public void ScheduleLocalNotification(string title, string message, int seconds) =>
		Console.WriteLine($"[notifications] in {seconds} s: {title} | {message}");
}

public static class UM_ShareUtility
{
	public static void FacebookShare(string text) => Console.WriteLine($"[share] {text}");
}

public static class AndroidNativeUtility
{
	public static void OpenAppRatingPage(string url) => Console.WriteLine($"[rating page] {url}");
}
