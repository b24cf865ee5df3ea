namespace jalriNor.Cs
{
	/// <summary>
	/// Plain (non-component) singleton: the first read of Instance creates the one T of the
	/// process with its parameterless constructor.
	/// </summary>
	public class Singleton<T> where T : new()
	{
		private static T sInstance;

		public static T Instance {
			get {
				if (sInstance == null) {
					sInstance = new T ();
				}
				return sInstance;
			}
		}
	}
}
