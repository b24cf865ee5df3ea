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

    void OnDestroy()
    {
        all.Remove(this);
    }

    /// <summary>The Borders of the scene (destroyed ones dropped).</summary>
    internal static List<Border> All
    {
        get
        {
            all.RemoveAll(b => b == null);
            return all;
        }
    }

    /// <summary>
    /// Lights, on every Border, the glows whose bit is set in pattern: glow i (in child order)
    /// takes bit i % 3, so 1 to 7 light a pattern and 0 lights none. Lit glows fade by themselves.
    /// </summary>
    public static void Shine(int pattern)
    {
        var lit = new HashSet<WallGlow>();
        foreach (Border border in All)
        {
            WallGlow[] glows = border.GetComponentsInChildren<WallGlow>();
            for (int i = 0; i < glows.Length; i++)
            {
                if (((pattern >> (i % 3)) & 1) != 0 && lit.Add(glows[i]))
                {
                    glows[i].Glow();
                }
            }
        }
    }
}
