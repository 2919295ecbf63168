using UnityEngine;
using System.Collections;

/// <summary>
/// This script is the brain for boss Sekvenca 2 and it is attached on the boss itself.
/// Here we activate stalagmites and spawn portals. We transition from Sekvenca 1 to Sekvenca 2.
/// </summary>
public class BossFightSequence2 : MonoBehaviour {

	/// <summary>
	/// The GAF boss object.
	/// </summary>
	public GAF.Core.GAFMovieClip boss;
	/// <summary>
	/// Position of boss UP.
	/// </summary>
	public Transform positionUp;
	/// <summary>
	/// Position of boss DOWN.
	/// </summary>
	public Transform positionDown;
	/// <summary>
	/// Switch activator.
	/// </summary>
	public SwitchActivator swa;
	/// <summary>
	/// Arms transtiion. Only starts once.
	/// </summary>
	bool transitionOnce;
	/// <summary>
	/// First transition platform used to transition.
	/// </summary>
	public GameObject transitionPlatform1;
	/// <summary>
	/// Second transition platform used to transition.
	/// </summary>
	public GameObject transitionPlatform2;

	/// <summary>
	/// Portals invisible object enabling part 1.
	/// </summary>
	public GameObject portal1;
	/// <summary>
	/// Portals invisible object enabling part 2.
	/// </summary>
	public GameObject portal2;
	/// <summary>
	/// Parent of placeholder arrays, for PlayerChecker script.
	/// </summary>
	public GameObject sequence2Placeholders;
	/// <summary>
	/// Parent of placeholder arrays, for PlayerChecker script.
	/// </summary>
	public GameObject sequence2Placeholders2;
	/// <summary>
	/// An array for PlayerChecker script.
	/// </summary>
	BossFightPlayerChecker[] pc;
	/// <summary>
	/// An array for PlayerChecker script.
	/// </summary>
	BossFightPlayerChecker[] pc2;
	/// <summary>
	/// Parent of array for stalagmitePlayerChecker.
	/// </summary>
	public GameObject sequence2Stalagmites;
	/// <summary>
	/// Parent of array for stalagmitePlayerChecker.
	/// </summary>
	public GameObject sequence2Stalagmites2;
	/// <summary>
	/// An array for stalagmitePlayerChecker script.
	/// </summary>
	BossFightPlayerChecker[] stalagmitesPC;
	/// <summary>
	/// An array for stalagmitePlayerChecker script.
	/// </summary>
	BossFightPlayerChecker[] stalagmitesPC2;
	/// <summary>
	/// True when cinematic is over.
	/// </summary>
	public static bool continueFight;
	/// <summary>
	/// Only starts once.
	/// </summary>
	bool continueOnce;
	/// <summary>
	/// Fucking helpers for the spawn arms method coroutine, we need them to spawn arms every X rounds.
	/// </summary>
	bool shouldSpawnArms;

	CoroutineNode arms;
	/// <summary>
	/// How many times are the arms spawned. The same thing as in Sekvenca 1.
	/// </summary>
	int armRound;
	/// <summary>
	/// The earthquake only happends once. It is already numbered.
	/// </summary>
	bool earthquakeOnce;
	/// <summary>
	/// Earthquake particles.
	/// </summary>
	public ParticleSystem earthquakeParticles;
	/// <summary>
	/// True when stalagmites are spawned. Handles the spawning process.
	/// </summary>
	bool startedStalagmites, stalagmitesStartOnce;

	/// <summary>
	/// Portal object that is hidden during the transition.
	/// </summary>
	public GameObject portal;

	/// <summary>
	/// The earthquake timer so the earthquake does not last forever.
	/// </summary>
	float earthquakeTimer;

	/// <summary>
	/// True while the special attack is in progress.
	/// </summary>
	public bool special;
	/// <summary>
	/// Expects 3 children under each placeholder parent and 5 under each stalagmite parent.
	/// </summary>
	private void Start () {
		pc = new BossFightPlayerChecker[3];
		pc2 = new BossFightPlayerChecker[3];
		stalagmitesPC = new BossFightPlayerChecker[5];
		stalagmitesPC2 = new BossFightPlayerChecker[5];
		for (int i = 0; i < 3; i++) {
			pc [i] = sequence2Placeholders.transform.GetChild (i).GetComponent<BossFightPlayerChecker> ();
		}
		for (int i = 0; i < 3; i++) {
			pc2 [i] = sequence2Placeholders2.transform.GetChild (i).GetComponent<BossFightPlayerChecker> ();
		}
		for (int i = 0; i < 5; i++) {
			stalagmitesPC [i] = sequence2Stalagmites.transform.GetChild (i).GetComponent<BossFightPlayerChecker> ();
		}
		for (int i = 0; i < 5; i++) {
			stalagmitesPC2 [i] = sequence2Stalagmites2.transform.GetChild (i).GetComponent<BossFightPlayerChecker> ();
		}
	}

