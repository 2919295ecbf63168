using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// This script is the brain for boss Sekvenca 1 and it is attached on the boss itself.
/// Here we activate stalagmites and spawn portals.
/// </summary>
public class BossFightSequence1 : MonoBehaviour {

	/// <summary>
	/// The GAF boss object.
	/// Needed so we can play the intro animation and then go back to idle animation.
	/// </summary>
	public GAF.Core.GAFMovieClip boss;
	/// <summary>
	/// Platform that is falling down during intro animation.
	/// </summary>
	public GameObject leftPlatformDown;
	/// <summary>
	/// The right platform that is falling during the boss intro animation.
	/// </summary>
	public GameObject rightPlatformDown;
	/// <summary>
	/// Parent of placeholder arrays, for PlayerChecker script.
	/// </summary>
	public GameObject sequence1Placeholders;
	/// <summary>
	/// An array for PlayerChecker script.
	/// </summary>
	BossFightPlayerChecker[] pc;
	/// <summary>
	/// Parent of array for stalagmitePlayerChecker.
	/// </summary>
	public GameObject sequence1Stalagmites;
	/// <summary>
	/// An array for stalagmitePlayerChecker script.
	/// </summary>
	BossFightPlayerChecker[] stalagmitePc;
	/// <summary>
	/// Fucking helpers for the spawn arms method coroutine, we need them to spawn arms every X rounds.
	/// </summary>
	bool shouldSpawnArms;
	int armRound;
	bool startedStalagmites, earthquakeOnce;
	int middleStalagmiteCount;
	int lastStalagmite;
	public ParticleSystem earthquakeParticles;

	bool onceStart;
	float earhquakeTimer;
	bool stalagmitesStartOnce;
	public AudioSource evilLaugh;
	public AudioSource[] rezanje;

