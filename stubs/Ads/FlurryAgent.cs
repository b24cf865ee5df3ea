// Stand-in for the Flurry analytics SDK (FlurryAgent): prints each event as
// `[analytics] <event> {k=v, k=v}` (no braces part without parameters); nothing is sent.
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public class FlurryAgent
{
	static FlurryAgent instance;

	public static FlurryAgent Instance
	{
		get
		{
			if (instance == null) instance = new FlurryAgent();
			return instance;
		}
	}

	public void logEvent(string eventName)
	{
		logEvent(eventName, null);
	}

	public void logEvent(string eventName, Dictionary<string, string> parameters)
	{
		StringBuilder line = new StringBuilder("[analytics] ").Append(eventName);
		if (parameters != null && parameters.Count > 0)
		{
			List<string> pairs = new List<string>();
			foreach (KeyValuePair<string, string> p in parameters)
				pairs.Add(p.Key + "=" + p.Value);
			line.Append(" {").Append(string.Join(", ", pairs)).Append("}");
		}
		TextPlayer.Out.WriteLine(line.ToString());
	}
}
