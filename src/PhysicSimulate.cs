using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The classic match's own physics and its goal replay, one per scene. While running it moves the
/// puck each frame, in sub-steps short enough that it cannot pass through a paddle: friction slows
/// it, the side walls and the end walls beside the gates bounce it, a paddle that touches it
/// strikes it, and a puck whose centre crosses an end line inside the gate is a goal, which pauses
/// the simulation and calls Game.GetGoal once. Every running frame is recorded as a SnapShot; after
/// a goal PlayBack replays the last RecordSeconds at half speed, with the hits' sounds. Distances
/// are world units on the table (x across, z along, centre at the origin), speeds units per second.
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
    const float RecordSeconds = 1.5f;  // length of the replay, in match time
    const float FrameRate = 30f;       // snapshots per second of match time
    const float PlayBackSpeed = 0.5f;  // snapshots advanced per replayed frame

    /// <summary>True while the replay's frames run.</summary>
    [HideInInspector]
    public bool playBacking;

    /// <summary>The replay view, shown from PlayBack until HidePlayBackCamera.</summary>
    public GameObject playBackView;

    private bool running, goalScored;
    private readonly List<SnapShot> shots = new List<SnapShot>();
    private float playPos;
    private int playedIndex;
    private string soundName;

    void Awake()
    {
        Instance = this;
        ShowView(false);
    }

    void Start()
    {
        Game.Instance.OnStartGame += OnServe;
    }

    /// <summary>A new serve: a replay still running ends, the old rally's snapshots go, and the simulation may step again.</summary>
    void OnServe()
    {
        goalScored = false;
        playBacking = false;
        shots.Clear();
        ShowView(false);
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
        return playBacking || playBackView.active;
    }

    public void HidePlayBackCamera()
    {
        ShowView(false);
    }

    void ShowView(bool show)
    {
        playBackView.SetActiveRecursively(show);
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
        if (!ball.gameObject.active)
        {
            return;
        }
        soundName = null;
        bool goal = Step(game, ball, dt);
        if (soundName != null)
        {
            PlaySound(soundName);
        }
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
        Vector3 wall = new Vector3(halfX - r, 0, halfZ - r);   // how far the puck's centre goes toward the walls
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
            Strike(down, 1, rest, r, wall, gateHalf, ref pos, ref v);
            Strike(up, 2, rest, r, wall, gateHalf, ref pos, ref v);

            if (Mathf.Abs(pos.x) > halfX - r)
            {
                Bounce(ref pos.x, ref v.x, halfX - r, pos.x < 0 ? "Wall_Left" : "Wall_Right");
            }
            if (Mathf.Abs(pos.x) < gateHalf)
            {
                // In front of a gate: past the end line is a goal.
                goal = Mathf.Abs(pos.z) > halfZ;
            }
            else if (Mathf.Abs(pos.z) > halfZ - r)
            {
                Bounce(ref pos.z, ref v.z, halfZ - r, pos.z < 0 ? "Wall_Down" : "Wall_Up");
            }
        }
        ball.transform.position = pos;
        ball.velocity = v;
        return goal;
    }

    /// <summary>
    /// Separates the puck from a paddle it overlaps and, when they close on each other, bounces it
    /// off the paddle with the paddle's own velocity added (id 1 the lower paddle, 2 the upper). A
    /// puck that the separation would push past a wall (wall.x across, wall.z beside the gates) slides
    /// along that wall instead, so that no wall puts it back against the paddle.
    /// </summary>
    void Strike(HandleBlock paddle, int id, float rest, float r, Vector3 wall, float gateHalf, ref Vector3 pos, ref Vector3 v)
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
        if (Mathf.Abs(at.x + nx * reach) > wall.x)
        {
            Slide(ref nx, ref nz, at.x, at.z, reach, wall.x, wall.z);
        }
        else if (Mathf.Abs(at.x + nx * reach) >= gateHalf && Mathf.Abs(at.z + nz * reach) > wall.z)
        {
            Slide(ref nz, ref nx, at.z, at.x, reach, wall.z, wall.x);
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
        if (-closing > SoundSpeed)
        {
            soundName = "fx_hit" + id;
        }
    }

    /// <summary>
    /// Turns a push-out direction (n across the wall at ±limit, along it; a and aAlong the paddle's
    /// centre) so that the puck ends against that wall at reach from the centre: on the side it was
    /// along the wall, unless the other wall (±otherLimit) leaves no room there, as in a corner.
    /// </summary>
    static void Slide(ref float n, ref float along, float a, float aAlong, float reach, float limit, float otherLimit)
    {
        n = ((n < 0 ? -limit : limit) - a) / reach;
        float side = Mathf.Sqrt(1 - n * n) * (along < 0 ? -1 : 1);
        along = Mathf.Abs(aAlong + side * reach) > otherLimit ? -side : side;
    }

    /// <summary>
    /// Keeps one coordinate of the puck within ±limit; moving outward, it bounces off that wall,
    /// which sounds and glows when hit hard enough.
    /// </summary>
    void Bounce(ref float p, ref float v, float limit, string wallName)
    {
        float wall = p < 0 ? -1 : 1;
        p = wall * limit;
        if (v * wall > 0)
        {
            if (v * wall > SoundSpeed)
            {
                soundName = "fx_hitwall";
                Border.GlowWall(wallName);
            }
            v = -v * WallBounce;
        }
    }

    void Record(Game game, Ball ball)
    {
        var shot = new SnapShot(game.GetHandle(false).transform.position, game.GetHandle(true).transform.position,
            ball.transform.position, 0);
        shot.soundName = soundName;
        shots.Add(shot);
        if (shots.Count > RecordSeconds * FrameRate)
        {
            shots.RemoveAt(0);
        }
    }

    /// <summary>One replayed frame: half a snapshot on, with the sound of each snapshot reached.</summary>
    void StepPlayBack()
    {
        playPos += PlayBackSpeed;
        int i = (int)playPos;
        if (i >= shots.Count - 1)
        {
            PlayBackOver();
            return;
        }
        if (i != playedIndex && shots[i].soundName != null)
        {
            PlaySound(shots[i].soundName);
        }
        playedIndex = i;
        Apply(SnapShot.Lerp(shots[i], shots[i + 1], playPos - i));
    }

    /// <summary>A frame's sound, live or replayed: a wall hit through SoundManager.HitWall.</summary>
    static void PlaySound(string name)
    {
        if (name == "fx_hitwall")
        {
            SoundManager.Instance.HitWall();
        }
        else
        {
            SoundManager.Instance.PlayEffect(name, false);
        }
    }

    void Apply(SnapShot shot)
    {
        Game game = Game.Instance;
        game.GetHandle(false).transform.position = shot.handlePos;
        game.GetHandle(true).transform.position = shot.aiPos;
        game.GetBall().transform.position = shot.ballPos;
    }
}
