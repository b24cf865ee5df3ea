/*
 * An AbsUI panel with no members of its own; all of its behaviour comes from the base class.
 */
using UnityEngine;

using yX.Invoke;
using yX.Unity;
using jalriNor.Cs;
using yX.UI;

public class RateUI : AbsUI 
{

	
}
