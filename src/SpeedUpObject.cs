using UnityEngine;
using yX.Unity;
using jalriNor.Cs;
using FarseerPhysics.Dynamics;
public class SpeedUpObject : FSObject
{
    // Use this for initialization
    public SpeedUpObject()
    {
    }

    private void Awake()
    {

    }

    private void Start()
    {
        body = GetComponent<FSBodyComponent>().PhysicsBody;
        // A sensor reports overlaps but gives the ball no collision response.
        body.IsSensor = true;     
    }
	
	// Update is called once per frame
	void Update () {
	
	}
}
