using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The classic match's own physics and its goal replay, one per scene. While running it moves the
/// puck each frame, in sub-steps short enough that it cannot pass through a paddle: friction slows
/// it, the side walls and the end walls beside the gates bounce it, a paddle that touches it
/// strikes it, and a puck whose centre crosses an end line inside the gate is a goal, which pauses
/// the simulation and calls Game.GetGoal once. Every running frame is recorded as a SnapShot; after
/// a goal PlayBack replays the last RecordSeconds at half speed. Distances are world units on the
/// table (x across, z along, centre at the origin), speeds units per second.
/// </summary>
public class PhysicSimulate : MonoBehaviour
{
    public static PhysicSimulate Instance;

    const float MaxSpeed = 30f;        // fastest puck
    const float StopSpeed = 0.05f;     // slower than this the puck stops
    const float Friction = 0.3f;       // share of the speed lost per second
    const float WallBounce = 0.9f;     // share of the speed kept off a wall
    const float HitBounce = 0.8f;      // restitution against a paddle
    const float SoundSpeed = 0.5f;     // a wall or paddle contact slower than this is silent
    const float HitInterval = 0.15f;   // a paddle sounds at most this often (seconds)
    const float RecordSeconds = 1.5f;  // length of the replay, in match time
    const float FrameRate = 30f;       // snapshots per second of match time
    const float PlayBackSpeed = 0.5f;  // snapshots advanced per replayed frame

    /// <summary>True while the replay's frames run.</summary>
    [HideInInspector]
    public bool playBacking;

    /// <summary>Optional: the replay view, shown from PlayBack until HidePlayBackCamera.</summary>
    public GameObject playBackView;

    private bool running, goalScored, viewShown;
    private readonly List<SnapShot> shots = new List<SnapShot>();
    private float playPos;
    private int playedIndex;
    private int hitHandle;
    private string soundName;
    private float clock;
    private readonly float[] lastHit = { -1, -1, -1 };

    void Awake()
    {
        Instance = this;
        ShowView(false);
    }

    void Start()
    {
        Game.Instance.OnStartGame += OnServe;
    }

    /// <summary>A new serve: the old rally's snapshots go, and the simulation may step again.</summary>
    void OnServe()
    {
        goalScored = false;
        if (!playBacking)
        {
            shots.Clear();
        }
    }

    public void Pause()
    {
        running = false;
    }

    public void Contiue()
    {
        running = true;
    }

    /// <summary>
    /// Starts replaying the recorded snapshots; false when there are too few to replay.
    /// </summary>
    public bool PlayBack()
    {
        if (shots.Count < 2)
        {
            return false;
        }
        playBacking = true;
        playPos = 0;
        playedIndex = 0;
        ShowView(true);
        Apply(shots[0]);
        return true;
    }

    /// <summary>Ends a replay at once: everything back where the goal left it, the record cleared.</summary>
    public void PlayBackOver()
    {
        if (shots.Count > 0)
        {
            Apply(shots[shots.Count - 1]);
        }
        playBacking = false;
        shots.Clear();
    }

    public bool isPlayingBack()
    {
        return playBacking || viewShown;
    }

    public void HidePlayBackCamera()
    {
        ShowView(false);
    }

    void ShowView(bool show)
    {
        viewShown = show;
        if (playBackView != null)
        {
            playBackView.SetActiveRecursively(show);
        }
    }

    void LateUpdate()
    {
        float dt = Time.deltaTime;
        if (dt <= 0)
        {
            return;
        }
        if (playBacking)
        {
            StepPlayBack();
            return;
        }
        if (!running || goalScored)
        {
            return;
        }
        Game game = Game.Instance;
        Ball ball = game.GetBall();
        if (ball == null || !ball.gameObject.active)
        {
            return;
        }
        clock += dt;
        hitHandle = 0;
        soundName = null;
        bool goal = Step(game, ball, dt);
        Record(game, ball);
        if (goal)
        {
            running = false;
            goalScored = true;
            ball.velocity = Vector3.zero;
            game.GetGoal();
        }
    }

    /// <summary>Moves the puck through one frame; true when it ends in a goal.</summary>
    bool Step(Game game, Ball ball, float dt)
    {
        HandleBlock down = game.GetHandle(false), up = game.GetHandle(true);
        float r = ball.Radius;
        float halfX = game.groundSize.x / 2, halfZ = game.groundSize.z / 2, gateHalf = game.gateSize.x / 2;
        Vector3 pos = ball.transform.position;
        Vector3 v = ball.velocity * Mathf.Max(0, 1 - Friction * dt);
        if (v.magnitude < StopSpeed)
        {
            v = Vector3.zero;
        }

        float fastest = Mathf.Max(v.magnitude, Mathf.Max(down.velocity.magnitude, up.velocity.magnitude));
        int steps = System.Math.Min(20, 1 + (int)(fastest * dt / (r / 2)));
        float h = dt / steps;
        bool goal = false;
        for (int i = 1; i <= steps && !goal; i++)
        {
            pos = pos + v * h;
            // A paddle's place at this sub-step: where it ends the frame, less the rest of its move.
            float rest = dt - h * i;
            Strike(down, 1, rest, r, ref pos, ref v);
            Strike(up, 2, rest, r, ref pos, ref v);

            if (Mathf.Abs(pos.x) > halfX - r)
            {
                Bounce(ref pos.x, ref v.x, halfX - r, pos);
            }
            if (Mathf.Abs(pos.x) < gateHalf)
            {
                // In front of a gate: past the end line is a goal.
                goal = Mathf.Abs(pos.z) > halfZ;
            }
            else if (Mathf.Abs(pos.z) > halfZ - r)
            {
                Bounce(ref pos.z, ref v.z, halfZ - r, pos);
            }
        }
        ball.transform.position = pos;
        ball.velocity = v;
        return goal;
    }

