// Stand-in for NGUI's UITable and UIGrid: Reposition places the active children, in hierarchy
// order, in one column (UITable) or in rows of maxPerLine cells (UIGrid).
using UnityEngine;

public class UITable : MonoBehaviour
{
	public float cellHeight = 110f;

	public void Reposition()
	{
		int i = 0;
		foreach (Transform child in transform)
		{
			if (!child.gameObject.activeSelf) continue;
			child.localPosition = new Vector3(0f, 0f - cellHeight * i, 0f);
			i++;
		}
	}
}

public class UIGrid : MonoBehaviour
{
	public int maxPerLine = 3;
	public float cellWidth = 110f;
	public float cellHeight = 110f;

	public void Reposition()
	{
		int i = 0;
		foreach (Transform child in transform)
		{
			if (!child.gameObject.activeSelf) continue;
			child.localPosition = new Vector3(cellWidth * (i % maxPerLine), 0f - cellHeight * (i / maxPerLine), 0f);
			i++;
		}
	}
}
