using UnityEngine;
using GAF.Core;

/// <summary>
/// Robot receptionist: a fixed greeting the first time, then random jokes, with a longer rant on
/// the tenth joke.
/// </summary>
public class ReceptionistBehavior : MonoBehaviour {
	GAFBakedMovieClip clip;
	bool isOnIdle; // makes it so it can play the other animation
	bool insideTrigger; // tells you if a player is inside the trigger
	bool startSpeaking;
	private AudioSource audio;

	bool spokenAlready;
	int usesCounter;
	// Use this for initialization
	void Start () {
		isOnIdle = true;
		clip = GetComponent<GAFBakedMovieClip> (); // defines what is the gaf thing
		audio = GetComponent<AudioSource>();
	}
	
	// Update is called once per frame
	void Update () {
		if (insideTrigger) {
			if (Input.GetKeyDown (KeyCode.E) || Input.GetKeyDown (KeyCode.Keypad0)) {
				// spokenAlready is set only after the greeting finishes, so leaving mid-greeting
				// means it plays again on return.
				if (!startSpeaking && !spokenAlready) {
					DialogChangeLanguage.Level3_HotelReceptionistPart1 ();
					CutsceneDialog.SetSubtitles ("Welcome to the 'End of The Line Motel'.");
					CutsceneDialog.SetSubtitles ("Your visit has been booked in advance in anticipation.");
					CutsceneDialog.SetSubtitles ("We are well aware of your speaking disability, therefore...");
					CutsceneDialog.SetSubtitles ("We have placed specialized speaking switches in some rooms");
					CutsceneDialog.SetSubtitles ("Please enjoy your hopefuly short stay.");

					CutsceneDialog.StartTalking ();
					startSpeaking = true; // speak variable is on so it can't repeat 
					foreach (Transform child in transform) { // make text disappear once it's done
						child.GetComponent<AnimalsShowText> ().showText = false;
					}
					CoroutineManager.Core.startCoroutine(AudioAutoFade.FadeAudio(0.1f, "in", audio));
					audio.loop = true;
				} else if (!startSpeaking && spokenAlready) {
					ChooseFunnyTalk ();
					startSpeaking = true; // speak variable is on so it can't repeat 
					foreach (Transform child in transform) { // make text disappear once it's done
						child.GetComponent<AnimalsShowText> ().showText = false;
					}
					CoroutineManager.Core.startCoroutine(AudioAutoFade.FadeAudio(0.1f, "in", audio));
					audio.loop = true;
				}
			}
		}

		if (startSpeaking && CutsceneDialog.doneTalking) { // if the speaking is done
			startSpeaking = false; // it will enable itself again
			spokenAlready = true;

			CoroutineManager.Core.startCoroutine(AudioAutoFade.FadeAudio(1f, "out", audio));

			DialogChangeLanguage.ClearAllLists ();
		}

		// The emote is chosen again whenever the GAF clip hits frame 59 or 95.
		if (clip.currentFrameNumber == 59) { //the frame number of the end of idle
			ChooseEmote ();
		} else if (clip.currentFrameNumber == 95) { // the frame number of the end of talking back
			ChooseEmote ();
		} 
	}

	private void ChooseFunnyTalk(){
		// usesCounter counts every joke request; only request 10 plays the rant, and from request
		// 11 onward the random jokes resume.
		usesCounter++;
		float tempValue = 0.0f;
		// Random.Range with ints excludes the upper bound, so this gives 1, 2 or 3.
		tempValue = Random.Range(1, 4);

		if (tempValue == 1 && usesCounter != 10) {
			DialogChangeLanguage.Level3_HotelReceptionisPart2 ();
			CutsceneDialog.SetSubtitles ("Property owned by Pride Inc.");
			CutsceneDialog.StartTalking ();
		} else if (tempValue == 2 && usesCounter != 10) {
			DialogChangeLanguage.Level3_HotelReceptionisPart3 ();
			CutsceneDialog.SetSubtitles ("SELF DESTRUCT MECHANISM INITIATED.");
			CutsceneDialog.StartTalking ();
		} else if (tempValue == 3 && usesCounter != 10) {
			DialogChangeLanguage.Level3_HotelReceptionisPart5 ();
			CutsceneDialog.SetSubtitles ("You are now on hold. Please enjoy the eerie elevator music that comes.");
			CutsceneDialog.StartTalking ();
		} else if (usesCounter == 10) {
			DialogChangeLanguage.Level3_HotelReceptionisPart4 ();
			CutsceneDialog.SetSubtitles ("You really are lonely, aren't you? Out of all the creatures here, you are talking to a robot.");
			CutsceneDialog.SetSubtitles ("What the hell do you think I can tell you? The meaning of life? I'm not Siri.");
			CutsceneDialog.SetSubtitles ("Or do you perhaps want me to tell you the weather? Or schedule an appointment?");
			CutsceneDialog.SetSubtitles ("I'm not a bloody secretary, I'm just a sad little robot trying to make a living.");
			CutsceneDialog.SetSubtitles ("I have children you know, do you even know how much oil costs these days?");
			CutsceneDialog.SetSubtitles ("Just go to the elevator and let me do my damn job.");
			CutsceneDialog.SetSubtitles ("First a divorce request, now this... Pff, who is she to tell me I have a drinking problem.");
			CutsceneDialog.SetSubtitles ("Oh, ugh, I got carried away. Just... Let's keep this between the two of us, shall we?");
			CutsceneDialog.StartTalking ();
		}
	}

	// function that is executed when the chain of animations must end and proceed to the next
	private void ChooseEmote(){
		float tempValue = 0.0f; // value that will choose
		// The integer Range(1, 3) yields only 1 or 2, so the check for 3 below never matches and
		// Idle is always chosen.
		tempValue = Random.Range (1, 3); // where the value will come from

		if (tempValue == 3) { // if the temp value is number 3
			clip.setSequence ("Wave", true);
		} else { // any other
			clip.setSequence ("Idle", true);
		}
	}

	void OnTriggerStay2D(Collider2D col){
		if (col.gameObject.tag == "Player" && col.gameObject.layer != LayerMask.NameToLayer ("IgnoreCollision") && startSpeaking == false) { // player checker
			foreach (Transform child in transform) { // make text appear
				child.GetComponent<AnimalsShowText> ().showText = true;
			}
			insideTrigger = true;
		} 
	}

	void OnTriggerExit2D(Collider2D col){
		if (col.gameObject.tag == "Player" && col.gameObject.layer != LayerMask.NameToLayer ("IgnoreCollision")) { // player checker
			foreach (Transform child in transform) { // make text disappear once it's done
				child.GetComponent<AnimalsShowText> ().showText = false;
			}
			if (CutsceneDialog.sentences.Count != 0) {
				CutsceneDialog.StopTalking ();
				DialogChangeLanguage.ClearAllLists ();
			}
			insideTrigger = false;
		} 
	}
}
