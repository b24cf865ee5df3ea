using UnityEngine;
using FarseerPhysics.Dynamics;
using FarseerPhysics.Collision.Shapes;

/// <summary>
/// A border piece of a level. Its children are the wall's shapes (each gets a polygon
/// FSShapeComponent unless it has one), and the piece gets one static body for them.
/// </summary>
public class FSWall : MonoBehaviour {

	void Awake() {
		foreach (Transform child in transform) {
			if (child.GetComponent<FSShapeComponent>() == null) {
				child.gameObject.AddComponent<FSShapeComponent>().SType = ShapeType.Polygon;
			}
		}
		FSBodyComponent fsBody = GetComponent<FSBodyComponent>();
		if (fsBody == null) {
			fsBody = gameObject.AddComponent<FSBodyComponent>();
		}
		fsBody.Type = BodyType.Static;
		fsBody.PhysicsBody.BodyType = BodyType.Static;
	}
}
