/*
 * Moves to the next scene through an intermediate LoadingScene. Load stores the target build index
 * and fades into LoadingScene. There this component starts the async load, at once or after 3 s,
 * and fades its overlay in once the load is nearly done.
 */
using UnityEngine;
using System.Collections;

using UnityEngine.UI;

public class LevelLoader : MonoBehaviour 
{
	public static int indexToLoad = 0;
	public Image fadeToBlack;

	public bool delay;

	private AsyncOperation aSync;

	public static void Load(int currentSceneIndex) 
	{
		// The target is the next build index: Load(2) loads index 3.
		LevelLoader.indexToLoad = currentSceneIndex + 1;
		AutoFade.LoadLevel ("LoadingScene", 1f, 1f, Color.black);
	}

	void Start () 
	{
		if (!this.delay) 
		{
			// Loading starts only inside LoadingScene, which reads the static index set by Load.
			if (Application.loadedLevelName == "LoadingScene") 
			{
				this.aSync = Application.LoadLevelAsync (LevelLoader.indexToLoad);
			}
		} else {
			CoroutineManager.Core.startCoroutine(this.DelayLoad());
		}
	}

	IEnumerator DelayLoad()
	{
		yield return new WaitForSeconds(3.0f);
		if (Application.loadedLevelName == "LoadingScene") 
		{
			this.aSync = Application.LoadLevelAsync (LevelLoader.indexToLoad);
		}
	}
	
	void Update () 
	{
		// From 85% progress on, the overlay is lerped toward opaque while the new scene finishes
		// loading.
		if (aSync != null && aSync.progress >= 0.85f) 
		{
			this.fadeToBlack.color = Color.Lerp (this.fadeToBlack.color, new Color32 (255, 255, 255, 255), Time.deltaTime * 5.0f);
		}
	}
}
