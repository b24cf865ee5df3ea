using System.Collections;
using UnityEngine;

namespace jalriNor.Async
{
	/// <summary>
	/// Works like WaitForSeconds but it does not count towards the timeScale of the world. 
	/// So basically if you have a very tiny timeScale. WaitForSeconds will really be slowed down 
	/// by the low timeScale. But this will not. 
	/// </summary>
	public class WaitForRealSeconds  : AbsCustomCoroutine
	{
		private float time;

		public WaitForRealSeconds(float time)
		{
			this.time = time;
		}

		/// <summary>
		/// Compares real time against the start, so a timeScale of 0 does not stall the wait.
		/// </summary>
		public override IEnumerator CoroutineMethod()
		{
			float start = Time.realtimeSinceStartup;
			while (Time.realtimeSinceStartup < start + time)
			{
				yield return null;
			}
		}
	}
}
