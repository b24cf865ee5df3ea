// Stand-in for the FingerGestures input library: the finger, event and gesture classes that the
// scripts' OnFingerDown/OnFingerMove/OnFingerUp/OnDrag/OnSwipe handlers receive from the text player.
using UnityEngine;

public class FingerGestures
{
	public class Finger
	{
		public Finger(int index) { Index = index; }

		public int Index { get; private set; }
		public Vector2 Position { get; set; }
	}

	/// <summary>
	/// Only Up and Down exist in this stub; the FingerGestures library's SwipeDirection also has
	/// Left and Right, among others.
	/// </summary>
	public enum SwipeDirection { Up, Down }
}

public abstract class FingerEvent
{
	protected FingerEvent(FingerGestures.Finger finger, Vector2 position)
	{
		Finger = finger;
		Position = position;
	}

	public FingerGestures.Finger Finger { get; private set; }
	public Vector2 Position { get; private set; }
}

public class FingerDownEvent : FingerEvent
{
	public FingerDownEvent(FingerGestures.Finger finger, Vector2 position) : base(finger, position) { }
}

public class FingerUpEvent : FingerEvent
{
	public FingerUpEvent(FingerGestures.Finger finger, Vector2 position) : base(finger, position) { }
}

public class FingerMotionEvent : FingerEvent
{
	public FingerMotionEvent(FingerGestures.Finger finger, Vector2 position) : base(finger, position) { }
}

public abstract class Gesture
{
	public Vector2 Position { get; protected set; }
}

public class DragGesture : Gesture
{
	public DragGesture(Vector2 position) { Position = position; }
}

public class SwipeGesture : Gesture
{
	public SwipeGesture(FingerGestures.SwipeDirection direction, float velocity)
	{
		Direction = direction;
		Velocity = velocity;
	}

	public FingerGestures.SwipeDirection Direction { get; private set; }
	public float Velocity { get; private set; }
}
