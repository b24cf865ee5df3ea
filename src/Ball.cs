using UnityEngine;

/// <summary>
/// The puck of the classic match: its radius comes from its collider (a SphereCollider is added
/// when the prefab has none) and PhysicSimulate moves it by its velocity.
/// </summary>
public class Ball : MonoBehaviour
{
    /// <summary>World units per second in the table's plane.</summary>
    [HideInInspector]
    public Vector3 velocity;

    private Collider body;

    void Awake()
    {
        body = GetComponent<Collider>();
        if (body == null)
        {
            body = gameObject.AddComponent<SphereCollider>();
        }
    }

    public float Radius
    {
        get { return body.bounds.size.x / 2; }
    }

    /// <summary>
    /// Shows the puck again (a replay hides it), stops it and sets it down in the half of pos, the
    /// serving paddle's position, halfway between that paddle and the centre line. The side that
    /// was scored on is the one whose paddle the callers pass, so that side serves.
    /// </summary>
    public void ResetPos(bool isFirst, bool lastWin, Vector3 pos)
    {
        gameObject.SetActiveRecursively(true);
        velocity = Vector3.zero;
        float side = pos.z < 0 ? -1 : 1;
        float z = side * Mathf.Max(Mathf.Abs(pos.z) / 2, Radius);
        transform.position = new Vector3(pos.x, transform.position.y, z);
    }
}
