/*
 * Runs coroutines and delayed callbacks on the shared Handler component, and keeps a table of
 * callbacks keyed by an integer that SendMessage looks up and invokes. HandleDelay waits in real
 * time through WaitForRealSeconds, so the delay does not depend on the time scale. Registered
 * callbacks stay until they are removed or cleared.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using jalriNor.Async;
using jalriNor.Unity;

public class Handler:SingletonScript<Handler>
{
	/// <summary>
	/// One callback per key; AddHandleAction replaces any earlier entry for the same key.
	/// </summary>
	Dictionary<int,Action<Message>> actionDict = new Dictionary<int,Action<Message>>();

	/// <summary>
	/// The returned task starts itself, because CoroutineTask's constructor defaults autoStart to
	/// true, and it runs on Handler.Instance.
	/// </summary>
	public CoroutineTask StartCoroutineWrapper(IEnumerator coroutine) {
		return new CoroutineTask(coroutine);
	} 

	public void Handle(params IEnumerator[] coroutines) {
		StartCoroutine (HandleC (coroutines));
	}

	/// <summary>
	/// Runs the coroutines one after another: the next starts only after the previous MoveNext
	/// returns false. Each yielded value is handed on to Unity unchanged.
	/// </summary>
	public IEnumerator HandleC(params IEnumerator[] coroutines) {
		foreach (IEnumerator coroutine in coroutines) {
			while(coroutine.MoveNext()) {
				yield return coroutine.Current;
			}
		}
	}

	public void Handle (Action<Message> action) {
		Handle (action,null);
	}

	public void Handle (Action<Message> action,Message message) {
		action (message);
	}

	public void HandleDelay (Action<Message> action,float time) {
		HandleDelay (action,null,time);
	}
	
	public void HandleDelay (Action<Message> action,Message message,float time) {
		StartCoroutine (HandleDelayC (action,message,time));
	}

	/// <summary>
	/// Steps the wait enumerator by hand, yielding null each frame until the real seconds have
	/// passed, and then calls the action.
	/// </summary>
	private IEnumerator HandleDelayC(Action<Message> action,Message message,float time) {
		IEnumerator coroutine = new WaitForRealSeconds (time).CoroutineMethod ();
		if(coroutine!=null) {
			while (coroutine.MoveNext ()) {
				yield return coroutine.Current;
			}
		}
		if (action != null) {
			try {
				action (message);
			}catch(Exception e) {
				e.ToString ();
			}
		}


	}

	public void AddHandleAction(int what,Action<Message> action) {
		actionDict [what] = action;
	}
	
	public void RemoveHandleAction(int what) {
		actionDict.Remove (what);
	}
	
	/// <summary>
	/// Returns null for an unknown key, because TryGetValue leaves the out value at its default.
	/// </summary>
	public Action<Message> GetHandleAction(int what) {
		Action<Message> action;
		actionDict.TryGetValue (what, out action);
		return action;
	}
	
	public void ClearHandleAction(){
		actionDict.Clear ();
	}
	
	/// <summary>
	/// The callback receives a null Message, so callbacks used here must accept null.
	/// </summary>
	public void SendMessage(int what) {
		Action<Message> action = GetHandleAction (what);
		
		if (action != null) {
			action (null);
		}
		
	}
	
	/// <summary>
	/// The message must not be null, since its what field picks the callback.
	/// </summary>
	public void SendMessage(Message message) {
		Action<Message> action = GetHandleAction (message.what);
		
		if (action != null) {
			action (message);
		}
	}
	
	
	public class Message{
		public int what;
		public object message;
	}
}
