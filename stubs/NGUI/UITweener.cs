// Stand-in for NGUI's tweens (UITweener, TweenScale, TweenRotation): a tween jumps straight to its
// end; there is no animation over time.
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	public enum Method { Linear, EaseOut }

	public float duration = 1f;
	public Method method = Method.Linear;

	public abstract void ResetToBeginning();
	public abstract void PlayForward();
}

public class TweenScale : UITweener
{
	public Vector3 from = Vector3.one;
	public Vector3 to = Vector3.one;

	public override void ResetToBeginning()
	{
		transform.localScale = from;
	}

	public override void PlayForward()
	{
		transform.localScale = to;
	}
}

public class TweenRotation : MonoBehaviour
{
}
