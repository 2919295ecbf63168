/*
 * Drives the game's dialogue and localisation scripts through the test host. Each test builds a
 * subtitle box, a player body or talking characters, then steps the simulation with Run, Tap and
 * Pull and reads back the shown text, prompts, sounds and saved prefs. Talks go through the static
 * CutsceneDialog queue: SetSubtitles, StartTalking, sentences and doneTalking. The language comes
 * from the "Language" player pref, which the scripts read while running. The helpers work as a
 * chain: Npc builds a speaker, Talk starts a talk with E, Lines steps it line by line, and
 * CheckTalk compares the queued lines with the chosen language's list. Tests that loop over
 * languages call Simulation.Reset before rebuilding the box and actors for each pass.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Area D: dialogue and localisation.
public class DialogueTests : Host
{
	// D.1: the subtitle box shows the queued talk line by line in the chosen language.
	[Fact]
	public void SubtitleBoxShowsEachLineInTheChosenLanguageThenEnds()
	{
		CutsceneDialog box = Subtitles();
		Run(1f);
		// Level1_HopeLightTalk2 is called before the three English lines are queued, and the test
		// later expects German lines for these same English ones, so this call is what ties the
		// talk to its translations.
		DialogChangeLanguage.Level1_HopeLightTalk2();
		CutsceneDialog.SetSubtitles("Beautiful, caring world, right?");
		CutsceneDialog.SetSubtitles("But don't be fooled, danger lies ahead!");
		CutsceneDialog.SetSubtitles("You'll need your wings for this journey.");
		CutsceneDialog.StartTalking();
		Run(0.3f);
		// 0.3 s after StartTalking the first line already shows, while the continue prompt
		// (spaceObj) is still fully transparent.
		Assert.Equal("Beautiful, caring world, right?", box.subsTextObj.text);
		Assert.Equal(0f, box.spaceObj.color.a, 2);
		// max tracks the largest prompt scale seen. lowAfterMax starts at 2, above any expected
		// scale, and only takes values once max has reached 1.2, so it records the smallest scale
		// after the first peak. A pulse needs both a rise to 1.2 and a fall back to 1.0 or below
		// within the 150 steps.
		float max = 0, lowAfterMax = 2;
		for (int i = 0; i < 150; i++)
		{
			Simulation.Step();
			float s = box.spaceObj.rectTransform.localScale.x;
			max = Math.Max(max, s);
			if (max >= 1.2f) lowAfterMax = Math.Min(lowAfterMax, s);
		}
		Assert.True(max >= 1.2f && lowAfterMax <= 1.0f, "the prompt pulses");
		Assert.True(box.spaceObj.color.a > 0.9f);
		// By then the prompt is visible and the backdrop sits at an alpha of 165 out of 255, about
		// 0.65, checked to two decimals.
		Assert.Equal(165f / 255, box.backgroundObj.color.a, 2);

		Tap(KeyCode.E);
		Run(0.8f);
		Assert.Equal("But don't be fooled, danger lies ahead!", box.subsTextObj.text);
		// Switching the pref mid-talk is expected to redraw the current line in German after a
		// single step, without pressing E again.
		PlayerPrefs.SetString("Language", "German");
		Simulation.Step();
		Assert.Equal("Aber lass dich nicht täuschen, Gefahr ist im Verzug!", box.subsTextObj.text);

		// Console output is captured to read the message printed for an unknown language. The old
		// writer is put back before the asserts, so a failing assert leaves the console as it was.
		StringWriter output = new StringWriter();
		TextWriter console = Console.Out;
		Console.SetOut(output);
		PlayerPrefs.SetString("Language", "Klingon");
		Run(0.1f);
		Console.SetOut(console);
		Assert.Contains("Problem with language selection", output.ToString());
		// The unknown language leaves the last good German text on screen. German is then restored
		// so the rest of the talk keeps going in German.
		Assert.Equal("Aber lass dich nicht täuschen, Gefahr ist im Verzug!", box.subsTextObj.text);
		PlayerPrefs.SetString("Language", "German");

		Tap(KeyCode.E);
		Run(0.8f);
		Assert.Equal("Du brauchst deine Flügel für dieses Abenteuer.", box.subsTextObj.text);
		// canJump is cleared here so the next asserts show that finishing the talk sets it back to
		// true.
		PlayerBehaviour.canJump = false;
		Tap(KeyCode.E);
		Run(1f);
		Assert.True(CutsceneDialog.doneTalking);
		Assert.True(PlayerBehaviour.canJump);
		// After the last E the queue is empty and doneTalking is set. The shown text is expected
		// to be cleared only after a further 0.5 s.
		Assert.Empty(CutsceneDialog.sentences);
		Run(0.5f);
		Assert.Equal("", box.subsTextObj.text);
		Assert.Empty(Simulation.Errors);
	}

	// A talking character at 0: a trigger with its GAF clip, voice and two prompts.
	static GameObject Npc(Type script, params object[] sequences)
	{
		// The trigger is 4 wide and 2 high around the origin, so a player at x 0 is in range and
		// one at x 10 is not. sequences go to Clip as triples of name, first frame and last frame,
		// and play in a loop starting on Idle.
		GameObject npc = Trigger(script.Name, Vector3.zero, new Vector2(4, 2));
		Clip<GAF.Core.GAFBakedMovieClip>(npc, sequences).wrapMode = GAFInternal.Core.GAFWrapMode.Loop;
		npc.GetComponent<GAF.Core.GAFBakedMovieClip>().setSequence("Idle", true);
		npc.AddComponent<AudioSource>();
		npc.AddComponent<SetAudioVolumeFromOptions>();
		// Child order matters: PressE is child 0 and Name is child 1, which is the one Prompt
		// reads.
		Child(npc, "PressE", new Vector3(0, 1, 0), typeof(AnimalsShowText));
		Child(npc, "Name", new Vector3(0, 1.5f, 0), typeof(AnimalsShowText));
		// The talk script is added last, after the clip, the audio source and both prompt children
		// exist.
		npc.AddComponent(script);
		return npc;
	}

	// Presses E to start a talk and steps every line; returns the lines shown.
	static List<string> Talk(CutsceneDialog box)
	{
		Tap(KeyCode.E);
		return Lines(box);
	}

	// Steps every line of the talk under way; returns the lines shown.
	static List<string> Lines(CutsceneDialog box)
	{
		List<string> shown = new List<string>();
		// At most 60 lines are read. Each pass waits 0.8 s for the line to show, stops without
		// recording if that wait ended the talk, records the text, then presses E for the next
		// line. A talk that is already done gives an empty list.
		for (int i = 0; i < 60 && !CutsceneDialog.doneTalking; i++)
		{
			Run(0.8f);
			if (CutsceneDialog.doneTalking) break;
			shown.Add(box.subsTextObj.text);
			Tap(KeyCode.E);
		}
		return shown;
	}

	/// <summary>
	/// Reads the x scale of child 1, the Name child from Npc, as the prompt's size: 1 when shown
	/// and 0 when hidden.
	/// </summary>
	static float Prompt(GameObject npc) { return npc.transform.GetChild(1).localScale.x; }

	// D.5 (sloth) and AnimalsShowText: prompts in range, hidden while talking and when the player
	// leaves; each talk one line in order, then the default; leaving mid-talk ends it.
	[Fact]
	public void SlothShowsPromptsTalksLineByLineAndYawns()
	{
		CutsceneDialog box = Subtitles();
		// The player starts at x 10, outside the 4 by 2 trigger, with gravity off so that moving
		// it by position keeps it where it is put.
		GameObject player = PlayerBody(new Vector3(10, 0, 0));
		player.GetComponent<Rigidbody2D>().gravityScale = 0;
		// Idle runs frames 0 to 60 and Yawn frames 61 to 160.
		GameObject ogry = Npc(typeof(OgryBehaviour), "Idle", 0, 60, "Yawn", 61, 160);
		GAF.Core.GAFBakedMovieClip clip = ogry.GetComponent<GAF.Core.GAFBakedMovieClip>();
		Run(1f);
		// Out of range the prompts stay at scale 0; moving the player to the origin brings them to
		// 1 within a second.
		Assert.Equal(0f, Prompt(ogry), 2);
		player.transform.position = Vector3.zero;
		Run(1f);
		Assert.Equal(1f, Prompt(ogry), 2);
		Assert.Equal(1f, ogry.transform.GetChild(0).localScale.x, 2);

		Tap(KeyCode.E);
		Run(0.8f);
		// Once the first line shows, the prompt is hidden and the voice is playing; 2 s later the
		// clip has switched to Yawn.
		Assert.Equal(0f, Prompt(ogry), 2);
		Assert.True(ogry.GetComponent<AudioSource>().isPlaying);
		Assert.Equal("You are supposed to save him? Huh, funny…", box.subsTextObj.text);
		Run(2f);
		Assert.Equal("Yawn", clip.currentSequence.name);
		Tap(KeyCode.E);
		Run(1f);
		Assert.True(CutsceneDialog.doneTalking);
		// Ending the talk stops the voice, and the prompt comes back a second later.
		Assert.False(ogry.GetComponent<AudioSource>().isPlaying);
		Run(1f);
		Assert.Equal(1f, Prompt(ogry), 2);

		// Each later talk shows the next single line, in order.
		Assert.Equal(new[] { "I could do it, but it would be such a drag to move, it's nice here…" }, Talk(box));
		Assert.Equal(new[] { "You're really the one? Then go, save him, save the world." }, Talk(box));
		Assert.Equal(new[] { "God, you're such a drag. Go already, let me rest!" }, Talk(box));

		// A fifth talk is started and the player walks off to x 10 after its first line. The talk
		// is expected to end, empty the queue, clear noOrdinaryText and the text, and hide the
		// prompt.
		Tap(KeyCode.E);
		Run(0.8f);
		player.transform.position = new Vector3(10, 0, 0);
		Run(1f);
		Assert.True(CutsceneDialog.doneTalking);
		Assert.Empty(CutsceneDialog.sentences);
		Assert.False(DialogChangeLanguage.noOrdinaryText);
		Assert.Equal("", box.subsTextObj.text);
		Assert.Equal(0f, Prompt(ogry), 2);
		Assert.Empty(Simulation.Errors);
	}

	// D.5 (greed): with canWalk it wanders, deciding every 4 s; its talk gives its first line.
	[Fact]
	public void GreedWandersEveryFourSecondsAndTalks()
	{
		CutsceneDialog box = Subtitles();
		GameObject player = PlayerBody(new Vector3(10, 0, 0));
		player.GetComponent<Rigidbody2D>().gravityScale = 0;
		GameObject crowny = Npc(typeof(CrownyBehaviour), "Idle", 0, 80, "Talk", 81, 115, "Walk", 116, 150);
		crowny.GetComponent<CrownyBehaviour>().canWalk = true;
		GAF.Core.GAFBakedMovieClip clip = crowny.GetComponent<GAF.Core.GAFBakedMovieClip>();
		// changes collects the game time of each sequence switch over the first 20 s. last starts
		// at Idle, the sequence Npc sets.
		List<float> changes = new List<float>();
		string last = "Idle";
		while (Time.time < 20f)
		{
			Simulation.Step();
			if (clip.currentSequence.name != last) changes.Add(Time.time);
			last = clip.currentSequence.name;
		}
		Assert.NotEmpty(changes);
		// t % 4 must put each switch within 0.15 s after a multiple of 4 s. A switch at 8.05 s
		// gives 0.05 and passes; one at 7.9 s gives 3.9 and fails.
		foreach (float t in changes) Assert.InRange(t % 4f, 0f, 0.15f);   // each wait and restart adds a frame
		Assert.NotEqual(0f, crowny.transform.position.x);

		// Walking is turned off and 4 s, one decision period, pass before the player is put on the
		// greed's current spot, wherever its walk left it.
		crowny.GetComponent<CrownyBehaviour>().canWalk = false;
		Run(4f);
		player.transform.position = crowny.transform.position;
		Run(0.5f);
		Assert.Equal(new[] { "Hey! Don't touch that! It's mine!" }, Talk(box));
		Assert.Empty(Simulation.Errors);
	}

	/// <summary>
	/// These are the six values written to the Language pref. "Simplified " is stripped wherever a
	/// list, sprite or key name is built from them.
	/// </summary>
	static readonly string[] Languages = { "English", "Simplified Chinese", "French", "German", "Russian", "Spanish" };

	// Checks the talk just started: the chosen language's list holds as many lines as are queued,
	// and every line shows (in English, the queued line).
	static void CheckTalk(CutsceneDialog box)
	{
		// queued is taken as an array before the talk is stepped, because the queue is empty once
		// the talk is done.
		string[] queued = CutsceneDialog.sentences.ToArray();
		Assert.NotEmpty(queued);
		// The private static list is found by name: "Simplified Chinese" gives
		// currentConversationChinese and "German" gives currentConversationGerman. Its count must
		// match the number of queued English lines.
		string list = "currentConversation" + PlayerPrefs.GetString("Language").Replace("Simplified ", "");
		Assert.Equal(queued.Length, ((List<string>)typeof(DialogChangeLanguage).GetField(list, BindingFlags.NonPublic | BindingFlags.Static).GetValue(null)).Count);
		List<string> shown = Lines(box);
		Assert.Equal(queued.Length, shown.Count);
		for (int i = 0; i < shown.Count; i++)
		{
			Assert.NotEqual("", shown[i]);
			// Only English is compared with the queue. The check uses the first 12 characters of
			// the queued line, or all of it when shorter, so a 5-character line is matched whole.
			if (PlayerPrefs.GetString("Language") == "English") Assert.StartsWith(queued[i].Substring(0, Math.Min(12, queued[i].Length)), shown[i]);
		}
	}

	// The pride test's room: levers No at x -10 and Yes at +10, labels and a door.
	static PrideTest Pride()
	{
		// The levers sit at x -10 and +10, outside the 4 by 2 trigger at the origin, and the door
		// starts at y 5.
		GameObject npc = Npc(typeof(PrideTest), "Idle", 0, 80);
		PrideTest pride = npc.GetComponent<PrideTest>();
		pride.leftSwitch = Lever(new Vector3(-10, 0, 0));
		pride.rightSwitch = Lever(new Vector3(10, 0, 0));
		pride.leftText = Make("No", new Vector3(-10, 1, 0), typeof(TextMesh));
		pride.rightText = Make("Yes", new Vector3(10, 1, 0), typeof(TextMesh));
		pride.door = Make("Door", new Vector3(0, 5, 0));
		return pride;
	}

	// D.2: the hotel's talks show every queued line, in order, in all six languages.
	[Fact]
	public void HotelTalksShowEveryQueuedLineInEveryLanguage()
	{
		foreach (string language in Languages)
		{
			// Each language gets a fresh simulation, and the pref is set before the box and the
			// receptionist are made.
			Simulation.Reset();
			PlayerPrefs.SetString("Language", language);
			CutsceneDialog box = Subtitles();
			GameObject player = PlayerBody(Vector3.zero);
			player.GetComponent<Rigidbody2D>().gravityScale = 0;
			Npc(typeof(ReceptionistBehavior), "Idle", 0, 80);
			Run(1f);
			// The first E starts the receptionist's talk, and CheckTalk steps it to the end.
			Tap(KeyCode.E);
			CheckTalk(box);
			int onHold = 0;
			// Ten more talks are started. onHold counts those whose first queued line is the
			// on-hold line, read right after E and before the talk is stepped; at least one of the
			// ten must be it.
			for (int i = 0; i < 10; i++)
			{
				Tap(KeyCode.E);
				if (CutsceneDialog.sentences[0].StartsWith("You are now on hold")) onHold++;
				CheckTalk(box);
			}
			Assert.NotEqual(0, onHold);
			Assert.Empty(Simulation.Errors);

			// The pride test runs twice per language, answering No to all three questions and then
			// Yes to all three. Only the Yes run records a failed test.
			foreach (bool yes in new[] { false, true })
			{
				Simulation.Reset();
				PlayerPrefs.SetString("Language", language);
				box = Subtitles();
				player = PlayerBody(Vector3.zero);
				player.GetComponent<Rigidbody2D>().gravityScale = 0;
				PrideTest pride = Pride();
				Run(1f);
				Tap(KeyCode.E);
				CheckTalk(box);
				for (int i = 0; i < 3; i++)
				{
					// Each pull answers the question just asked and starts the next talk, which
					// CheckTalk then steps through.
					Pull(player, yes ? pride.rightSwitch : pride.leftSwitch);
					CheckTalk(box);
				}
				Assert.Equal(yes ? 1 : 0, PlayerPrefs.GetInt("failedTests"));
				Assert.Empty(Simulation.Errors);
			}
		}
	}

	// D.2: the hope light's line when a loose box dies in a stuck zone.
	[Fact]
	public void StuckZoneLineShowsInTheChosenLanguage()
	{
		foreach (string language in new[] { "English", "Spanish", "German" })
		{
			Simulation.Reset();
			PlayerPrefs.SetString("Language", language);
			CutsceneDialog box = Subtitles();
			// The 1 by 1 stuck zone at the origin is set to show its message. A box dropped into
			// it after a second starts the hope light's talk within 0.1 s, which CheckTalk then
			// checks.
			Trigger("Stuck", Vector3.zero, new Vector2(1, 1), typeof(BoxStuckChecker)).GetComponent<BoxStuckChecker>().showMessage = true;
			Run(1f);
			Box(Vector3.zero);
			Run(0.1f);
			CheckTalk(box);
		}
	}

	// D.2: the pride's third question shows in Russian; the envy's last talk shows in Chinese in
	// step with the English lines.
	[Fact]
	public void RussianPrideAndChineseEnvyTalksShowTheirOwnLinesInStep()
	{
		CutsceneDialog box = Subtitles();
		Run(1f);
		PlayerPrefs.SetString("Language", "Russian");
		// Level3_HotelPridePart3 picks the Russian list. The two English lines are queued only to
		// set how many lines the talk has, and the second shown line must hold a lowercase
		// Cyrillic letter.
		DialogChangeLanguage.Level3_HotelPridePart3();
		CutsceneDialog.SetSubtitles("Hmph, okay.");
		CutsceneDialog.SetSubtitles("Don't you think you deserve this world and all of it's riches after all you have been through?");
		CutsceneDialog.StartTalking(true);
		Assert.Matches("[а-я]", Lines(box)[1]);

		PlayerPrefs.SetString("Language", "Simplified Chinese");
		DialogChangeLanguage.Level3_HotelEnvyLastTalk();
		// Five placeholder lines set the talk's length for Level3_HotelEnvyLastTalk. The shown
		// lines come from the Chinese list, so the third must start with the expected character
		// and none may be just an ellipsis.
		for (int i = 0; i < 5; i++) CutsceneDialog.SetSubtitles("Line " + i);
		CutsceneDialog.StartTalking();
		List<string> shown = Lines(box);
		Assert.Equal(5, shown.Count);
		Assert.StartsWith("看", shown[2]);
		Assert.DoesNotContain("...", shown);
		Assert.Empty(Simulation.Errors);
	}

	// D.10: levers locked until the talk ends; a "Yes" on the third question alone fails the test
	// and brings the bad-ending speech; the door rises 1.2, and 1.2 more once after the speech.
	[Fact]
	public void PrideRecordsAYesOnTheThirdQuestionAndOpensTheDoor()
	{
		CutsceneDialog box = Subtitles();
		GameObject player = PlayerBody(Vector3.zero);
		player.GetComponent<Rigidbody2D>().gravityScale = 0;
		PrideTest pride = Pride();
		Run(1f);
		// The player stands at the origin but no talk has run yet, so pulling the Yes lever is
		// ignored and its label stays hidden.
		Pull(player, pride.rightSwitch);
		Run(0.5f);
		Assert.False(pride.rightSwitch.activated);
		Assert.False(pride.rightText.activeSelf);

		// Putting the player back at the origin re-enters the trigger. The first talk has five
		// lines and shows the Yes label.
		player.transform.position = Vector3.zero;
		Run(0.3f);
		Assert.Equal(5, Talk(box).Count);
		Assert.True(pride.rightText.activeSelf);
		Assert.Equal("Yes", pride.rightText.GetComponent<TextMesh>().text);
		// The answers are No, No, Yes, and each is followed by the talk it starts. Only the Yes on
		// the third question sets failedTests to 1 and queues the laugh as the second line of the
		// next talk.
		Pull(player, pride.leftSwitch);
		Lines(box);
		Pull(player, pride.leftSwitch);
		Lines(box);
		Pull(player, pride.rightSwitch);
		Assert.Equal(1, PlayerPrefs.GetInt("failedTests"));
		Assert.Equal("Ha-ha-ha-ha...", CutsceneDialog.sentences[1]);
		Assert.False(pride.rightText.activeSelf);
		// 2.5 s after the answer the door has risen from 5 to 6.2. After the speech and 6 s more
		// it is at 7.4, a second rise of 1.2.
		Run(2.5f);
		Assert.Equal(6.2f, pride.door.transform.position.y, 2);
		Lines(box);
		Run(6f);
		Assert.Equal(7.4f, pride.door.transform.position.y, 2);
		Assert.Empty(Simulation.Errors);
	}

	// D.3: every menu label, sign and note shows its table entry in each language; an unknown
	// language keeps the text.
	[Fact]
	public void LabelsSignsAndNotesFollowTheLanguage()
	{
		List<Func<string>> menu = new List<Func<string>>(), signs = new List<Func<string>>(), notes = new List<Func<string>>();
		// One Text is made per public bool field of MainMenuUILanguageChanger, and each copy has
		// only that flag set, so it shows that one label. The test expects 20 such flags.
		foreach (FieldInfo flag in typeof(MainMenuUILanguageChanger).GetFields())
		{
			if (flag.FieldType != typeof(bool)) continue;
			Text text = UI<Text>(flag.Name, Vector3.zero);
			flag.SetValue(text.gameObject.AddComponent<MainMenuUILanguageChanger>(), true);
			menu.Add(() => text.text);
		}
		// Each sign script gets its own TextMesh object, in this order, so signs[3] is the
		// don't-feed sign and signs[4] is the next-floor sign.
		foreach (Type sign in new[] { typeof(Localization_agree), typeof(Localization_disagree), typeof(Localization_feedHim), typeof(Localization_dontFeedHim), typeof(Localization_nextFloor) })
		{
			TextMesh mesh = Make(sign.Name, Vector3.zero, typeof(TextMesh), sign).GetComponent<TextMesh>();
			signs.Add(() => mesh.text);
		}
		// Each flag from note1 to note5 gets a fresh note object with its own Text page and only
		// that flag set.
		for (int n = 1; n <= 5; n++)
		{
			LocalisationForNotes note = Make("Note", Vector3.zero, typeof(LocalisationForNotes)).GetComponent<LocalisationForNotes>();
			note.textCanvas = UI<Text>("Page", Vector3.zero);
			typeof(LocalisationForNotes).GetField("note" + n).SetValue(note, true);
			notes.Add(() => note.textCanvas.text);
		}
		Assert.Equal(20, menu.Count);
		foreach (string language in Languages)
		{
			PlayerPrefs.SetString("Language", language);
			Simulation.Step();
			// In each group no text may be empty and no two may match, so a label left blank or a
			// copy of another label fails.
			foreach (List<Func<string>> group in new[] { menu, signs, notes })
			{
				List<string> texts = group.ConvertAll(f => f());
				Assert.DoesNotContain("", texts);
				Assert.Equal(texts.Count, new HashSet<string>(texts).Count);
			}
			if (language == "German") Assert.Equal("Nächste Ebene", signs[4]());
			if (language == "Spanish") Assert.Equal("No le des\nde comer", signs[3]());
		}
		PlayerPrefs.SetString("Language", "English");
		Simulation.Step();
		Assert.Equal("Next Floor", signs[4]());
		// With an unknown language the texts keep the English set just before: Next Floor, New
		// Game, and the first note's opening.
		PlayerPrefs.SetString("Language", "Klingon");
		Simulation.Step();
		Assert.Equal("Next Floor", signs[4]());
		Assert.Equal("New Game", menu[1]());
		Assert.StartsWith("Mommy fought", notes[0]());
		Assert.Empty(Simulation.Errors);
	}

	// Gives each Sprite field of a script a sprite named after the field.
	static void Sprites(Component script)
	{
		// Naming each sprite after its field lets the asserts tell which field a script picked
		// from the sprite's name.
		foreach (FieldInfo f in script.GetType().GetFields())
			if (f.FieldType == typeof(Sprite)) f.SetValue(script, new Sprite { name = f.Name });
	}

	// D.4: each image shows the sprite of the language; the tutorial shows the pad sprite while a
	// pad is plugged in.
	[Fact]
	public void ImagesFollowTheLanguageAndThePad()
	{
		Make("Pads", Vector3.zero, typeof(GamepadChecker));
		GameObject tutorial = Make("Tutorial", Vector3.zero, typeof(Image), typeof(ImgLocalization_BasicTutorial));
		GameObject quote = Make("Quote", Vector3.zero, typeof(Image), typeof(ImgLocalization_QuoteI));
		GameObject sign = Make("Sign", Vector3.zero, typeof(SpriteRenderer), typeof(ImgLocalization_SpriteRenderer));
		Sprites(tutorial.GetComponent<ImgLocalization_BasicTutorial>());
		Sprites(quote.GetComponent<ImgLocalization_QuoteI>());
		Sprites(sign.GetComponent<ImgLocalization_SpriteRenderer>());
		// There are two passes, first with no joystick names and then with one called Pad. A 2.1 s
		// run follows each change before any language is checked.
		foreach (string pads in new[] { "", "Pad" })
		{
			Input.SetJoystickNames(pads);
			Run(2.1f);
			foreach (string language in Languages)
			{
				PlayerPrefs.SetString("Language", language);
				Simulation.Step();
				// key is the lowercase language without "Simplified ". For "Simplified Chinese" it
				// gives chinese, so the tutorial should show chinese (or chineseJoystick with a
				// pad) and the quote should show imgChinese.
				string key = language.Replace("Simplified ", "").ToLower();
				Assert.Equal(key + (pads == "" ? "" : "Joystick"), tutorial.GetComponent<Image>().sprite.name);
				Assert.Equal("img" + language.Replace("Simplified ", ""), quote.GetComponent<Image>().sprite.name);
				Assert.Equal(key, sign.GetComponent<SpriteRenderer>().sprite.name);
			}
		}
		Assert.Empty(Simulation.Errors);
	}

	// D.6: the weasel and the worm give their three lines once each, then their default; the
	// anger's two-line rant plays over its looping voice; leaving mid-talk ends it.
	[Fact]
	public void HotelCreaturesTalkInOrderAndStopWhenLeft()
	{
		CutsceneDialog box = Subtitles();
		GameObject player = PlayerBody(Vector3.zero);
		player.GetComponent<Rigidbody2D>().gravityScale = 0;
		GameObject weasel = Npc(typeof(WeaselBehaviour), "Idle", 0, 80);
		Run(1f);
		// Each Talk returns one line: three in order, then a fourth that the test expects as the
		// weasel's default. 1.5 s pass before the weasel is removed.
		Assert.Equal(new[] { "Mhm…The grass is so much darker on the other side. I wish I was there." }, Talk(box));
		Assert.Equal(new[] { "Oh, hello there. Where did you come from?" }, Talk(box));
		Assert.Equal(new[] { "I really like your wings, I wish I had wings like that." }, Talk(box));
		Assert.Equal(new[] { "I wish I was as pretty as you." }, Talk(box));
		Run(1.5f);
		UnityEngine.Object.Destroy(weasel);
		GameObject worm = Npc(typeof(WormBehavior), "Idle", 0, 80, "Talk", 81, 138);
		Run(1f);
		Assert.Equal(new[] { "Hungry, hungry, me hungry! But me can not eat you! Boss says no-no." }, Talk(box));
		Assert.Equal(new[] { "You fluffy and meaty, mmm." }, Talk(box));
		Assert.Equal(new[] { "Me hungry since friend dark, not much to eat." }, Talk(box));
		Assert.Equal(new[] { "Go away, or me eat you." }, Talk(box));
		Run(1.5f);
		UnityEngine.Object.Destroy(worm);

		// Npc with no sequences still gets a clip and an Idle call. The anger's talk shows two
		// lines.
		AudioSource voice = Npc(typeof(AngerDialogue)).GetComponent<AudioSource>();
		Run(1f);
		Assert.Equal(new[] { "What do you want?! Get out! I'll break your bones!", "Also, don't feed that giant worm anymore! He's already too fat." }, Talk(box));
		Run(1.5f);
		// The voice is silent once the rant is done. A new talk with E starts it looping, and
		// walking to x 10 mid-talk ends the talk, empties the queue, clears the text and stops the
		// voice.
		Assert.False(voice.isPlaying);
		Tap(KeyCode.E);
		Run(0.8f);
		Assert.True(voice.isPlaying && voice.loop);
		player.transform.position = new Vector3(10, 0, 0);
		Run(1.5f);
		Assert.True(CutsceneDialog.doneTalking);
		Assert.Empty(CutsceneDialog.sentences);
		Assert.Equal("", box.subsTextObj.text);
		Assert.False(voice.isPlaying);
		Assert.Empty(Simulation.Errors);
	}

	// D.7: the life-support lever stays locked until the fourth line; pulling it puts the creature
	// to sleep and fails the test at frame 420.
	[Fact]
	public void LifeSupportLeverUnlocksAfterTheFourthLineAndFailsTheTest()
	{
		CutsceneDialog box = Subtitles();
		// The player and the lever both start at x 10, outside the 4 by 2 trigger. So E there
		// starts nothing, and the still-locked lever does not switch.
		GameObject player = PlayerBody(new Vector3(10, 0, 0));
		player.GetComponent<Rigidbody2D>().gravityScale = 0;
		SwitchActivator lever = Lever(new Vector3(10, 0, 0));
		GameObject npc = Npc(typeof(BigEyeBehaviour), "Wake up", 0, 55, "Idle", 56, 100, "To Sleep", 101, 420);
		npc.GetComponent<BigEyeBehaviour>().lifeSupportSwitch = lever.gameObject;
		GAF.Core.GAFBakedMovieClip clip = npc.GetComponent<GAF.Core.GAFBakedMovieClip>();
		// The creature starts on Wake up, frames 0 to 55, without looping, and is on Idle 2.5 s
		// after the player arrives.
		clip.setSequence("Wake up", false);
		Run(1f);
		Tap(KeyCode.E);
		Run(0.5f);
		Assert.False(lever.activated);

		player.transform.position = Vector3.zero;
		Run(2.5f);
		Assert.Equal("Idle", clip.currentSequence.name);
		foreach (string line in new[] { "Oh, hello there. Please, don't be scared.", "You know, they plugged me into this machine so I can live longer, but I'm in so much pain.", "I just want it to be all over, I doub't you would understand." })
		{
			Assert.Equal(new[] { line }, Talk(box));
			// After each of the first three talks the lever stays unusable; the fourth talk
			// unlocks it.
			Assert.False(lever.canUseSwitch);
		}
		Assert.Equal(new[] { "Listen, you see that switch over there? Use it, it will turn off the machine that is keeping me alive." }, Talk(box));
		Assert.True(lever.canUseSwitch);
		Run(1.5f);
		Pull(player, lever);
		Assert.True(BigEyeBehaviour.killed);
		Assert.Equal("To Sleep", clip.currentSequence.name);
		// failedTests stays 0 for 10 s after the pull and becomes 1 within the next second.
		Run(10f);
		Assert.Equal(0, PlayerPrefs.GetInt("failedTests"));
		Run(1f);
		Assert.Equal(1, PlayerPrefs.GetInt("failedTests"));
		Assert.Empty(Simulation.Errors);
	}

	// D.8: the player walks into a hope-light trigger: the light comes to the camera and talks
	// after 1.5 s, then leaves; leaving mid-talk ends the talk.
	[Fact]
	public void HopeLightComesTalksAndLeaves()
	{
		// With leave false, stopPlayer is on and the player stays to hear the talk. With leave
		// true, the player keeps moving and is then moved away.
		foreach (bool leave in new[] { false, true })
		{
			Simulation.Reset();
			CutsceneDialog box = Subtitles();
			Camera cam = MainCamera(new Vector3(0, 0, -10));
			GameObject light = Make("HopeLight", Vector3.zero, typeof(LensFlare), typeof(AudioSource), typeof(SetAudioVolumeFromOptions), typeof(HopeLightAppear));
			light.GetComponent<LensFlare>().enabled = false;
			// The talk trigger is 4 by 4 at x 3, so its left edge is at x 1 and a player moving at
			// 4 reaches it within a second. dialogueText holds the two lines a and b.
			NormalHopelightDialogue talk = Trigger("Talk", new Vector3(3, 0, 0), new Vector2(4, 4), typeof(NormalHopelightDialogue)).GetComponent<NormalHopelightDialogue>();
			talk.dialogueText = new[] { "a", "b" };
			talk.largeRobot = true;
			talk.stopPlayer = !leave;
			GameObject player = PlayerBody(Vector3.zero);
			player.GetComponent<Rigidbody2D>().gravityScale = 0;
			Run(0.5f);
			player.GetComponent<Rigidbody2D>().velocity = new Vector2(4, 0);
			Run(1.2f);
			// 1.2 s into the walk the light is on and sounding, but no talk has started and the
			// text is clear. Only the stopping variant zeroes the velocity and takes movement
			// away.
			Assert.True(CutsceneDialog.doneTalking);
			Assert.Equal(0f, box.subsTextObj.color.a);
			Assert.Equal(leave ? 4f : 0f, player.GetComponent<Rigidbody2D>().velocity.x, 2);
			Assert.Equal(leave, PlayerBehaviour.canPlyMove);
			Assert.True(light.GetComponent<LensFlare>().enabled);
			Assert.True(light.GetComponent<AudioSource>().isPlaying);
			player.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
			Run(1.4f);
			// 1.4 s later the talk is under way.
			Assert.False(CutsceneDialog.doneTalking);
			if (leave) player.transform.position = new Vector3(10, 0, 0);
			else
			{
				// When the player stays, the first line shows, the light sits 3 units right of the
				// camera, both lines step through, and movement comes back.
				Assert.True(box.subsTextObj.color.a > 0.5f);
				Assert.Equal("The remnants of this world can truly be amazing.", box.subsTextObj.text);
				Run(1.5f);
				Assert.Equal(3f, light.transform.position.x - cam.transform.position.x, 1);
				Assert.Equal(2, Lines(box).Count);
				Assert.True(PlayerBehaviour.canPlyMove);
			}
			// In both variants, a second later the talk is over and the light has passed x 10 with
			// its flare still on. 3 s after that the flare is off.
			Run(1f);
			Assert.True(CutsceneDialog.doneTalking);
			Assert.Empty(CutsceneDialog.sentences);
			Assert.True(light.transform.position.x > 10f);
			Assert.True(light.GetComponent<LensFlare>().enabled);
			Run(3f);
			Assert.False(light.GetComponent<LensFlare>().enabled);
			Assert.Empty(Simulation.Errors);
		}
	}

	// D.9: the envy and gluttony tests lock their levers and labels until the talk ends; agreeing or
	// feeding fails the test, disagreeing opens the way out; an early pull is ignored.
	[Fact]
	public void EnvyAndGluttonyTestsRecordTheAnswer()
	{
		// Each row holds the test type's name, the field of the failing lever, the passing lever's
		// field, the label tied to the failing lever, the other label, and the number of lines in
		// the opening talk.
		foreach (string[] test in new[] {
			new[] { "WeaselTest", "agreeSwitch", "disagreeSwitch", "agreeText", "disagreeText", "3" },
			new[] { "WormTest", "foodSwitch", "dontFoodSwitch", "feedHimText", "dontFeedHimText", "2" } })
		{
			foreach (bool fail in new[] { true, false })
			{
				Simulation.Reset();
				CutsceneDialog box = Subtitles();
				GameObject player = PlayerBody(Vector3.zero);
				player.GetComponent<Rigidbody2D>().gravityScale = 0;
				// The type is looked up by name in the game's assembly, and its fields are set by
				// reflection from the row.
				Type type = typeof(WeaselTest).Assembly.GetType(test[0]);
				Component npc = Npc(type).GetComponent(type);
				SwitchActivator failLever = Lever(new Vector3(-10, 0, 0)), passLever = Lever(new Vector3(10, 0, 0));
				type.GetField(test[1]).SetValue(npc, failLever);
				type.GetField(test[2]).SetValue(npc, passLever);
				GameObject label = Make("Label", Vector3.zero);
				type.GetField(test[3]).SetValue(npc, label);
				type.GetField(test[4]).SetValue(npc, Make("Label", Vector3.zero));
				GameObject way = Make("WayOut", Vector3.zero);
				// Only WeaselTest has a way-out object, and it should end active only when the
				// test is passed.
				if (type == typeof(WeaselTest)) ((WeaselTest)npc).roomLeavingDialogue = way;
				Run(1f);
				// An early pull of the failing lever, before any talk, is ignored and its label
				// stays hidden.
				Pull(player, failLever);
				Run(0.5f);
				Assert.False(failLever.activated);
				Assert.False(label.activeSelf);

				player.transform.position = Vector3.zero;
				Run(0.5f);
				Assert.Equal(int.Parse(test[5]), Talk(box).Count);
				Assert.True(label.activeSelf);
				// Answering hides the label and starts a closing talk, which Lines steps through.
				Pull(player, fail ? failLever : passLever);
				Assert.False(label.activeSelf);
				Assert.NotEmpty(Lines(box));
				Assert.Equal(fail ? 1 : 0, PlayerPrefs.GetInt("failedTests"));
				if (type == typeof(WeaselTest)) Assert.Equal(!fail, way.activeSelf);
				Assert.Empty(Simulation.Errors);
			}
		}
	}

	// D.11: each objective shows its text over a 170-alpha panel with one sound, and hides at 5 s.
	[Fact]
	public void ObjectiveBannerShowsWithOneSoundAndHidesAfterFiveSeconds()
	{
		NewObjective banner = Make("Objective", Vector3.zero, typeof(AudioSource), typeof(NewObjective)).GetComponent<NewObjective>();
		banner.background = UI<Image>("Panel", Vector3.zero);
		banner.objectiveText = UI<Text>("Title", Vector3.zero);
		banner.changeableObjectiveText = UI<Text>("Objective", Vector3.zero);
		AudioSource sound = banner.GetComponent<AudioSource>();
		sound.clip = Sound("Objective", 1f);
		Run(0.5f);
		// Each objective sets the text and plays the sound within 0.1 s. At 4.8 s the sound is
		// over and the panel is still at 170 of 255, about 0.67. At 7.0 s both panel and text are
		// nearly transparent.
		foreach (string objective in new[] { "X", "Y" })
		{
			NewObjective.ShowNewObjective(objective);
			Run(0.1f);
			Assert.Equal(objective, banner.changeableObjectiveText.text);
			Assert.True(sound.isPlaying);
			Run(4.7f);
			Assert.False(sound.isPlaying);
			Assert.Equal(170f / 255, banner.background.color.a, 2);
			Run(2.2f);
			Assert.True(banner.background.color.a < 0.01f);
			Assert.True(banner.changeableObjectiveText.color.a < 0.01f);
		}
		Assert.Empty(Simulation.Errors);
	}

	// D.12: the level title fades in while it drifts to the camera's x, 2.5 up, at half scale;
	// it fades out from 6.5 s and is gone at 11 s.
	[Fact]
	public void LevelTitleFadesInDriftsThenGoes()
	{
		MainCamera(new Vector3(5, 0, -10));
		GameObject title = Make("Title", Vector3.zero, typeof(SpriteRenderer), typeof(NaslovBehavior));
		// The sprite starts transparent with fadeIn set, and the camera is at x 5.
		title.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0);
		title.GetComponent<NaslovBehavior>().fadeIn = true;
		// At 6.4 s the title is nearly opaque at x 5, between 2.4 and 2.5 up, at half scale. At
		// 10.8 s it has faded by more than half but still exists, and by 11.2 s it is destroyed.
		Run(6.4f);
		float shown = title.GetComponent<SpriteRenderer>().color.a;
		Assert.True(shown > 0.95f);
		Assert.Equal(5f, title.transform.position.x, 0);
		Assert.InRange(title.transform.position.y, 2.4f, 2.5f);
		Assert.Equal(0.5f, title.transform.localScale.x, 1);
		Run(4.4f);
		Assert.True(title.GetComponent<SpriteRenderer>().color.a < shown - 0.5f);
		Assert.True(title != null);
		Run(0.4f);
		Assert.True(title == null);
		Assert.Empty(Simulation.Errors);
	}
}
