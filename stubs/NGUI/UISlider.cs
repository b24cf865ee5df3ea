// Stand-in for NGUI's UISlider: only the value (0..1) that the game sets and reads.
using UnityEngine;

public class UISlider : MonoBehaviour
{
	public float value { get; set; }
}
