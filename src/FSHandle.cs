using UnityEngine;
using Microsoft.Xna.Framework;

/// <summary>
/// A paddle of a level, driven through its Farseer body. The lower paddle (the player's) stays in
/// y < 0, the upper one (the AI's) in y > 0, both within |x| <= HALF_WIDTH. MoveToPos gives the
/// paddle a target; each frame the body's velocity heads for it at up to MAX_SPEED * speed units
/// per second and is zero once there.
/// </summary>
public class FSHandle : FSObject {

	public const float MAX_SPEED	= 45f;	// units per second at speed 1
	public const float HALF_WIDTH	= 3.2f;	// paddle centre across the table
	public const float NEAR_Y		= 0.5f;	// closest to the centre line
	public const float FAR_Y		= 5.3f;	// closest to its own goal line
	public const float START_Y		= 4f;	// start, this far from the centre line

	private bool isUp;
	private bool moving;
	private FVector2 target;
	private float speed = 1f;

	void Awake() {
		body = GetComponent<FSBodyComponent>().PhysicsBody;
	}

	/// <summary>
	/// Picks the side: true for the upper half (y > 0), false for the lower one.
	/// </summary>
	public void SetUp(bool isUp) {
		this.isUp = isUp;
	}

	public void Reset() {
		ResetPosition();
	}

	/// <summary>
	/// Stops the paddle and puts it at its side's start, (0, -START_Y) or (0, START_Y).
	/// </summary>
	public void ResetPosition() {
		moving = false;
		body.LinearVelocity = FVector2.Zero;
		body.Position = new FVector2(0f, isUp ? START_Y : -START_Y);
		transform.position = new Vector3(0f, body.Position.Y, transform.position.z);
	}

	/// <summary>
	/// Sends the paddle toward pos, kept in its half. Every state moves it: a lifted finger (Stop)
	/// leaves it at the finger's last point.
	/// </summary>
	public void MoveToPos(Vector3 pos, InputManager.MoveState state, float speed) {
		float y = isUp ? Mathf.Clamp(pos.y, NEAR_Y, FAR_Y) : Mathf.Clamp(pos.y, -FAR_Y, -NEAR_Y);
		target = new FVector2(Mathf.Clamp(pos.x, -HALF_WIDTH, HALF_WIDTH), y);
		this.speed = speed;
		moving = true;
		Steer();
	}

	void Update() {
		if (moving) {
			Steer();
		}
	}

	private void Steer() {
		float dt = Time.deltaTime;
		if (dt <= 0f) {
			return;
		}
		FVector2 delta = target - body.Position;
		float distance = delta.Length();
		float step = MAX_SPEED * speed * dt;
		// Reaches the target within this frame when it is close enough, else goes at full speed.
		body.LinearVelocity = distance <= step ? delta * (1f / dt) : delta * (MAX_SPEED * speed / distance);
	}
}
