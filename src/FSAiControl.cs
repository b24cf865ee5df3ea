using UnityEngine;
using Microsoft.Xna.Framework;

/// <summary>
/// The AI of the upper paddle in a level. Every reaction seconds it looks at the puck: in its own
/// half (y > 0) it goes for the puck, else it guards its goal, following the puck across. Its
/// speed and reaction come from the level's aiLevel (0 to 4) through UpdateAI.
/// </summary>
public class FSAiControl : MonoBehaviour {

	public static FSAiControl Instance;

	public const float GUARD_Y		= 4.8f;	// where it waits in front of its goal
	public const float GUARD_X		= 1.5f;	// how far across it follows the puck there

	private FSHandle handle;
	private float speed = 0.1f;			// share of FSHandle.MAX_SPEED
	private float reaction = 0.3f;		// seconds between two looks at the puck
	private float wait;

	void Awake() {
		Instance = this;
		handle = GetComponent<FSHandle>();
	}

	/// <summary>
	/// aiLevel 0 to 4 gives 4.5 to 22.5 units per second and a look every 0.3 to 0.1 seconds.
	/// </summary>
	public void UpdateAI() {
		float level = AbsGame.builder.aiLevel;
		speed = 0.1f + 0.1f * level;
		reaction = 0.3f - 0.05f * level;
		wait = reaction;
	}

	void Update() {
		FSBall ball = FSBall.Instance;
		if (!ball.gameObject.active) {
			return;
		}
		wait -= Time.deltaTime;
		if (wait > 0f) {
			return;
		}
		wait = reaction;
		FVector2 puck = ball.GetPos();
		Vector3 target = puck.Y > 0f
			? new Vector3(puck.X, puck.Y, 0f)
			: new Vector3(Mathf.Clamp(puck.X, -GUARD_X, GUARD_X), GUARD_Y, 0f);
		handle.MoveToPos(target, InputManager.MoveState.AiMove, speed);
	}
}
