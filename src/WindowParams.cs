using System;

namespace MiroRix.UI
{
	/// <summary>
	/// What a window is opened with. closeFunc runs when the window closes itself.
	/// </summary>
	public class WindowParams
	{
		public Action closeFunc;
	}
}
