using System.Collections;
using UnityEngine;

namespace MiroRix.UI
{
	/// <summary>
	/// Base of the full-screen and overlay windows that the WindowManager opens and closes.
	/// </summary>
	public class ProjectRomeWindow : BaseMonoBehaviour
	{
		WindowParams windowParams;

		//---------------------------------------------------------------------------------------------------
		internal IEnumerator Open(WindowParams parameters)
		{
			windowParams = parameters;
			yield return ProcessOpen(parameters);
			OnOpenComplete();
		}

		//---------------------------------------------------------------------------------------------------
		internal IEnumerator Close()
		{
			yield return ProcessClose();
			FinaliseDestroy();
		}

		//---------------------------------------------------------------------------------------------------
		protected virtual IEnumerator ProcessOpen(WindowParams parameters)
		{
			gameObject.SetActive(true);
			yield break;
		}

		//---------------------------------------------------------------------------------------------------
		protected virtual IEnumerator ProcessClose()
		{
			yield break;
		}

		//---------------------------------------------------------------------------------------------------
		protected virtual void OnOpenComplete()
		{
		}

		//---------------------------------------------------------------------------------------------------
		public virtual void FinaliseDestroy()
		{
			Destroy(gameObject);
		}

		//---------------------------------------------------------------------------------------------------
		void OnEnable()
		{
			Enable();
		}

		//---------------------------------------------------------------------------------------------------
		void OnDisable()
		{
			Disable();
		}

		//---------------------------------------------------------------------------------------------------
		protected virtual void Enable()
		{
		}

		//---------------------------------------------------------------------------------------------------
		protected virtual void Disable()
		{
		}

		//---------------------------------------------------------------------------------------------------
		protected virtual void Update()
		{
			// A right click goes to the top window only.
			if (Input.GetMouseButtonDown(1) && WindowManager.instance.IsTopWindow(this))
			{
				OnRightClick();
			}
		}

		//---------------------------------------------------------------------------------------------------
		protected virtual void OnRightClick()
		{
		}

		//---------------------------------------------------------------------------------------------------
		/// <summary>
		/// Closes this window, then runs the closeFunc it was opened with.
		/// </summary>
		protected void CloseSelf()
		{
			WindowManager.instance.CloseWindow(this);
			windowParams?.closeFunc?.Invoke();
		}
	}
}
