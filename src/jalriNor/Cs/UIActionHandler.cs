using UnityEngine;
using jalriNor.Unity;

namespace jalriNor.Cs
{
	/// <summary>
	/// What a UI event reports: a button is clicked.
	/// </summary>
	public enum UIAction
	{
		Click
	}

	/// <summary>
	/// A subscriber of UIActionHandler: uiEvent is the button (its GameObject's name tells which);
	/// returns whether it handled the action.
	/// </summary>
	public delegate bool OnHandleAction (UIAction uiAction, string actionValue, UIEvent uiEvent);

	/// <summary>
	/// The one place every button click goes: UIEvent hands itself here, and each subscriber of
	/// onHandleAction gets it in turn.
	/// </summary>
	public class UIActionHandler : SingletonScript<UIActionHandler>
	{
		public event OnHandleAction onHandleAction;

		/// <summary>
		/// Calls every subscriber, including those after one that handled it, and returns whether
		/// any did. Works on a copy of the subscriber list, because a handler may load a scene
		/// and so unsubscribe itself or others; subscribers that are already destroyed are
		/// skipped.
		/// </summary>
		public bool HandleAction (UIAction uiAction, string actionValue, UIEvent uiEvent)
		{
			if (onHandleAction == null) {
				return false;
			}
			bool handled = false;
			foreach (OnHandleAction handler in onHandleAction.GetInvocationList ()) {
				Object target = handler.Target as Object;
				if (handler.Target is Object && target == null) {
					continue;
				}
				if (handler (uiAction, actionValue, uiEvent)) {
					handled = true;
				}
			}
			return handled;
		}
	}
}