    /// <summary>
    /// Separates the puck from a paddle it overlaps and, when they close on each other, bounces it
    /// off the paddle with the paddle's own velocity added (id 1 the lower paddle, 2 the upper).
    /// </summary>
    void Strike(HandleBlock paddle, int id, float rest, float r, ref Vector3 pos, ref Vector3 v)
    {
        Vector3 u = paddle.velocity;
        Vector3 at = paddle.transform.position - u * rest;
        float dx = pos.x - at.x, dz = pos.z - at.z;
        float dist = Mathf.Sqrt(dx * dx + dz * dz);
        float reach = r + paddle.Radius;
        if (dist >= reach)
        {
            return;
        }
        // Straight on top of it, the puck goes toward the other side.
        float nx = 0, nz = id == 1 ? 1 : -1;
        if (dist > 0.0001f)
        {
            nx = dx / dist;
            nz = dz / dist;
        }
        pos.x = at.x + nx * reach;
        pos.z = at.z + nz * reach;
        float closing = (v.x - u.x) * nx + (v.z - u.z) * nz;
        if (closing >= 0)
        {
            return;
        }
        v.x -= (1 + HitBounce) * closing * nx;
        v.z -= (1 + HitBounce) * closing * nz;
        float speed = Mathf.Sqrt(v.x * v.x + v.z * v.z);
        if (speed > MaxSpeed)
        {
            v.x *= MaxSpeed / speed;
            v.z *= MaxSpeed / speed;
        }
        hitHandle = id;
        if (-closing > SoundSpeed && clock - lastHit[id] > HitInterval)
        {
            lastHit[id] = clock;
            soundName = "fx_hit" + id;
            SoundManager.Instance.PlayEffect(soundName, false);
        }
    }

    /// <summary>Keeps one coordinate of the puck within ±limit; moving outward, it bounces off that wall.</summary>
    void Bounce(ref float p, ref float v, float limit, Vector3 at)
    {
        float wall = p < 0 ? -1 : 1;
        p = wall * limit;
        if (v * wall > 0)
        {
            HitWall(at, v * wall);
            v = -v * WallBounce;
        }
    }

    /// <summary>
    /// A wall hit with the puck at `at`: the sound, and the glow of that wall's WallGlows, those of
    /// the borders (not the start light) that lie nearer that wall than any other.
    /// </summary>
    void HitWall(Vector3 at, float speed)
    {
        if (speed < SoundSpeed)
        {
            return;
        }
        SoundManager.Instance.HitWall();
        soundName = "fx_hitwall";
        Game game = Game.Instance;
        int wall = WallOf(at, game.groundSize);
        foreach (Border border in Border.All)
        {
            if (border == game.startLightBorder)
            {
                continue;
            }
            foreach (WallGlow glow in border.GetComponentsInChildren<WallGlow>())
            {
                if (WallOf(glow.transform.position, game.groundSize) == wall)
                {
                    glow.Glow();
                }
            }
        }
    }

    /// <summary>0 left, 1 right, 2 lower end, 3 upper end: the wall nearest to p.</summary>
    static int WallOf(Vector3 p, Vector3 ground)
    {
        float dx = ground.x / 2 - Mathf.Abs(p.x), dz = ground.z / 2 - Mathf.Abs(p.z);
        return dx < dz ? (p.x < 0 ? 0 : 1) : (p.z < 0 ? 2 : 3);
    }

    void Record(Game game, Ball ball)
    {
        var shot = new SnapShot(game.GetHandle(false).transform.position, game.GetHandle(true).transform.position,
            ball.transform.position, hitHandle);
        shot.soundName = soundName;
        shots.Add(shot);
        if (shots.Count > RecordSeconds * FrameRate)
        {
            shots.RemoveAt(0);
        }
    }

    /// <summary>One replayed frame: half a snapshot on, with the sounds of the snapshots passed.</summary>
    void StepPlayBack()
    {
        playPos += PlayBackSpeed;
        int last = shots.Count - 1;
        int i = System.Math.Min((int)playPos, last);
        for (int k = playedIndex + 1; k <= i; k++)
        {
            if (shots[k].soundName != null)
            {
                SoundManager.Instance.PlayEffect(shots[k].soundName, false);
            }
        }
        playedIndex = i;
        if (i >= last)
        {
            Apply(shots[last]);
            playBacking = false;
            shots.Clear();
            return;
        }
        Apply(SnapShot.Lerp(shots[i], shots[i + 1], playPos - i));
    }

    void Apply(SnapShot shot)
    {
        Game game = Game.Instance;
        game.GetHandle(false).transform.position = shot.handlePos;
        game.GetHandle(true).transform.position = shot.aiPos;
        game.GetBall().transform.position = shot.ballPos;
    }
}
