// Stand-in for Farseer Physics' rigid body (FarseerPhysics.Dynamics.Body, BodyType) and shape kinds
// (FarseerPhysics.Collision.Shapes.ShapeType): plain state; FSBodyComponent moves it. No contacts.
using Microsoft.Xna.Framework;

namespace FarseerPhysics.Dynamics
{
	public enum BodyType { Static, Dynamic }

	public class Body
	{
		public FVector2 Position { get; set; }
		public FVector2 LinearVelocity { get; set; }
		/// <summary>Not kept: with no contacts a sensor is like any other body.</summary>
		public bool IsSensor { set { } }
		public BodyType BodyType { get; set; } = BodyType.Dynamic;
	}
}

namespace FarseerPhysics.Collision.Shapes
{
	public enum ShapeType { Circle, Polygon }
}
