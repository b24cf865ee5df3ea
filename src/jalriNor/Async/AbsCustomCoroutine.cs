/*
 * Base for objects that CoroutineTask runs in place when they are yielded.
 */
using System.Collections;

namespace jalriNor.Async
{
	public abstract class AbsCustomCoroutine
	{
		public abstract IEnumerator CoroutineMethod();
	}
}
