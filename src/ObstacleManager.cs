using UnityEngine;
using FarseerPhysics.Dynamics;
using FarseerPhysics.Collision.Shapes;

/// <summary>
/// On the LevelGame object: puts a level's obstacles into the Farseer world.
/// </summary>
public class ObstacleManager : MonoBehaviour {

	/// <summary>
	/// Gives each child of the obstacle a static body (and a polygon shape unless it has one).
	/// IsSensor is left alone, so a SpeedUpObject child's body stays the sensor it makes itself.
	/// </summary>
	public void InitObstacle(GameObject obstacle) {
		foreach (Transform child in obstacle.transform) {
			GameObject part = child.gameObject;
			if (part.GetComponent<FSShapeComponent>() == null) {
				part.AddComponent<FSShapeComponent>().SType = ShapeType.Polygon;
			}
			FSBodyComponent fsBody = part.GetComponent<FSBodyComponent>();
			if (fsBody == null) {
				fsBody = part.AddComponent<FSBodyComponent>();
			}
			fsBody.Type = BodyType.Static;
			fsBody.PhysicsBody.BodyType = BodyType.Static;
		}
	}
}