	/// <summary>
	/// Intro plays first, and StartFightCallback starts the fight once that clip stops; the checker
	/// arrays are filled here in the same frame, before any arm can spawn.
	/// </summary>
	private void Start () {
		boss.setSequence("Intro", true);
		boss.on_stop_play += StartFightCallback;
		pc = new BossFightPlayerChecker[5];
		stalagmitePc = new BossFightPlayerChecker[7];
		iTween.MoveBy (leftPlatformDown, iTween.Hash("amount", new Vector3(0f, -4f, 0f), "time", 3, "easetype", iTween.EaseType.easeInOutQuad));
		// Only the right tween carries the oncomplete, so DestroyPlatforms runs once, after 3
		// seconds, and removes both platforms together.
		iTween.MoveBy (rightPlatformDown, iTween.Hash ("amount", new Vector3 (0f, -4f, 0f), "time", 3, "easetype", iTween.EaseType.easeInOutQuad, "oncomplete", "DestroyPlatforms", "oncompletetarget", gameObject));
		leftPlatformDown.GetComponentInChildren<ConstantlyRotate> ().enabled = true;
		rightPlatformDown.GetComponentInChildren<ConstantlyRotate> ().enabled = true;
		// Expects at least 5 children under sequence1Placeholders, each with a
		// BossFightPlayerChecker; fewer children throws in GetChild.
		for (int i = 0; i < 5; i++) {
			pc [i] = sequence1Placeholders.transform.GetChild (i).GetComponent<BossFightPlayerChecker> ();
		}
		// Expects at least 7 children under sequence1Stalagmites, read in order as indices 0 to 6.
		for (int i = 0; i < 7; i++) {
			stalagmitePc [i] = sequence1Stalagmites.transform.GetChild (i).GetComponent<BossFightPlayerChecker> ();
		}
	}
	/// <summary>
	/// Callback for StartFight() method.
	/// It gets called when boss animation is done and the fight can start.
	/// </summary>
	void StartFightCallback(GAFInternal.Core.IGAFMovieClip _clip)
	{
		StartFight ();
		// Unsubscribing keeps later clip stops, like the end of Special Attack, from calling
		// StartFight again.
		boss.on_stop_play -= StartFightCallback;
	}
	/// <summary>
	/// Two platforms will be destroyed.
	/// </summary>
	public void DestroyPlatforms()
	{
		Destroy (leftPlatformDown);
		Destroy (rightPlatformDown);
	}
	/// <summary>
	/// This method starts the fight and starts spawning arms (SpawnArms method) with the CoroutineManager script.
	/// </summary>
	void StartFight()
	{
		// onceStart stops a second SpawnArms loop from starting if this is ever reached twice.
		if (!onceStart) {
			shouldSpawnArms = true;
			// Starting at -1 makes the first round 0, so round 0 never counts as a special round.
			armRound = -1;
			boss.setSequence ("Idle", true);
			boss.setAnimationWrapMode (GAFInternal.Core.GAFWrapMode.kLoop);
			CoroutineManager.Core.startCoroutine(SpawnArms());
			onceStart = true;
		}
	}
	void BackToIdleCallback(GAFInternal.Core.IGAFMovieClip _clip)
	{
		boss.setSequence ("Idle", true);
		boss.setAnimationWrapMode (GAFInternal.Core.GAFWrapMode.kLoop);
		boss.on_stop_play -= BackToIdleCallback;
	}
	/// <summary>
	/// Runs forever by restarting itself at the end; shouldSpawnArms only pauses spawning, it never
	/// ends the loop.
	/// </summary>
	IEnumerator SpawnArms()
	{
		float time = UnityEngine.Random.Range (1.5f, 2f);
		yield return time;
		// The index is chosen every round, even when nothing spawns.
		int index = ChooseIndex ();
		if (shouldSpawnArms) {
			armRound++;
			// Rounds 5, 10, 15 and so on are special; round 15 matches both 5 and 3 but goes here,
			// because this check comes first.
			if (armRound % 5 == 0 && armRound != 0) {
				print ("VRATITI OVDE NA 10");
				// Arms stay paused until StartAgain sets shouldSpawnArms back after the
				// earthquake.
				shouldSpawnArms = false;
				evilLaugh.Play ();
				boss.setSequence ("Special Attack", true);
				boss.setAnimationWrapMode (GAFInternal.Core.GAFWrapMode.kOnce);
				boss.on_stop_play += BackToIdleCallback;
				CoroutineManager.Core.startCoroutine(SpawnSpecial ());
				earthquakeOnce = false;
				// Clears any stale flag, so only a signal raised after this special can start the
				// next earthquake.
				BossFightPortalBehaviour.shouldStartEarthquake = false;
			} else if(armRound % 3 == 0) {
				// The int Range excludes its max, so this always picks rezanje[0].
				rezanje [UnityEngine.Random.Range (0, 1)].Play ();
				// Uses the first checker the player is in, and if that spot is taken it falls back
				// to the random free index.
				for (int i = 0; i < 5; i++) {
					if (pc [i].here) {
						if (pc [i].free) {
							pc [i].SpawnPortal (false, 1);
						} else {
							pc [index].SpawnPortal (false, 1);
						}
						break;
					}
				}
			} else {
				pc [index].SpawnPortal (false, 1);
			}
		}
		CoroutineManager.Core.startCoroutine (SpawnArms ());
	}
	IEnumerator SpawnSpecial()
	{
		yield return 1.5f;
		// Range(0, 4) gives 0 to 3, so one of the first four spots is left empty and spot 4 always
		// gets a portal.
		int randomNot = UnityEngine.Random.Range (0, 4);
		for (int i = 0; i < 5; i++) {
			if (i != randomNot) {
				pc [i].SpawnPortal (true, 1);
			}
		}
	}
	/// <summary>
	/// Tries a random spot from 0 to 3, then scans from index 0 for a free one; the int Range(0, 1)
	/// always gives 0, so the reverse scan never runs. If nothing is free it returns 0.
	/// </summary>
	int ChooseIndex()
	{
		int randomInt = UnityEngine.Random.Range (0, 4);
		if (pc [randomInt].free) {
			return randomInt;
		} else {
			int rand = UnityEngine.Random.Range (0, 1);
			if (rand == 0) {
				for (int i = 0; i < 5; i++) {
					if (pc [i].free) {
						return i;
					}
				}
			} else {
				for (int i = 4; i > -1; i--) {
					if (pc [i].free) {
						return i;
					}
				}
			}
		}
		return 0;
	}
	int ChooseIntexStalagmite()
	{
		// Range(0, 6) gives 0 to 5, and no pick below reaches 6 either, so index 6 is never chosen.
		int index = UnityEngine.Random.Range (0, 6);
		if (index == 2 || index == 3 || index == 4) {
			middleStalagmiteCount++;
		}

		// After more than two middle picks in one earthquake, Range(0, 1) always gives 0, so the
		// index is forced to 0.
		if (middleStalagmiteCount > 2) {
			int rand = UnityEngine.Random.Range (0, 1);
			if (rand == 0) {
				index = UnityEngine.Random.Range (0, 1);
			} else {
				index = UnityEngine.Random.Range (5, 6);
			}
		}
		// A repeat of the last index is replaced by a fresh random index from 0 to 5.
		if (lastStalagmite != index) {
			lastStalagmite = index;
			return index;
		} else {
			index = UnityEngine.Random.Range (0, 6);
			return index;
		}
	}
	/// <summary>
	/// Started only once, guarded by stalagmitesStartOnce, and keeps restarting itself;
	/// startedStalagmites decides whether anything drops.
	/// </summary>
	IEnumerator GenerateStalagmites()
	{
		yield return 1.5f;
		if(startedStalagmites) {
			int index = ChooseIntexStalagmite ();
			stalagmitePc [index].SpawnStalagmite (1);
		}
		CoroutineManager.Core.startCoroutine (GenerateStalagmites ());
	}

