/*
 * Sound manager that plays music and effects only while the matching GameContext switch is on;
 * starting music stops all current music, so only one track plays.
 */
using UnityEngine;

public class SoundManager : jalriNor.Sounds.AbsSoundManager<SoundManager> {

	public override void Awake ()
	{
		base.Awake ();
		// The three hit sounds are warmed up at start.
		WarmUp("fx_hit1");
		WarmUp("fx_hit2");
		WarmUp("fx_hitwall");
	}

	public override void PlayMusic (string name)
	{
		if(jalriNor.Cs.Singleton<GameContext>.Instance.musicon) {
			StopAllMusic();
			base.PlayMusic (name);
		}
	}

	public override void PlayEffect (string name, bool restart = false)
	{
		if(jalriNor.Cs.Singleton<GameContext>.Instance.soundon) {
			base.PlayEffect (name, restart);
		}
	}

	public override void PlayEffect (string name, Vector3 position)
	{
		if(jalriNor.Cs.Singleton<GameContext>.Instance.soundon) {
			base.PlayEffect (name, position);
		}
	}

	internal void HitWall() {
		PlayEffect("fx_hitwall", Vector3.zero);
	}

}