	void Update()
	{
		/// when first switch is activated, this happends.
		if (swa.activated && !transitionOnce) {
			portal.SetActive (false);
			transitionPlatform2.SetActive (true);
			PlayerBehaviour.canPlyMove = false;
			iTween.MoveBy (transitionPlatform2, iTween.Hash ("amount", new Vector3 (15f, 0f, 0f), "time", 8, "easetype", iTween.EaseType.easeInOutQuad));
			// StartSecondSequence runs when platform 1 finishes its 8 second, 15 unit slide, and
			// gives player control back.
			iTween.MoveBy (transitionPlatform1, iTween.Hash ("amount", new Vector3 (15f, 0f, 0f), "time", 8, "oncomplete", "StartSecondSequence", "oncompletetarget", gameObject, "easetype", iTween.EaseType.easeInOutQuad));
			transitionOnce = true;
		}
		/// when second switch is activated, this happends.
		/// prepares all the stuff so I can call the coroutine SpawnArms.
		if (continueFight && !continueOnce) {
			armRound = -1;
			shouldSpawnArms = true;
			// The loop restarts itself with new nodes, so arms holds only the first one.
			arms = CoroutineManager.Core.startCoroutine (SpawnArms ());
			continueOnce = true;
		}
		if (BossFightPortalBehaviour.shouldStartEarthquake && !earthquakeOnce) {
			// As in sequence 1, one GenerateStalagmites loop serves every earthquake; a second
			// loop would double the drop rate.
			shouldSpawnArms = false;
			BossFightPortalBehaviour.shouldStartEarthquake = false;
			GetComponent<EarthquakeScript> ().StartEarthquake ();
			earthquakeOnce = true;
			startedStalagmites = true;
			if (!stalagmitesStartOnce) {
				CoroutineManager.Core.startCoroutine (GenerateStalagmites ());
				stalagmitesStartOnce = true;
			}
			if (!GetComponent<AudioSource> ().isPlaying) {
				CoroutineManager.Core.startCoroutine (AudioAutoFade.FadeAudio (0.5f, "in", GetComponent<AudioSource> ()));
			}
			earthquakeParticles.Play ();
		}
		// Portals are re-enabled every frame while the earthquake lasts.
		if (startedStalagmites) {
			EnablePortals ();
			earthquakeTimer += Time.deltaTime;
		}
		// The earthquake ends after 10 seconds, which also ends the special state.
		if (earthquakeTimer >= 10f) {
			StopStalagmites ();
			earthquakeParticles.Stop ();
			earthquakeOnce = false;
			earthquakeTimer = 0f;
			special = false;
			if (GetComponent<AudioSource> ().isPlaying) {
				CoroutineManager.Core.startCoroutine (AudioAutoFade.FadeAudio (0.5f, "out", GetComponent<AudioSource> ()));
			}
			GetComponent<EarthquakeScript> ().shake = 0f;
		}
	}
	/// <summary>
	/// Stops the stalagmites and the earthquake effects, then arms start spawning again.
	/// </summary>
	public void StopStalagmites ()
	{
		CoroutineManager.Core.startCoroutine (AudioAutoFade.FadeAudio (0.5f, "out", GetComponent<AudioSource> ()));
		startedStalagmites = false;
		earthquakeParticles.Stop ();
		CoroutineManager.Core.startCoroutine (StartAgain ());
	}
	IEnumerator StartAgain()
	{
		yield return 0.8f;
		armRound = -1;
		shouldSpawnArms = true;
	}
	/// <summary>
	/// After the transition platforms have moved, the scene objects get enabled.
	/// </summary>
	public void StartSecondSequence()
	{
		portal.SetActive (true);
		Destroy (transitionPlatform1);
		PlayerBehaviour.canPlyMove = true;
	}
	/// <summary>
	/// This will move the boss down.
	/// </summary>
	public void MoveBossDown()
	{
		boss.setSequence ("Shift Side OUT", true);
		boss.setAnimationWrapMode (GAFInternal.Core.GAFWrapMode.kOnce);
		// BossRotationDown runs when Shift Side OUT stops; the boss cannot be harmed during that
		// clip.
		boss.on_stop_play += BossRotationDown;
		MotherfuckingBossBehaviour.canHarm = false;
	}
	/// <summary>
	/// This will rotate the boss once he is down.
	/// </summary>
	void BossRotationDown(GAFInternal.Core.IGAFMovieClip _clip)
	{
		boss.on_stop_play -= BossRotationDown;
		boss.setSequence ("Shift Side IN", true);
		boss.on_stop_play += SetIdleAnim;
		// rotation.x and .y are quaternion parts, not Euler angles; only the z of 180 flips the
		// boss onto the ceiling.
		boss.transform.rotation = Quaternion.Euler (new Vector3(boss.transform.rotation.x, boss.transform.rotation.y, 180f));
		boss.transform.localPosition = new Vector3 (1.59f, -7.24f, 5f);
		MotherfuckingBossBehaviour.canHarm = true;
	}
	/// <summary>
	/// This will rotate the boss once he is up.
	/// </summary>
	void BossRotationUp(GAFInternal.Core.IGAFMovieClip _clip)
	{
		boss.on_stop_play -= BossRotationUp;
		boss.setSequence ("Shift Side IN", true);
		boss.on_stop_play += SetIdleAnim;
		boss.transform.rotation = Quaternion.Euler (new Vector3(boss.transform.rotation.x, boss.transform.rotation.y, 0f));
		boss.transform.localPosition = new Vector3 (-5.629066f, 4.860001f, 5f);
		MotherfuckingBossBehaviour.canHarm = true;
	}
	/// <summary>
	/// This will move the boss up.
	/// </summary>
	public void MoveBossUp()
	{
		boss.setSequence ("Shift Side OUT", true);
		boss.setAnimationWrapMode (GAFInternal.Core.GAFWrapMode.kOnce);
		boss.on_stop_play += BossRotationUp;
		MotherfuckingBossBehaviour.canHarm = false;
	}
	/// <summary>
	/// Makes the idle animation loop playing.
	/// </summary>
	void SetIdleAnim (GAFInternal.Core.IGAFMovieClip _clip)
	{
		boss.setSequence ("Idle", true);
		boss.setAnimationWrapMode (GAFInternal.Core.GAFWrapMode.kLoop);
		// Both rotation handlers are removed here, whichever one is still subscribed, and this
		// handler too, so that the next shift's OUT clip does not end in Idle.
		boss.on_stop_play -= BossRotationUp;
		boss.on_stop_play -= BossRotationDown;
		boss.on_stop_play -= SetIdleAnim;
	}
	/// <summary>
	/// We can harm the boss again because he went to idle.
	/// Boss does not harm the player after he stops moving.
	/// </summary>
	public void CanHarmAgain()
	{
		MotherfuckingBossBehaviour.canHarm = true;
	}
	/// <summary>
	/// Just like in Sekvenca 1, this is sort-of a game manager.
	/// The arms are spawned in a regular key sort of way.
	/// After X rounds, a special attack begins.
	/// </summary>
	IEnumerator SpawnArms()
	{
		float time = UnityEngine.Random.Range (2.5f, 3f);
		yield return time;
		if (shouldSpawnArms) {
			int index = ChooseIndex ();
			armRound++;

			// Every 4th round (4, 8, 12 and so on) starts a special attack instead of an arm.
			if (armRound % 4 == 0 && armRound != 0) {
				special = true;
				shouldSpawnArms = false;
				boss.setSequence ("Special Attack", true);
				// Played once, then back to the looping Idle, as in sequence 1.
				boss.setAnimationWrapMode (GAFInternal.Core.GAFWrapMode.kOnce);
				boss.on_stop_play += SetIdleAnim;
				CoroutineManager.Core.startCoroutine (SpawnSpecial ());
				earthquakeOnce = false;
				BossFightPortalBehaviour.shouldStartEarthquake = false;
			} else {
				// At health 1 spawning moves to the second set of spots with gravity +1; otherwise
				// it uses the first set with -1.
				if (BossHealth.health != 1) {
					pc [index].SpawnPortal (false, -1);
				} else {
					pc2 [index].SpawnPortal (false, 1);
				}
			}
		}
		CoroutineManager.Core.startCoroutine (SpawnArms ());
	}
	/// <summary>
	/// This is a special attack.
	/// </summary>
	IEnumerator SpawnSpecial()
	{
		yield return 1f;
		for (int i = 0; i < 3; i++) {
			if (BossHealth.health != 1) {
				pc [i].SpawnPortal (true, -1);
			} else {
				pc2 [i].SpawnPortal (true, 1);
			}
		}
		EnablePortals ();
	}
	/// <summary>
	/// Enabling portals so the player can interact and fall down the screen.
	/// </summary>
	public void EnablePortals()
	{
		portal1.SetActive (true);
		portal2.SetActive (true);
	}
	/// <summary>
	/// Choosing an index in the placeholder's array.
	/// </summary>
	int ChooseIndex()
	{
		int randomInt = UnityEngine.Random.Range (0, 3);
		if (pc [randomInt].free) {
			return randomInt;
		} else {
			// The int Range(0, 1) always gives 0, so only the forward scan runs; the reverse one
			// would start at pc[3], which is past the end of the array.
			int rand = UnityEngine.Random.Range (0, 1);
			if (rand == 0) {
				for (int i = 0; i < 3; i++) {
					if (pc [i].free) {
						return i;
					}
				}
			} else {
				for (int i = 3; i > -1; i--) {
					if (pc [i].free) {
						return i;
					}
				}
			}
		}

		return 0;
	}
	/// <summary>
	/// This method starts spawning stalagmites for the special attack.
	/// </summary>
	IEnumerator GenerateStalagmites()
	{
		yield return 1.5f;
		if (startedStalagmites) {
			// Range(0, 5) gives 0 to 4, which covers both 5-element arrays.
			int index = UnityEngine.Random.Range (0, 5);
			if (BossHealth.health != 1) {
				stalagmitesPC [index].SpawnStalagmite (-1);
			} else {
				stalagmitesPC2 [index].SpawnStalagmite (1);
			}
		}
		CoroutineManager.Core.startCoroutine (GenerateStalagmites ());
	}
}
