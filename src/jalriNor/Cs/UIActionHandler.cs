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
		/// Calls every subscriber with the clicked button.
		/// </summary>
		public void HandleAction (UIAction uiAction, string actionValue, UIEvent uiEvent)
		{
			if (onHandleAction != null) {
				onHandleAction (uiAction, actionValue, uiEvent);
			}
		}
	}
}
