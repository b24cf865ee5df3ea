using System.Collections;
using UnityEngine;
using jalriNor.Unity;

namespace jalriNor.Async
{
	/// <summary>
	/// Wraps an enumerator so it can be paused and stopped; it always runs on the Handler
	/// singleton.
	/// </summary>
	public class CoroutineTask
	{
		public delegate void OnFinish(bool manual);
		public event OnFinish onFinish;

		private IEnumerator coroutine;
		private bool running;
		private bool paused;
		private bool stopped;

		public bool Running {
			get {

				return this.running;
			}
		}

		public bool Paused
		{
			get {
				return paused;
			}
		}

		public void Pause()
		{
			paused = true;
		}

		public void Unpause()
		{
			paused = false;
		}

		/// <summary>
		/// Creates a new Task object for the given coroutine.
		/// </summary>
		/// <param name="coroutine">Clients share responsibility for not running the same Task twice</param>
		/// <param name="autoStart">If true (default), immediately starts the given Task.</param>
		public CoroutineTask (IEnumerator coroutine, bool autoStart = true)
		{
			this.coroutine = coroutine;
			if (autoStart) {
				Start ();
			}
		}

		/// <summary>
		/// Begins execution of the coroutine
		/// </summary>
		public void Start ()
		{
			if (!running) {
				running = true;
				MonoBehaviour mb = Handler.Instance;
				mb.StartCoroutine (CoroutineWrapper ());
			}
		}

		/// <summary>
		/// Discontinues execution of the coroutine at its next yield.
		/// </summary>
		public void Stop ()
		{
			// The loop ends at the next yield, and onFinish reports the stop.
			this.stopped = true;
			this.running = false;
		}



		private IEnumerator CoroutineWrapper ()
		{
			// Delays the first step by one frame.
			yield return null;  // 确保协程是在主线程运行的
			var wrapper = CoroutineWrapper (this.coroutine);
			while (wrapper.MoveNext ()) {
				yield return wrapper.Current;
			}
			running = false;
			var handler = onFinish;
			if (handler != null) {
				handler (stopped);
			}
		}

		private IEnumerator CoroutineWrapper (IEnumerator wrapper)
		{
			if (wrapper != null) {
				// While paused the inner enumerator is not advanced, so its work resumes exactly
				// where it halted.
				while (!stopped && (paused || wrapper.MoveNext ())) {
					if (paused)
						yield return null;
					else {
						var current = wrapper.Current;
						if (current is AbsCustomCoroutine) {
							IEnumerator customCoroutine = ((AbsCustomCoroutine)current).CoroutineMethod ();
							var customWrapper = CoroutineWrapper (customCoroutine);
							while (customWrapper.MoveNext ()) {
								yield return customWrapper.Current;
							}
						} else {
							yield return current;
						}
					}
				}
			} else {
				yield return null;
			}


		}
	}
}
