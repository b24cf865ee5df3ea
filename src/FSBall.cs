using UnityEngine;
using Microsoft.Xna.Framework;

/// <summary>
/// The puck of a level. LevelGame adds it after the puck's FSShapeComponent and FSBodyComponent;
/// the body carries the position and the speed. Once the puck is past a goal line
/// (|y| > LevelGame.Goal_Y) it stops, deactivates itself and reports the goal once; LoadLevel
/// activates it again and puts it back.
/// </summary>
public class FSBall : FSObject {

	/// <summary>
	/// The puck of the running level, for the AI paddle.
	/// </summary>
	internal static FSBall Instance;

	void Awake() {
		Instance = this;
		body = GetComponent<FSBodyComponent>().PhysicsBody;
	}

	/// <summary>
	/// Position of the body on the table (x across, y along; y < 0 is the player's half).
	/// </summary>
	public FVector2 GetPos() {
		return body.Position;
	}

	/// <summary>
	/// Puts the puck at pos (x, y); the object keeps its depth.
	/// </summary>
	public void SetPos(Vector3 pos) {
		body.Position = new FVector2(pos.x, pos.y);
		transform.position = new Vector3(pos.x, pos.y, transform.position.z);
	}

	/// <summary>
	/// Stops the puck where it is.
	/// </summary>
	public void Reset() {
		body.LinearVelocity = FVector2.Zero;
	}

	void Update() {
		float y = body.Position.Y;
		if (y > LevelGame.Goal_Y || y < -LevelGame.Goal_Y) {
			// The body stays past the line: GetGoal reads the side from it.
			body.LinearVelocity = FVector2.Zero;
			gameObject.SetActive(false);
			AbsGame.Instance.GetGoal();
		}
	}
}
