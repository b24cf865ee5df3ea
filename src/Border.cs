using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The start light and the table's borders: their WallGlow children are the lights. Every live
/// Border is known, so that Shine can light them all together.
/// </summary>
public class Border : MonoBehaviour
{
    private static readonly List<Border> all = new List<Border>();

    void Awake()
    {
        all.Add(this);
    }

    /// <summary>
    /// Lights the glows of the wall the puck hit: those under each Border's child of that name
    /// (Wall_Left, Wall_Right, Wall_Up or Wall_Down).
    /// </summary>
    internal static void GlowWall(string wallName)
    {
        all.RemoveAll(b => b == null);
        foreach (Border border in all)
        {
            Transform wall = border.transform.FindChild(wallName);
            if (wall != null)
            {
                foreach (WallGlow glow in wall.GetComponentsInChildren<WallGlow>())
                {
                    glow.Glow();
                }
            }
        }
    }

    /// <summary>
    /// Lights, on every Border, the glows whose bit is set in pattern: glow i (in child order)
    /// takes bit i % 3, so 1 to 7 light a pattern, which fades by itself; 0 puts every glow back
    /// at rest at once.
    /// </summary>
    public static void Shine(int pattern)
    {
        all.RemoveAll(b => b == null);
        foreach (Border border in all)
        {
            WallGlow[] glows = border.GetComponentsInChildren<WallGlow>();
            for (int i = 0; i < glows.Length; i++)
            {
                if (pattern == 0)
                {
                    glows[i].Rest();
                }
                else if (((pattern >> (i % 3)) & 1) != 0)
                {
                    glows[i].Glow();
                }
            }
        }
    }
}
