using UnityEngine;

/// <summary>
/// The main camera of the classic match. The scene places it at its post (straight above the
/// table); on start it swings there from over the lower player's end in IntroSeconds and then
/// tells Game that the camera is ready, before which no paddle moves. While Game looks around, a
/// finger's drag turns the camera around the table's centre (across: around the vertical axis,
/// up and down: tilts it over an end); NewPos puts it back at its post.
/// </summary>
public class CamraMove : MonoBehaviour
{
    const float IntroSeconds = 1f;
    const float IntroTilt = -50f;        // degrees, over the lower end
    const float DegreesPerPixel = 0.3f;
    const float MaxTilt = 60f;

    private Vector3 homePos;
    private Quaternion homeRot;
    private float introTime;
    private bool placed;
    private float turn, tilt;
    private Vector2 lastPos;

    void Start()
    {
        homePos = transform.position;
        homeRot = transform.rotation;
        Place(0, IntroTilt);
    }

    void Update()
    {
        if (placed)
        {
            return;
        }
        introTime += Time.deltaTime;
        float k = Mathf.Clamp(introTime / IntroSeconds, 0, 1);
        Place(0, IntroTilt * (1 - k));
        if (k >= 1)
        {
            placed = true;
            Game.Instance.CameraReady();
        }
    }

    public void LookAround(Vector2 screenPos, InputManager.MoveState moveState)
    {
        if (moveState != InputManager.MoveState.Start)
        {
            turn += (screenPos.x - lastPos.x) * DegreesPerPixel;
            tilt = Mathf.Clamp(tilt - (screenPos.y - lastPos.y) * DegreesPerPixel, -MaxTilt, MaxTilt);
            Place(turn, tilt);
        }
        lastPos = screenPos;
    }

    public void NewPos()
    {
        turn = tilt = 0;
        Place(0, 0);
    }

    /// <summary>The post turned by `turn` degrees around the vertical axis and tilted by `tilt`.</summary>
    void Place(float turn, float tilt)
    {
        Quaternion r = Quaternion.Euler(tilt, turn, 0);
        transform.position = r * homePos;
        transform.rotation = r * homeRot;
    }
}
