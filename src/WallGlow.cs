/*
 * Makes a wall flash: Glow sets the tint alpha to 1, and each frame multiplies it by 0.99 until it
 * drops below the starting alpha, e.g. from 1 to a starting 0.5 takes about 69 frames.
 */
using UnityEngine;

public class WallGlow : MonoBehaviour {
	
	private float speed = 0.99f;
	private float defaultAlpha;

	private Color	initColor;
	private Material mat;

	private bool hit;

	// 读取初始颜色
	void Start () {
		// mat and initColor are set here, so Glow and Rest rely on Start having run.
		mat = renderer.material;
		initColor = mat.GetColor ("_TintColor");
		defaultAlpha = initColor.a;
	}
	
	// 发光颜色变暗
	void Update () {
		if (hit) {
			Color color = mat.GetColor ("_TintColor");
			color.a *= speed;
			if(color.a < defaultAlpha)
			{
				hit	= false;
				color.a = defaultAlpha;
			}
			mat.SetColor ("_TintColor", color);
		}
	}
	
	// 发光的初始颜色密度
	public void Glow() {
		// With the particle setting at 0 the wall never flashes.
		if (jalriNor.Cs.Singleton<GameContext>.Instance.partical == 0) {
			return ;
		}
		Color color = initColor;
		color.a = 1;
		mat.SetColor ("_TintColor", color);
		hit = true;
	}

	// 回到初始颜色
	internal void Rest() {
		hit = false;
		mat.SetColor ("_TintColor", initColor);
	}

	internal Color GetGlowColor() {
		return mat.GetColor("_TintColor");
	}

}
