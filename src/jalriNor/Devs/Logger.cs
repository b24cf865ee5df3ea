using UnityEngine;

namespace jalriNor.Devs
{
	/// <summary>
	/// Short names for the engine log: E for errors, D for debug messages.
	/// </summary>
	public static class Logger
	{
		public static void E(object message)
		{
			Debug.LogError(message);
		}

		public static void D(object message)
		{
			Debug.Log(message);
		}
	}
}
