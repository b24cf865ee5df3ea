using UnityEngine;

/// <summary>
/// On a copy of an object made its child: keeps the copy flattened on the table's plane (y = 0)
/// right under its parent, as its shadow.
/// </summary>
public class ShadowObject : MonoBehaviour
{
    const float Flat = 0.01f;

    void Start()
    {
        transform.localScale = new Vector3(1, Flat, 1);
        transform.localRotation = Quaternion.identity;
    }

    void LateUpdate()
    {
        Vector3 p = transform.parent.position;
        transform.position = new Vector3(p.x, 0, p.z);
    }
}
