// Stand-in for Unity's scene management, serialisation attributes and analytics
// (UnityEngine.SceneManagement, UnityEngine.Serialization, UnityEngine.Analytics).
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
	}

	public enum LoadSceneMode { Single }

	public static class SceneManager
	{
		public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;

		internal static void RaiseSceneLoaded(string sceneName)
		{
			// sceneName is ignored: handlers get an empty Scene, unlike Unity, whose Scene carries
			// the loaded scene's name.
			sceneLoaded?.Invoke(new Scene(), LoadSceneMode.Single);
		}
	}
}

namespace UnityEngine.Serialization
{
	[AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
	public class FormerlySerializedAsAttribute : Attribute
	{
		public FormerlySerializedAsAttribute(string oldName)
		{
		}
	}
}

namespace UnityEngine.Analytics
{
	public enum AnalyticsResult { Ok }

	/// <summary>Records the custom events sent, in order.</summary>
	public static class Analytics
	{
		public static List<string> sentEvents { get; } = new List<string>();

		public static AnalyticsResult CustomEvent(string customEventName)
		{
			sentEvents.Add(customEventName);
			return AnalyticsResult.Ok;
		}
	}
}
