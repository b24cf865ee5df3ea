using UnityEngine;

namespace jalriNor.Cs
{
	/// <summary>
	/// Sits on a button; a click (the OnClick message) is passed to UIActionHandler, whose
	/// subscribers tell the buttons apart by this GameObject's name.
	/// </summary>
	public class UIEvent : MonoBehaviour
	{
		public void OnClick ()
		{
			UIActionHandler.Instance.HandleAction (UIAction.Click, null, this);
		}
	}
}
