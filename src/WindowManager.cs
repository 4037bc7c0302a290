using System.Collections.Generic;
using UnityEngine;

namespace MiroRix.UI
{
	/// <summary>
	/// Opens one window at a time, with overlay windows stacked over it. A window is created when it
	/// opens, as a copy of the scene's prefab of its type or else from the type, and torn down when
	/// it closes.
	/// </summary>
	public class WindowManager : BaseMonoBehaviour
	{
		public static WindowManager instance;

		public List<ProjectRomeWindow> windowPrefabs;

		public ProjectRomeWindow currentWindow { get; private set; }
		List<ProjectRomeWindow> overlayWindows = new List<ProjectRomeWindow>();

		//---------------------------------------------------------------------------------------------------
		void Awake()
		{
			instance = this;
		}

		//---------------------------------------------------------------------------------------------------
		/// <summary>
		/// Closes the current window and any overlays, then opens T.
		/// </summary>
		public T OpenWindow<T>(WindowParams parameters = null) where T : ProjectRomeWindow
		{
			foreach (var overlay in overlayWindows.ToArray())
			{
				CloseWindow(overlay);
			}
			if (currentWindow != null)
			{
				CloseWindow(currentWindow);
			}
			T window = CreateWindow<T>();
			currentWindow = window;
			window.StartCoroutine(window.Open(parameters));
			return window;
		}

		//---------------------------------------------------------------------------------------------------
		/// <summary>
		/// Opens T over the current window, which stays open.
		/// </summary>
		public T OpenWindowOverlay<T>(WindowParams parameters = null) where T : ProjectRomeWindow
		{
			T window = CreateWindow<T>();
			overlayWindows.Add(window);
			window.StartCoroutine(window.Open(parameters));
			return window;
		}

		//---------------------------------------------------------------------------------------------------
		public void CloseWindow(ProjectRomeWindow window)
		{
			if (window == currentWindow)
			{
				currentWindow = null;
			}
			else if (!overlayWindows.Remove(window))
			{
				return;
			}
			StartCoroutine(window.Close());
		}

		//---------------------------------------------------------------------------------------------------
		public bool IsTopWindow(ProjectRomeWindow window)
		{
			return overlayWindows.Count > 0 ? overlayWindows[overlayWindows.Count - 1] == window : currentWindow == window;
		}

		//---------------------------------------------------------------------------------------------------
		T CreateWindow<T>() where T : ProjectRomeWindow
		{
			T prefab = windowPrefabs.Find(p => p is T) as T;
			if (prefab != null)
			{
				return Instantiate(prefab, transform);
			}
			var go = new GameObject(typeof(T).Name);
			go.transform.SetParent(transform, false);
			return go.AddComponent<T>();
		}
	}
}
