/*
 * Receives native-side calls that arrive as one string per method, converts each string to a typed
 * value, and raises the matching event for subscribers such as UIManager. The instance is found or
 * created on a GameObject named after the class. Awake keeps the first instance and removes any
 * later copy.
 */
using UnityEngine;
using System;

using jalriNor.Unity.GameObjects;

public class UnityHandler : MonoBehaviour
{

	public delegate void OnHandle(Message message);
	public delegate void OnPurchaseSuccess(int id);
	public delegate void OnGetServerTime(long  time);
	public delegate void OnClaim(string data);
	public event OnHandle onHandle;
	public event OnPurchaseSuccess onPurchaseSuccess;
	public event OnGetServerTime onGetServerTime;
	public event OnClaim onClaim;

	private static UnityHandler sInstance;
	public bool IsDontDestroy;
	public bool IsDestroyGameObject;

	public static UnityHandler Instance {
		get {
			if (sInstance == null) {
				GameObject obj = typeof(UnityHandler).Name.FindOrNew ();
				sInstance = obj.GetComponentOrNew<UnityHandler> ();
			} 
			return sInstance;
		}
	}

	/// <summary>
	/// A later copy removes its whole GameObject or only this component, depending on
	/// IsDestroyGameObject.
	/// </summary>
	public virtual void Awake ()
	{
		if (sInstance == null || sInstance == this) {
			sInstance = this;
		} else {
			if (IsDestroyGameObject) {
				Destroy (gameObject);
			} else {
				Destroy (this);
			}
		}
		if (IsDontDestroy) {
			DontDestroyOnLoad (gameObject);
		}
	}

	public void Handle(string message) {
		if (onHandle != null) {
			onHandle (GetMessage (message));
		}
	}

	/// <summary>
	/// int.Parse throws FormatException on a non-numeric id, and no handler runs.
	/// </summary>
	public void PurchaseSuccess(String id) {
		if (onPurchaseSuccess != null) {
			onPurchaseSuccess (int.Parse (id));
		}
	}

	public void GetServerTime(String time) {
		if (onGetServerTime != null) {
			onGetServerTime (long.Parse (time));
		}
	}

	public void Claim(String data) {		
		if (onClaim != null) {
			onClaim (data);
		}
	}

	/// <summary>
	/// Drops every subscriber at once, including UIManager's handler.
	/// </summary>
	public void Clear()
	{
		onHandle = null;
		onPurchaseSuccess = null;
		onGetServerTime = null;
		onClaim = null;
	}


	
	public enum Message {
		onCreate, 
		onStart, 
		onResume, 
		onPause, 
		onStop, 
		onDestroy,
		onFullScreenClosed,
		VideoFailed,
		VideoAdReceived,
		VideoPlayOver
	}

	/// <summary>
	/// Enum.Parse matches member names case-sensitively, so "onFullScreenClosed" gives that member
	/// and an unknown name throws ArgumentException.
	/// </summary>
	public static Message GetMessage(string message) {
		return (Message)Enum.Parse(typeof(Message), message);
	}

	public void OnDestroy()
	{
	}
}
