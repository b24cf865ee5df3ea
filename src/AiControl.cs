using UnityEngine;

/// <summary>
/// The computer's play on the upper paddle (classic match against the AI). A small state machine:
/// IdleState, holding the paddle at its start point, from each serve (Game.OnStartGame) and each
/// goal (Game.OnGoal) until Game sends FsmMessage.Type.GameStart on the player's first move; then
/// PlayState. Every `reaction` seconds the AI looks at the puck again: in its own half it goes for
/// it, from behind so the strike drives it toward the lower goal; in the other half it guards its
/// goal, following the puck across the gate. The paddle's speed (units per second) and the reaction
/// time improve with AbsGame.builder.aiLevel (0 Rookie .. 4 Insane).
/// </summary>
public class AiControl : MonoBehaviour
{
    public StateMachine fsm;

    internal HandleBlock handle;
    internal float reaction;
    internal float thinkTime;

    void Awake()
    {
        handle = GetComponent<HandleBlock>();
        fsm = new StateMachine(this);
        fsm.ChangeState(new PlayerStates.IdleState());
    }

    void Start()
    {
        int level = AbsGame.builder.aiLevel;
        handle.maxSpeed = 6f + 5f * level;      // 6 .. 26
        reaction = 0.5f - 0.1f * level;         // 0.5 .. 0.1 s
        Game.Instance.OnStartGame += ToIdle;
        Game.Instance.OnGoal += ToIdle;
    }

    void ToIdle()
    {
        fsm.ChangeState(new PlayerStates.IdleState());
    }

    public void Notify(FsmMessage.Type type)
    {
        fsm.Handle(type);
    }

    void Update()
    {
        fsm.Update();
    }

    internal void MoveTo(Vector3 pos)
    {
        handle.MoveToPos(pos, InputManager.MoveState.AiMove);
    }

    /// <summary>Where the paddle should head for now.</summary>
    internal Vector3 Aim()
    {
        Game game = Game.Instance;
        Ball ball = game.GetBall();
        Vector3 home = game.GetHandleInitPos(handle);
        Vector3 me = transform.position;
        Vector3 puck = ball.transform.position;
        float reach = ball.Radius + handle.Radius;
        float halfZ = game.groundSize.z / 2;
        if (puck.z > 0 && puck.z < halfZ)
        {
            // Behind the puck, or with no room to get behind it: straight at it.
            if (puck.z < me.z - reach / 2 || puck.z > halfZ - reach * 1.5f)
            {
                return puck + ball.velocity * reaction;
            }
            // The puck is between the paddle and its goal: round it, on the paddle's side.
            float side = me.x < puck.x ? -1 : 1;
            return new Vector3(puck.x + side * reach * 1.5f, 0, puck.z + reach * 1.5f);
        }
        float gateHalf = game.gateSize.x / 2;
        return new Vector3(Mathf.Clamp(puck.x / 2, -gateHalf, gateHalf), 0, home.z);
    }
}

/// <summary>Runs one state at a time for its AiControl.</summary>
public class StateMachine
{
    private readonly AiControl owner;
    private FsmState current;

    public StateMachine(AiControl owner)
    {
        this.owner = owner;
    }

    public FsmState getCurrentState()
    {
        return current;
    }

    public void ChangeState(FsmState state)
    {
        current = state;
        state.Enter(owner);
    }

    public void Update()
    {
        current.Execute(owner);
    }

    public void Handle(FsmMessage.Type type)
    {
        current.OnMessage(owner, type);
    }
}

public abstract class FsmState
{
    public virtual void Enter(AiControl ai) { }
    public virtual void Execute(AiControl ai) { }
    public virtual void OnMessage(AiControl ai, FsmMessage.Type type) { }
}

public class FsmMessage
{
    public enum Type
    {
        GameStart,
    }
}

public class PlayerStates
{
    /// <summary>Waits at the start point for the player's first move.</summary>
    public class IdleState : FsmState
    {
        public override void Enter(AiControl ai)
        {
            ai.MoveTo(Game.Instance.GetHandleInitPos(ai.handle));
        }

        public override void OnMessage(AiControl ai, FsmMessage.Type type)
        {
            if (type == FsmMessage.Type.GameStart)
            {
                ai.fsm.ChangeState(new PlayState());
            }
        }
    }

    /// <summary>Plays: re-aims every `reaction` seconds and heads there.</summary>
    public class PlayState : FsmState
    {
        public override void Enter(AiControl ai)
        {
            ai.thinkTime = 0;
        }

        public override void Execute(AiControl ai)
        {
            ai.thinkTime -= Time.deltaTime;
            if (ai.thinkTime <= 0)
            {
                ai.thinkTime = ai.reaction;
                ai.MoveTo(ai.Aim());
            }
        }
    }
}
