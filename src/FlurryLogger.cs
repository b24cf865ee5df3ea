/*
 * Turns game actions into analytics events sent through FlurryAgent.Instance.logEvent. Each public
 * method sends one fixed event name. Methods that take an argument first wrap it in a new
 * one-entry string dictionary under a key such as "type", "dollars", "level" or "result". The
 * offer and two-player methods send only the name. No state is kept, so the calls can come in any
 * order.
 */
using jalriNor.Cs;

public class FlurryLogger : Singleton<FlurryLogger> {

	//-------------------
	// Methods
	//-------------------

	public void Coins_Consume(string type) {
		// A null type throws NullReferenceException on ToString before anything is logged, and the
		// same holds for every string-taking method here.
		var event_params = new System.Collections.Generic.Dictionary<string,string> {
			{"type", type.ToString()},
		};
		FlurryAgent.Instance.logEvent("Coins_Consume", event_params);
	}

	/// <summary>
	/// The amount goes out as text, so "4.99" is forwarded exactly as the caller formatted it, with
	/// no parsing or rounding.
	/// </summary>
	public void Coins_Purchase(string dollars) {
		var event_params = new System.Collections.Generic.Dictionary<string,string> {
			{"dollars", dollars.ToString()},
		};
		FlurryAgent.Instance.logEvent("Coins_Purchase", event_params);
	}

	/// <summary>
	/// This uses the parameterless logEvent overload, so only the event name is recorded.
	/// </summary>
	public void LimitedOffer_Open() {
		FlurryAgent.Instance.logEvent("LimitedOffer_Open");
	}

	public void LimitedOffer_Purchase() {
		FlurryAgent.Instance.logEvent("LimitedOffer_Purchase");
	}

	public void Level_Play_Replay(int level) {
		// The int is converted with ToString, so level 7 is sent as "7".
		var event_params = new System.Collections.Generic.Dictionary<string,string> {
			{"level", level.ToString()},
		};
		FlurryAgent.Instance.logEvent("Level_Play_Replay", event_params);
	}

	public void Level_Failed(int level) {
		var event_params = new System.Collections.Generic.Dictionary<string,string> {
			{"level", level.ToString()},
		};
		FlurryAgent.Instance.logEvent("Level_Failed", event_params);
	}

	/// <summary>
	/// Unlike the other level events, this one takes the level as a string, so the caller chooses
	/// its text.
	/// </summary>
	public void Classic_Play(string level) {
		var event_params = new System.Collections.Generic.Dictionary<string,string> {
			{"level", level.ToString()},
		};
		FlurryAgent.Instance.logEvent("Classic_Play", event_params);
	}

	public void Challenge_Play(int level) {
		var event_params = new System.Collections.Generic.Dictionary<string,string> {
			{"level", level.ToString()},
		};
		FlurryAgent.Instance.logEvent("Challenge_Play", event_params);
	}

	public void Classic_Easy(string result) {
		// The Classic_<difficulty> methods differ only in event name: the difficulty is carried by
		// the name and the outcome by the "result" key.
		var event_params = new System.Collections.Generic.Dictionary<string,string> {
			{"result", result.ToString()},
		};
		FlurryAgent.Instance.logEvent("Classic_Easy", event_params);
	}

	public void Classic_Normal(string result) {
		var event_params = new System.Collections.Generic.Dictionary<string,string> {
			{"result", result.ToString()},
		};
		FlurryAgent.Instance.logEvent("Classic_Normal", event_params);
	}

	public void Classic_Hard(string result) {
		var event_params = new System.Collections.Generic.Dictionary<string,string> {
			{"result", result.ToString()},
		};
		FlurryAgent.Instance.logEvent("Classic_Hard",event_params);
	}

	public void Classic_Insane(string result) {
		var event_params = new System.Collections.Generic.Dictionary<string,string> {
			{"result", result.ToString()},
		};
		FlurryAgent.Instance.logEvent("Classic_Insane", event_params);
	}

	public void Classic_Rookie(string result) {
		var event_params = new System.Collections.Generic.Dictionary<string,string> {
			{"result", result.ToString()},
		};
		FlurryAgent.Instance.logEvent("Classic_Rookie", event_params);
	}

	public void TwoPlay() {
		FlurryAgent.Instance.logEvent("TwoPlay");
	}
}
