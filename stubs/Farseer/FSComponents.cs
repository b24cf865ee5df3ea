// Stand-in for the FarseerUnity binding (FSShapeComponent, FSBodyComponent, FSCollisionGroup,
// CollisionGroupDef): a body integrates its velocity each frame and moves its GameObject in x, y.
// There are no collisions: shapes and collision groups are only kept.
using UnityEngine;
using Microsoft.Xna.Framework;
using FarseerPhysics.Dynamics;
using FarseerPhysics.Collision.Shapes;

public enum CollisionGroupDef { PresetFile }

public class FSCollisionGroup
{
}

public class FSShapeComponent : MonoBehaviour
{
	public float Density;
	public float Restitution;
	public float Friction;
	public ShapeType SType;
	public CollisionGroupDef CollisionFilter;
	public FSCollisionGroup CollisionGroup;
}

public class FSBodyComponent : MonoBehaviour
{
	public bool allowRotate = true;

	Body body;
	// Where body and transform last agreed, to tell which of them the game moved since.
	FVector2 synced;

	public Body PhysicsBody
	{
		get
		{
			if (body == null)
			{
				Vector3 p = transform.position;
				body = new Body();
				body.Position = new FVector2(p.x, p.y);
				synced = body.Position;
			}
			return body;
		}
	}

	void Update()
	{
		if (body == null) return;
		Body b = body;
		Vector3 p = transform.position;
		// The game moved the object itself (not the body): the body follows.
		if (b.Position.X == synced.X && b.Position.Y == synced.Y && (p.x != synced.X || p.y != synced.Y))
			b.Position = new FVector2(p.x, p.y);
		if (b.BodyType != BodyType.Static)
			b.Position = b.Position + b.LinearVelocity * Time.deltaTime;
		transform.position = new Vector3(b.Position.X, b.Position.Y, p.z);
		Vector3 q = transform.position;
		b.Position = new FVector2(q.x, q.y);
		synced = b.Position;
	}
}
