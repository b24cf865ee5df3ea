// Stand-in for NGUI's UIAnchor and UIStretch: the offsets and sizes the game writes, kept as plain
// fields (the game assigns their .x/.y directly); no screen layout follows from them.
using UnityEngine;

public class UIAnchor : MonoBehaviour
{
	public Vector2 relativeOffset;
	public bool runOnlyOnce;
}

public class UIStretch : MonoBehaviour
{
	public Vector2 relativeSize = new Vector2(1f, 1f);
}
