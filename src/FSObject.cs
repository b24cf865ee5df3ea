using UnityEngine;
using FarseerPhysics.Dynamics;

/// <summary>
/// Base of the level's objects that live in the Farseer world. body is the Farseer body of the
/// object's FSBodyComponent; a subclass takes it once the component is there.
/// </summary>
public class FSObject : MonoBehaviour {

	protected Body body;
}
