using UnityEngine;

/// <summary>
/// On the classic table's border: tints its glows after the difficulty played, before the glows
/// read their colour (WallGlow keeps the tint it finds at Start and only changes the alpha).
/// </summary>
public class BorderColor : MonoBehaviour
{
    // Rookie green, Easy blue, Medium yellow, Hard orange, Insane red.
    static readonly Color[] Tints = {
        new Color(0.2f, 1f, 0.3f, 1f), new Color(0.2f, 0.6f, 1f, 1f), new Color(1f, 0.9f, 0.2f, 1f),
        new Color(1f, 0.5f, 0.1f, 1f), new Color(1f, 0.15f, 0.15f, 1f) };

    public void InitColor(int aiLevel)
    {
        Color tint = Tints[aiLevel];
        foreach (WallGlow glow in GetComponentsInChildren<WallGlow>())
        {
            Material mat = glow.renderer.material;
            tint.a = mat.GetColor("_TintColor").a;
            mat.SetColor("_TintColor", tint);
        }
    }
}
