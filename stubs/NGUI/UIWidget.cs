// Stand-in for NGUI's widgets (UIWidget, UISprite, UILabel, UITexture): plain state that the game
// sets and the text player's `look` command reads; nothing is drawn.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public Color color = Color.white;
}

public class UISprite : UIWidget
{
	public string spriteName = "";
}

public class UILabel : UIWidget
{
	public string text = "";
}

public class UITexture : UIWidget
{
	public Texture mainTexture;
}
