using System.Collections;
using UnityEngine;

namespace MiroRix.UI
{
	/// <summary>
	/// Base of the full-screen and overlay windows that the WindowManager opens and closes.
	/// </summary>
	public class ProjectRomeWindow : BaseMonoBehaviour
	{
		System.Action closeFunc;

		/// <summary>
		/// How long the close animation keeps the window up, in seconds; none unless a window sets it.
		/// </summary>
		protected float animationLength;

		//---------------------------------------------------------------------------------------------------
		internal IEnumerator Open(WindowParams parameters)
		{
			closeFunc = parameters?.closeFunc;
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
			if (animationLength > 0f) yield return new WaitForSeconds(animationLength);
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
		/// Closes this window, then runs its closeFunc: the one it was opened with, or the one set
		/// since.
		/// </summary>
		protected void CloseSelf()
		{
			WindowManager.instance.CloseWindow(this);
			closeFunc?.Invoke();
		}

		//---------------------------------------------------------------------------------------------------
		protected void SetCloseFunc(System.Action closeFunc)
		{
			this.closeFunc = closeFunc;
		}
	}
}
