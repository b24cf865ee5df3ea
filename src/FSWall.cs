using UnityEngine;
using FarseerPhysics.Dynamics;
using FarseerPhysics.Collision.Shapes;

/// <summary>
/// A border piece of a level. Its children are the wall's shapes, and the piece gets one static
/// body for them.
/// </summary>
public class FSWall : MonoBehaviour {

	void Awake() {
		foreach (Transform child in transform) {
			child.gameObject.AddComponent<FSShapeComponent>().SType = ShapeType.Polygon;
		}
		gameObject.AddComponent<FSBodyComponent>().PhysicsBody.BodyType = BodyType.Static;
	}
}
