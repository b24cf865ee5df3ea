using UnityEngine;
using FarseerPhysics.Dynamics;
using FarseerPhysics.Collision.Shapes;

/// <summary>
/// On the LevelGame object: puts a level's obstacles into the Farseer world.
/// </summary>
public class ObstacleManager : MonoBehaviour {

	/// <summary>
	/// Gives each child of the obstacle a polygon shape and a static body. IsSensor is left alone,
	/// so a SpeedUpObject child's body stays the sensor it makes itself.
	/// </summary>
	public void InitObstacle(GameObject obstacle) {
		foreach (Transform child in obstacle.transform) {
			child.gameObject.AddComponent<FSShapeComponent>().SType = ShapeType.Polygon;
			child.gameObject.AddComponent<FSBodyComponent>().PhysicsBody.BodyType = BodyType.Static;
		}
	}
}
