/*
 * One recorded frame of the handle, AI and ball positions, plus a hit value and optional particle
 * data. Lerp blends the positions of two frames for playback.
 */
using UnityEngine;

public class SnapShot
{
    public Vector3 handlePos;
    public Vector3 aiPos;
    public Vector3 ballPos;
    public int hitHandle;

    public bool hasParticle;
    public bool particleType;
    public Vector3 particlePos;
    public Quaternion particleRotation;
    public float particleSpeed;
    public string soundName;
    public Color particleColor;

    public SnapShot(Vector3 handlePos, Vector3 aiPos, Vector3 ballPos, int hitHandle)
    {
        Set(handlePos, aiPos, ballPos, hitHandle);
    }

    public SnapShot()
        :this(Vector3.zero, Vector3.zero, Vector3.zero, 0)
    {
    }

    /// <summary>
    /// Lerp writes the three positions into this one shared instance and returns it, so each call
    /// overwrites the last result. Lerp never sets any of its other fields.
    /// </summary>
    private static SnapShot tmp = new SnapShot();

    public void SetParticle(bool type, Vector3 pos, Quaternion rotation, float speed, Color pColor)
    {
        hasParticle = true;
        particleType = type;
        particlePos = pos;
        particleRotation = rotation;
        particleSpeed = speed;
        particleColor = pColor;
    }

    internal void Set(Vector3 handlePos, Vector3 aiPos, Vector3 ballPos, int hitHandle)
    {
        this.handlePos = handlePos;
        this.aiPos = aiPos;
        this.ballPos = ballPos;
        this.hitHandle = hitHandle;
    }

    internal static SnapShot Lerp(SnapShot snap, SnapShot next, float p)
    {
        // For example, p of 0.5 gives the midpoints. p is passed straight to Vector3.Lerp, which
        // clamps it to the range 0 to 1.
        tmp.aiPos = Vector3.Lerp(snap.aiPos, next.aiPos, p);
        tmp.handlePos = Vector3.Lerp(snap.handlePos, next.handlePos, p);
        tmp.ballPos = Vector3.Lerp(snap.ballPos, next.ballPos, p);
        return tmp;

    }
}
