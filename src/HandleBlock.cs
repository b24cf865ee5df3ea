using UnityEngine;

/// <summary>
/// A paddle of the classic match. It heads for the last point it was sent to at no more than
/// maxSpeed (world units per second), kept in its own half by Game.RestrictPos, and keeps the
/// velocity of that move so that PhysicSimulate can strike the puck with it. An AI paddle takes
/// only AiControl's moves (MoveState.AiMove); a player's paddle takes every other move.
/// </summary>
public class HandleBlock : MonoBehaviour
{
    /// <summary>Fastest move in units per second; AiControl sets it from the difficulty.</summary>
    public float maxSpeed = 30f;

    /// <summary>Velocity of the last frame's move, in units per second.</summary>
    [HideInInspector]
    public Vector3 velocity;

    private Vector3 target;
    private bool isAi;

    void Awake()
    {
        target = transform.position;
    }

    /// <summary>Radius in the table's plane, from the paddle's SphereCollider.</summary>
    public float Radius
    {
        get { return GetComponent<SphereCollider>().bounds.size.x / 2; }
    }

    public void SetAi(bool isAi)
    {
        this.isAi = isAi;
    }

    /// <summary>
    /// Puts the paddle at its start point at once, stopped.
    /// </summary>
    public void ResetPos()
    {
        Vector3 pos = Game.Instance.GetHandleInitPos(this);
        pos.y = transform.position.y;
        transform.position = pos;
        target = pos;
        velocity = Vector3.zero;
    }

    /// <summary>
    /// Sets where the paddle heads for; a move of the wrong kind (a finger on the AI's paddle, the
    /// AI on a player's) is ignored.
    /// </summary>
    public void MoveToPos(Vector3 pos, InputManager.MoveState state)
    {
        if (isAi != (state == InputManager.MoveState.AiMove))
        {
            return;
        }
        target = Game.Instance.RestrictPos(pos, name);
        target.y = transform.position.y;
    }

    void Update()
    {
        float dt = Time.deltaTime;
        // A stopped clock or a replay (which places the paddles itself) holds the paddle.
        if (dt <= 0 || PhysicSimulate.Instance.playBacking)
        {
            velocity = Vector3.zero;
            return;
        }
        Vector3 from = transform.position;
        Vector3 step = target - from;
        float length = step.magnitude;
        float most = maxSpeed * dt;
        if (length > most)
        {
            step = step * (most / length);
        }
        transform.position = from + step;
        velocity = step * (1 / dt);
    }
}
