using UnityEngine;
using Steamworks;
using UnityEngine.UI;

/// <summary>
/// Runs the three yes/no questions and the closing speech; any "Yes" answer stores failedTests = 1
/// in PlayerPrefs, which later picks the bad or good ending.
/// </summary>
public class PrideTest : MonoBehaviour {
	bool startSpeaking /* has started */, insideTrigger /* is inside the trigger */;
	AudioSource audio; // the audio this object has
	public SwitchActivator leftSwitch, // the left switch
		rightSwitch; // the right switch
	bool onlyOnce; // is only played once
	public GameObject leftText, rightText; // create the GameObject for the left, and right
	bool finalText; // every part is one text, not all of them at once
	int dialogueCounter; // counts how much dialogue happened

	public bool finalTextOnlyOnce;
	public GameObject door;
	// Use this for initialization
	void Start () {
		leftSwitch.canUseSwitch = false; // text can't use the switch
		rightSwitch.canUseSwitch = false; // text can't use the switch
		leftText.SetActive (false); // The left text is off
		rightText.SetActive (false); // The right text is off 
		dialogueCounter = 0; // the dialogue counter starts at 0

		rightText.GetComponent<TextMesh>().text = "Yes"; // the text will say this
		leftText.GetComponent<TextMesh>().text = "No"; // the text will say this too

		audio = GetComponent<AudioSource>();
	}

