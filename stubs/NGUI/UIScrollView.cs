// Stand-in for NGUI's UIScrollView and UIDragScrollView: the scroll view moves its own
// localPosition (MoveRelative) and goes back to where it started (ResetPosition); no dragging.
using UnityEngine;

public class UIScrollView : MonoBehaviour
{
	Vector3 startPosition;
	bool startKept;

	void Awake()
	{
		KeepStart();
	}

	void KeepStart()
	{
		if (startKept) return;
		startPosition = transform.localPosition;
		startKept = true;
	}

	public void ResetPosition()
	{
		KeepStart();
		transform.localPosition = startPosition;
	}

	public void MoveRelative(Vector3 relative)
	{
		KeepStart();
		transform.localPosition = transform.localPosition + relative;
	}
}

public class UIDragScrollView : MonoBehaviour
{
	public UIScrollView scrollView;
}