	/// <summary>
	/// Once we receive shake signal in BossFightportalBehaviour we call it here and start our earthquake.
	/// After a while the earthquake is stopped again.
	/// </summary>
	void Update()
	{
		// The static flag is cleared at once, so one signal starts only one earthquake.
		if (BossFightPortalBehaviour.shouldStartEarthquake && !earthquakeOnce) {
			BossFightPortalBehaviour.shouldStartEarthquake = false;
			GetComponent<EarthquakeScript> ().StartEarthquake ();
			earthquakeOnce = true;
			startedStalagmites = true;
			middleStalagmiteCount = 0;
			// A second GenerateStalagmites loop would double the drop rate.
			if (!stalagmitesStartOnce) {
				CoroutineManager.Core.startCoroutine (GenerateStalagmites ());
				stalagmitesStartOnce = true;
			}

			if (!GetComponent<AudioSource> ().isPlaying) {
				CoroutineManager.Core.startCoroutine (AudioAutoFade.FadeAudio (0.5f, "in", GetComponent<AudioSource> ()));
			}
			earthquakeParticles.Play ();
		}
		// The timer only counts while stalagmites drop; after 8 seconds everything is stopped and
		// reset.
		if (startedStalagmites) {
			earhquakeTimer += Time.deltaTime;
		}
		if (earhquakeTimer >= 8f) {
			StopStalagmites ();
			earthquakeParticles.Stop ();
			earthquakeOnce = false;
			earhquakeTimer = 0f;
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
		middleStalagmiteCount = 0;
		earthquakeParticles.Stop ();
		CoroutineManager.Core.startCoroutine (StartAgain ());
	}
	IEnumerator StartAgain()
	{
		yield return 2f;
		armRound = -1;
		shouldSpawnArms = true;
	}
	/// <summary>
	/// Stops every coroutine on the shared CoroutineManager, not only the ones started by this
	/// script.
	/// </summary>
	void OnDisable()
	{
		CoroutineManager.Core.stopAllCoroutines ();
		StopStalagmites ();
		earthquakeParticles.Stop ();
		GetComponent<EarthquakeScript> ().shake = 0f;
		shouldSpawnArms = false;
	}
}