	// Update is called once per frame
	void Update () {
		// The answer switches and their labels show only once the first speech has begun and the
		// current dialogue has finished, so the player can't answer mid-sentence.
		if (CutsceneDialog.doneTalking && dialogueCounter > 0) { // the dialogue is done and counter hasn't stop
			leftSwitch.canUseSwitch = true; // the text can finally use both
			rightSwitch.canUseSwitch = true; // the text can finally use both
			leftText.SetActive (true); // The left text is on
			rightText.SetActive (true); // The right text is on 
		} else {
			leftSwitch.canUseSwitch = false; // The text can't use both
			rightSwitch.canUseSwitch = false; // The text can't use both
			leftText.SetActive (false); // the left text is off
			rightText.SetActive (false); // the right text is off 
		}

		// Answering "Yes" (right switch) to any of the three questions marks the tests as failed.
		// The flag is only ever set to 1 here, never reset, so one "Yes" is enough.
		if (dialogueCounter == 3 && rightSwitch.activated) {
			PlayerPrefs.SetInt ("failedTests", 1);
		} else if (dialogueCounter == 1 && rightSwitch.activated) {
			PlayerPrefs.SetInt ("failedTests", 1);
		} else if (dialogueCounter == 2 && rightSwitch.activated) {
			PlayerPrefs.SetInt ("failedTests", 1);
		}

		if (insideTrigger) {
			if (Input.GetKeyDown (KeyCode.E) || Input.GetKeyDown (KeyCode.Keypad0)) {
				// The E or keypad 0 prompt only starts the first speech; later questions are
				// driven by the switches below.
				if (dialogueCounter == 0 && startSpeaking == false) { // if the dialogue hasn't started
					CutsceneDialog.SetSubtitles ("Welcome Elin, I've been expecting you. The others must have told you about me."); 
					CutsceneDialog.SetSubtitles ("I've been wanting to meet you ever since you stepped foot here.");
					CutsceneDialog.SetSubtitles ("I've heard all about your so called achievements. You're not as weak as I thought.");
					CutsceneDialog.SetSubtitles ("I just want to talk, actually, I have a few questions for you, and I want you to answer honestly.");
					CutsceneDialog.SetSubtitles ("Alright, honestly, do you think you are stronger than everyone here?");
					DialogChangeLanguage.Level3_HotelPridePart1 ();
					// StartTalking gets true here and for the questions, but not for the closing
					// speeches.
					CutsceneDialog.StartTalking (true); // talking starts
					CoroutineManager.Core.startCoroutine(AudioAutoFade.FadeAudio(0.1f, "in", audio));
					startSpeaking = true; // speak variable is on so it can't repeat
					foreach (Transform child in transform) { // make text disappear once it's done
						child.GetComponent<AnimalsShowText> ().showText = false;
					}
					// Counter becomes 1, so the next switch press asks question two.
					dialogueCounter++;
					audio.Play();
					audio.loop = true;
				}
			}
		}

		// Runs once per finished speech; it re-enables the answer switches until the closing
		// speech has been queued.
		if (startSpeaking && CutsceneDialog.doneTalking) { // if the speaking is done
			startSpeaking = false; // it will enable itself again
			if (finalTextOnlyOnce == false) {
				leftSwitch.canUseSwitch = true;
				rightSwitch.canUseSwitch = true;
				leftText.SetActive (true); // The left text is on
				rightText.SetActive (true); // The right text is on 
			}

			CoroutineManager.Core.startCoroutine(AudioAutoFade.FadeAudio(1f, "out", audio));

			DialogChangeLanguage.ClearAllLists ();
		}

		// The && binds tighter than ||, so this reads as left OR (right AND not speaking).
		if (leftSwitch.activated || rightSwitch.activated && startSpeaking == false) {
			leftSwitch.canUseSwitch = false; // text can't use both again
			rightSwitch.canUseSwitch = false; // text can't use both again
			// Both switches are cleared so one press counts as one answer and isn't read again on
			// the next frame.
			leftSwitch.activated = false; // non are active
			rightSwitch.activated = false; // non are active
			// Counter 1 -> 2 -> 3 -> 4 as each answer comes in; counter 4 triggers the closing
			// speech below.
			if (dialogueCounter == 1 && startSpeaking == false) { // if the dialogue hasn't started
				CutsceneDialog.SetSubtitles ("Interesting, next question."); // the text it says 
				CutsceneDialog.SetSubtitles ("You've outsmarted all of the traps set in place by the one who came before, beaten everything thrown at you.");
				CutsceneDialog.SetSubtitles ("Don't you think you are more clever than your friend whom you are trying to save?");
				DialogChangeLanguage.Level3_HotelPridePart2 ();
				CutsceneDialog.StartTalking(true); // talking starts
				CoroutineManager.Core.startCoroutine(AudioAutoFade.FadeAudio(0.1f, "in", audio));
				dialogueCounter++;
			} else if (dialogueCounter == 2 && startSpeaking == false) { // if the dialogue hasn't started
				CutsceneDialog.SetSubtitles ("Hmph, okay.");
				CutsceneDialog.SetSubtitles ("Don't you think you deserve this world and all of it's riches after all you have been through?");
				DialogChangeLanguage.Level3_HotelPridePart3 ();
				CutsceneDialog.StartTalking (true); // talking starts
				CoroutineManager.Core.startCoroutine(AudioAutoFade.FadeAudio(0.1f, "in", audio));
				dialogueCounter++;
			} else if (dialogueCounter == 3 && startSpeaking == false) {
				CutsceneDialog.SetSubtitles ("Alright.");
				DialogChangeLanguage.Level3_HotelPridePart4 ();
				CoroutineManager.Core.startCoroutine(AudioAutoFade.FadeAudio(0.1f, "in", audio));
				CutsceneDialog.StartTalking (true); // talking starts
				dialogueCounter++;
			}
			// Set even when no branch matched, so the next "speech done" check resets it and fades
			// the audio.
			startSpeaking = true;
		}

		// Runs once, when counter is above 3; finalTextOnlyOnce stops the closing speech from
		// being queued every frame.
		if (!finalTextOnlyOnce && dialogueCounter > 3) {
			// failedTests equal to 1 means at least one "Yes" was given, so this is the bad-ending
			// speech.
			if (PlayerPrefs.GetInt ("failedTests") == 1) {
				CutsceneDialog.SetSubtitles ("Ha-ha-ha-ha...");
				CutsceneDialog.SetSubtitles ("You thought you were so pure.");
				CutsceneDialog.SetSubtitles ("You’ve succumbed to the sins of the world. The final test.");
				CutsceneDialog.SetSubtitles ("You’re just as dirty and corrupted as the rest of us, you will never save your friend.");
				CutsceneDialog.SetSubtitles ("Do you even know what’s going on?");
				CutsceneDialog.SetSubtitles ("Have you even thought about it or have you just mindlessly listened to the orders everyone spat at you?");
				CutsceneDialog.SetSubtitles ("Well, why don’t I tell you where you are. Welcome to… Your soul.");
				CutsceneDialog.SetSubtitles ("Well, your friend’s technically, but you are a big part of it. A lost one at that.");
				CutsceneDialog.SetSubtitles ("What do you think, why is it you are the only creature in this world that still glows with warmth and hope?");
				CutsceneDialog.SetSubtitles ("You are something that was thought to be lost, you are purity, you are his childhood.");
				CutsceneDialog.SetSubtitles ("Has that idea even come to you? Ever?");
				CutsceneDialog.SetSubtitles ("That big dark creature? It is a creation of your friend’s, one that was taking over.");
				CutsceneDialog.SetSubtitles ("He was his darkness, he was the exact opposite of you and the light of hope that has guided you until death.");
				CutsceneDialog.SetSubtitles ("What do you think will happen now that none of that exists?");
				CutsceneDialog.SetSubtitles ("This world is unbalanced now, and it will crumble along with all of us in it.");
				CutsceneDialog.SetSubtitles ("My name is pride, and on the floors below me are my children, for we are the deadly sins.");
				CutsceneDialog.SetSubtitles ("You have succumbed to us. And thus you have failed by default.");
				CutsceneDialog.SetSubtitles ("You are not pure enough to save your friend. And you never will be.");
				CutsceneDialog.SetSubtitles ("I’ll give you an option, on the left, is a fire that you created kept by your friend in hope you’d return one day.");
				CutsceneDialog.SetSubtitles ("It is also the only thing that can destroy you. I ask of you to jump into it, sacrifice yourself and restore balance to the world.");
				CutsceneDialog.SetSubtitles ("But this also means your journey ends there.");
				CutsceneDialog.SetSubtitles ("And on the right, a path that will guide you to your friend. But, once you step foot on the ground, the world will begin to shatter.");
				CutsceneDialog.SetSubtitles ("If you can’t do it, as the tests have shown, your friend will finally become Soulless until his own demise.");
				CutsceneDialog.SetSubtitles ("Choose now, Elin.");
				DialogChangeLanguage.Level3_HotelPridePart5 ();
				CutsceneDialog.StartTalking (); // talking starts

				CoroutineManager.Core.startCoroutine(AudioAutoFade.FadeAudio(0.1f, "in", audio));
			} else {
				CutsceneDialog.SetSubtitles ("Congratulations, Elin. You've outsmarted even me.");
				CutsceneDialog.SetSubtitles ("I'll assume you want to know what is going on.");
				CutsceneDialog.SetSubtitles ("Well, why don’t I tell you where you are. Welcome to… Your soul.");
				CutsceneDialog.SetSubtitles ("Well, your friend’s technically, but you are a big part of it. A lost one at that.");
				CutsceneDialog.SetSubtitles ("What do you think, why is it you are the only creature in this world that still glows with warmth and hope?");
				CutsceneDialog.SetSubtitles ("You are something that was thought to be lost, you are purity, you are his childhood.");
				CutsceneDialog.SetSubtitles ("Has that idea even come to you? That this is something more than just a hero's journey?");
				CutsceneDialog.SetSubtitles ("That big dark creature? It is a creation of your friend’s, one that was taking over.");
				CutsceneDialog.SetSubtitles ("He was his darkness, he was the exact opposite of you and the light of hope that has guided you until death.");
				CutsceneDialog.SetSubtitles ("My name is pride, and on the floors below me are my children, for we are the deadly sins.");
				CutsceneDialog.SetSubtitles ("We've tried to trick you at every turn, but you do indeed seem pure enough.");
				CutsceneDialog.SetSubtitles ("Proceed to the right, and whatever you do, do not jump into that fire. It will destroy you.");
				CutsceneDialog.SetSubtitles ("Hurry, Elin. You might just actually be able to save your friend, or at least we all hope so.");
				DialogChangeLanguage.Level3_HotelPridePart6 ();
				CutsceneDialog.StartTalking (); // talking starts

				CoroutineManager.Core.startCoroutine(AudioAutoFade.FadeAudio(0.1f, "in", audio));
			}
			finalTextOnlyOnce = true;
			leftSwitch.canUseSwitch = false;
			rightSwitch.canUseSwitch = false;
			leftText.SetActive (false); // the left text is off
			rightText.SetActive (false); // the right text is off 
			// The door rises 1.2 units over 2 seconds.
			iTween.MoveBy(door, new Vector3(0.0f, 1.2f, 0.0f), 2.0f); // open the door
		}

		// Once the closing dialogue is done, the door rises 1.2 units more; counter 5 marks that
		// move as made, so it isn't queued again on later frames.
		if (dialogueCounter == 4 && CutsceneDialog.doneTalking) { // if dialogue is done and counter hasn't stop
			iTween.MoveBy(door, new Vector3(0.0f, 1.2f, 0.0f), 2.0f); // open the door
			dialogueCounter++;
		}
	}

	void OnTriggerStay2D(Collider2D col){
		// The prompt only shows while no speech is running. onlyOnce is never set to true here, so
		// it doesn't block this.
		if (col.gameObject.tag == "Player" && col.gameObject.layer != LayerMask.NameToLayer ("IgnoreCollision") && startSpeaking == false && !onlyOnce) { // player checker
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
			// Walking away mid-speech cuts the dialogue and clears the language lists, so nothing
			// stays queued for the next speaker.
			if (CutsceneDialog.sentences.Count != 0) {
				CutsceneDialog.StopTalking ();
				DialogChangeLanguage.ClearAllLists ();
			}

			CoroutineManager.Core.startCoroutine(AudioAutoFade.FadeAudio(1f, "out", audio));

			insideTrigger = false;
		}
	}
}
