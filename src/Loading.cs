/*
 * Loading scene that waits a while and then loads the scene that Load selected. Load stores the
 * target in the static type before opening this scene, and Awake maps it to a scene name. The
 * delay is 4 s on the first load and 0.5 s after that. The bar blends the elapsed share of that
 * delay with the real async progress.
 */
using UnityEngine;
using System.Collections;
using jalriNor.Unity;
using jalriNor.Sounds;

public class Loading : MonoBehaviour {
	public UISlider bar;

	public const int GOTO_GAME  = 2;
	public const int GOTO_MAIN  = 3;
	public const int GOTO_LEVEL = 4;
	public static int type = GOTO_MAIN;
	public static bool isFirstLoading = true;

	private AsyncOperation operation;
	private float time;
	private float timePercent;
	private float faketime = 4;

	public static void Load(int whereToGo) {
		type = whereToGo;
		Application.LoadLevelAsync ("Loading");
	}

	void Awake () {
		time = 0;
		bar.value=0f;
		Time.timeScale = 1;

		DoodlePlatform.HideFeatureview();

		switch (type) {
		case GOTO_GAME:
			LoadScene("Glow");
			break ;
		case GOTO_MAIN:
			DoodlePlatform.GetTime();
			LoadScene("UI");
			break ;
		case GOTO_LEVEL:
			LoadScene("Test");
			break;
		}
	}

	void Start() {
		Resources.UnloadUnusedAssets ();
		SoundManager.Instance.StopAllMusic();
	}

	void Update () {
	}

	public void LateUpdate () {
		if (operation == null) {
			time += Time.deltaTime;
			timePercent = time / faketime;
			if (timePercent > 1) {
				timePercent = 1;
			}
		}

		// Unity's async progress stops at 0.9 until activation, so dividing by 0.9 maps it to 0–1;
		// the bar takes the higher of this and the delay share, e.g. 2 s of a 4 s delay gives 0.5.
		bar.value = operation == null ? timePercent : Mathf.Max (timePercent, operation.progress / 0.9f);
		// The bar is capped at 0.953 and never shows as full.
		if ( bar.value > 0.953f ) {
			bar.value = 0.953f;
		}
	}

	private void LoadScene(string name) {
		StartCoroutine(LoadQiLai(name));

	}

	private IEnumerator LoadQiLai (string name) {
		faketime = isFirstLoading ? 4 : 0.5f;
		yield return new WaitForSeconds (faketime);
		// The flag is cleared after the first wait, so every later load uses the 0.5 s delay.
		isFirstLoading=false;
		operation = Application.LoadLevelAsync(name);
	}

}
