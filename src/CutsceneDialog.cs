/*
 * Queues cutscene subtitle sentences in a static list and drives their presentation: it fades the
 * text and its dark backdrop in and out, pulses a continue prompt and moves an optional hopeLight.
 * Callers add lines with SetSubtitles and then call StartTalking. Each line then passes through
 * WriteLine and ShowSpace, and on a key press through NextLine, until the list is empty. At that
 * point lastLine triggers the fade-out and the DestroyLine cleanup. Almost all state is static and
 * shared, and the per-frame methods of the scene instance act on those flags.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

[AddComponentMenu("Scripts/Global/Other/CutsceneDialog")]public class CutsceneDialog : MonoBehaviour 
{
	/// <summary>
	/// Counts the lines already advanced past. With three queued sentences it goes 0, 1, 2 and is
	/// set back to 0 by DestroyLine or StopTalking.
	/// </summary>
	public static int currentSentenceIndex = 0;
	private static bool useCollider = false;
	public GameObject hopeLight;
	static bool stopHopeLight = false;
	public Text subsTextObj;
	public Image backgroundObj;
	public Image spaceObj;
	static string currentSentence;


	/// <summary>
	/// Lets the hopeLight move in Update happen once per sentence; WriteLine clears it for each new
	/// line.
	/// </summary>
	static bool changeSentenceOnce = false;
	static bool startFadingIn = false;
	static bool startFadingOut = false;
	/// <summary>
	/// While true, the continue prompt fades in and pulses and the advance key is read. ShowSpace
	/// sets it and the key press clears it, so holding the key advances only one line.
	/// </summary>
	static bool fadeInSpace = false;
	/// <summary>
	/// A one-shot request that Update consumes: it starts the fade-out and DestroyLine, then clears
	/// itself.
	/// </summary>
	static bool lastLine = false;
	public static bool doneTalking = false;
	static bool spaceIn = false;
	static bool spaceOut = false;
	/// <summary>
	/// Read by WriteLine after its delay. The parameterless StartTalking leaves it as it is, so
	/// later lines keep the last value given.
	/// </summary>
	static bool shouldJump;

	/// <summary>
	/// Works as a FIFO queue: index 0 is always the sentence being shown, and NextLine removes it.
	/// </summary>
	public static List<string> sentences = new List <string> ();
	Vector3 smoothDampVec = Vector3.zero;

	/// <summary>
	/// Only appends; nothing appears until StartTalking is called.
	/// </summary>
	public static void SetSubtitles(string sentence) 
	{
		CutsceneDialog.sentences.Add(sentence);
	}

	/// <summary>
	/// Shows the first queued sentence, or requests the fade-out when the queue is empty. NextLine
	/// also calls this to advance.
	/// </summary>
	public static void StartTalking() 
	{
		CutsceneDialog.doneTalking = false;
		if (CutsceneDialog.sentences.Count != 0) 
		{
			CoroutineManager.Core.startCoroutine(CutsceneDialog.WriteLine(CutsceneDialog.sentences[0]));
		} else {
			CutsceneDialog.lastLine = true;
		}
	}

	/// <summary>
	/// shouldJump is assigned after the coroutine starts, but WriteLine waits 0.1 s before reading
	/// it, so the new value still applies to this line.
	/// </summary>
	public static void StartTalking(bool jumping) 
	{
		CutsceneDialog.doneTalking = false;
		if (CutsceneDialog.sentences.Count != 0) 
		{
			CoroutineManager.Core.startCoroutine(CutsceneDialog.WriteLine(CutsceneDialog.sentences[0]));
		} else {
			CutsceneDialog.lastLine = true;
		}

		CutsceneDialog.shouldJump = jumping;
	}

	/// <summary>
	/// Begins with the overlay fully transparent. StopTalking sets lastLine, so the first Update
	/// runs the fade-out path and DestroyLine, which sets doneTalking and restores jumping.
	/// </summary>
	void Start()
	{
		this.subsTextObj.enabled = true;
		this.backgroundObj.enabled = true;
		this.subsTextObj.color = new Color32(255, 255, 255, 0);
		this.backgroundObj.color = new Color32(0, 0, 0, 0);
		this.spaceObj.color = new Color32(255,255,255,0);

		CutsceneDialog.lastLine = false;

		CutsceneDialog.sentences.Clear ();
		CutsceneDialog.lastLine = true;
		CutsceneDialog.StopTalking ();
		CutsceneDialog.currentSentenceIndex = 0;
	}

	void Update()
	{
		if (CutsceneDialog.startFadingIn && !changeSentenceOnce) 
		{
			if (hopeLight != null) 
			{
				this.hopeLight.GetComponent<MoveUpDown>().move = true;
				this.hopeLight.GetComponent<MoveUpDown>().idle = false;
			}
			CutsceneDialog.changeSentenceOnce = true;
		}

		if (CutsceneDialog.fadeInSpace) 
		{
			// A Lerp with factor deltaTime*3 closes a fixed share of the remaining gap each frame:
			// about 5% at 60 fps, which is an eased rather than a linear fade.
			this.spaceObj.color = Color.Lerp(this.spaceObj.color, new Color32(255, 255, 255, 255), Time.deltaTime * 3.0f);
			if (!CutsceneDialog.stopHopeLight) 
			{
				if (hopeLight != null) 
				{
					this.hopeLight.GetComponent<MoveUpDown>().move = true;
					this.hopeLight.GetComponent<MoveUpDown>().idle = true;
				}
				CutsceneDialog.stopHopeLight = true;
			}
			if (Input.GetKey(KeyCode.E) || 
				Input.GetKey(KeyCode.JoystickButton2)) 
			{
				CoroutineManager.Core.StartCoroutine(CutsceneDialog.NextLine());
				CutsceneDialog.fadeInSpace = false;
			}
		} else {
			this.spaceObj.color = Color.Lerp(this.spaceObj.color, new Color32(255, 255, 255, 0), Time.deltaTime * 3.0f);
		}

		if (CutsceneDialog.lastLine) 
		{
			CutsceneDialog.startFadingOut = true;
			CutsceneDialog.startFadingIn = false;
			CutsceneDialog.fadeInSpace = false;
			CoroutineManager.Core.startCoroutine(this.DestroyLine());
			CutsceneDialog.lastLine = false;
		}
	}

	void FixedUpdate()
	{
		if (CutsceneDialog.fadeInSpace) 
		{
			this.spaceObj.color = Color.Lerp(this.spaceObj.color, new Color32(255, 255, 255, 255), Time.deltaTime * 3.0f);

			// Hysteresis: at scale 1.2 or more the prompt shrinks toward 0.8, at 1.0 or less it
			// grows toward 1.3, and in between it keeps its last direction, which gives a steady
			// pulse.
			if (this.spaceObj.rectTransform.localScale.x >= 1.2f) 
			{
				CutsceneDialog.spaceIn = true;
				CutsceneDialog.spaceOut = false;
			} else if (this.spaceObj.rectTransform.localScale.x <= 1.0f) {
				CutsceneDialog.spaceIn = false;
				CutsceneDialog.spaceOut = true;
			}
			if (CutsceneDialog.spaceIn) 
			{
				this.spaceObj.rectTransform.localScale = Vector3.SmoothDamp(this.spaceObj.rectTransform.localScale, new Vector3(0.8f, 0.8f, 0.8f), ref this.smoothDampVec, Time.deltaTime * 15.0f);
			} else if (CutsceneDialog.spaceOut) 
			{
				this.spaceObj.rectTransform.localScale = Vector3.SmoothDamp(this.spaceObj.rectTransform.localScale, new Vector3(1.3f, 1.3f, 1.3f), ref this.smoothDampVec, Time.deltaTime * 15.0f);
			}
		} else {
			this.spaceObj.color = Color.Lerp(this.spaceObj.color, new Color32(255, 255, 255, 0), Time.deltaTime * 3.0f);
		}

		if (CutsceneDialog.startFadingOut) 
		{
			this.backgroundObj.color = Color.Lerp(this.backgroundObj.color, new Color32 (0, 0, 0, 0), Time.deltaTime * 3.0f);
			this.subsTextObj.color = Color.Lerp(this.subsTextObj.color, new Color32 (255, 255, 255, 0), Time.deltaTime * 3.0f);
		}

		if (CutsceneDialog.startFadingIn) 
		{
			// The backdrop stops at alpha 165 of 255, so the scene stays partly visible behind the
			// text.
			this.backgroundObj.color = Color.Lerp(this.backgroundObj.color, new Color32 (0, 0, 0, 165), Time.deltaTime * 3.0f);
			this.subsTextObj.color = Color.Lerp(this.subsTextObj.color, new Color32 (255, 255, 255, 255), Time.deltaTime * 3.0f);
		}
	}

	/// <summary>
	/// The 0.1 s wait runs first, so every flag below changes only after that delay. The line then
	/// locks jumping as configured and starts the fade-in.
	/// </summary>
	static IEnumerator WriteLine(string sentence)
	{
		yield return new WaitForSeconds(0.1f);

		PlayerBehaviour.canJump = CutsceneDialog.shouldJump;
		PlayerBehaviourInterphaseI.canJump = false;
		CutsceneDialog.doneTalking = false;
		CutsceneDialog.changeSentenceOnce = false;
		CutsceneDialog.stopHopeLight = true;
		CutsceneDialog.currentSentence = sentence;
		
		CutsceneDialog.startFadingIn = true;
		CutsceneDialog.startFadingOut = false;
		CoroutineManager.Core.startCoroutine(CutsceneDialog.ShowSpace());
	}

	static IEnumerator ShowSpace() 
	{
		// Shows the prompt only if the line is still fading in, so a fade-out started during the
		// 0.4 s wait leaves it hidden.
		yield return new WaitForSeconds(0.4f);

		if (CutsceneDialog.startFadingIn) 
		{
			CutsceneDialog.fadeInSpace = true;
		}
	}

	static IEnumerator NextLine()
	{
		yield return new WaitForSeconds(0.1f);

		// Drops the sentence just shown. The index is bumped only when another sentence remains,
		// and StartTalking then shows it or, when the queue is empty, sets lastLine.
		CutsceneDialog.sentences.RemoveAt(0);
		
		if (CutsceneDialog.sentences.Count != 0) 
		{
			CutsceneDialog.currentSentenceIndex += 1;
		}
		
		CutsceneDialog.StartTalking();
	}

	/// <summary>
	/// Runs 0.5 s after the fade-out starts. It gives jumping back to both player types, marks the
	/// dialog done and clears the text and language lists.
	/// </summary>
	IEnumerator DestroyLine()
	{
		yield return new WaitForSeconds(0.5f);
		if (this.hopeLight != null) 
		{
			this.hopeLight.GetComponent<MoveUpDown>().move = true;
			this.hopeLight.GetComponent<MoveUpDown>().idle = true;
		}

		PlayerBehaviour.canJump = true;
		PlayerBehaviourInterphaseI.canJump = true;
		CutsceneDialog.doneTalking = true;
		this.subsTextObj.text = string.Empty;
		CutsceneDialog.currentSentenceIndex = 0;
		DialogChangeLanguage.ClearAllLists();
	}

	/// <summary>
	/// Empties the queue at once. The visible fade-out and cleanup happen on the next Update,
	/// because it only sets lastLine.
	/// </summary>
	static public void StopTalking()
	{
		CutsceneDialog.sentences.Clear();
		CutsceneDialog.lastLine = true;
		CutsceneDialog.currentSentenceIndex = 0;
		DialogChangeLanguage.ClearAllLists();
	}
}
