using System;
using System.Collections.Generic;
using System.IO;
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
		DialogChangeLanguage.Level1_HopeLightTalk2();
		CutsceneDialog.SetSubtitles("Beautiful, caring world, right?");
		CutsceneDialog.SetSubtitles("But don't be fooled, danger lies ahead!");
		CutsceneDialog.SetSubtitles("You'll need your wings for this journey.");
		CutsceneDialog.StartTalking();
		Run(0.3f);
		Assert.Equal("Beautiful, caring world, right?", box.subsTextObj.text);
		Assert.Equal(0f, box.spaceObj.color.a, 2);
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
		Assert.Equal(165f / 255, box.backgroundObj.color.a, 2);

		Tap(KeyCode.E);
		Run(0.8f);
		Assert.Equal("But don't be fooled, danger lies ahead!", box.subsTextObj.text);
		PlayerPrefs.SetString("Language", "German");
		Simulation.Step();
		Assert.Equal("Aber lass dich nicht täuschen, Gefahr ist im Verzug!", box.subsTextObj.text);

		StringWriter output = new StringWriter();
		TextWriter console = Console.Out;
		Console.SetOut(output);
		PlayerPrefs.SetString("Language", "Klingon");
		Run(0.1f);
		Console.SetOut(console);
		Assert.Contains("Problem with language selection", output.ToString());
		Assert.Equal("Aber lass dich nicht täuschen, Gefahr ist im Verzug!", box.subsTextObj.text);
		PlayerPrefs.SetString("Language", "German");

		Tap(KeyCode.E);
		Run(0.8f);
		Assert.Equal("Du brauchst deine Flügel für dieses Abenteuer.", box.subsTextObj.text);
		PlayerBehaviour.canJump = false;
		Tap(KeyCode.E);
		Run(1f);
		Assert.True(CutsceneDialog.doneTalking);
		Assert.True(PlayerBehaviour.canJump);
		Assert.Empty(CutsceneDialog.sentences);
		Run(0.5f);
		Assert.Equal("", box.subsTextObj.text);
		Assert.Empty(Simulation.Errors);
	}

	// A talking character: a trigger with its GAF clip, voice and two prompts, and the player at
	// the given x (in range at 0).
	static GameObject Npc<T>(GameObject player, params object[] sequences) where T : MonoBehaviour
	{
		GameObject npc = Trigger(typeof(T).Name, Vector3.zero, new Vector2(4, 2));
		Clip<GAF.Core.GAFBakedMovieClip>(npc, sequences).wrapMode = GAFInternal.Core.GAFWrapMode.Loop;
		npc.GetComponent<GAF.Core.GAFBakedMovieClip>().setSequence("Idle", true);
		npc.AddComponent<AudioSource>();
		npc.AddComponent<SetAudioVolumeFromOptions>();
		Child(npc, "PressE", new Vector3(0, 1, 0), typeof(AnimalsShowText));
		Child(npc, "Name", new Vector3(0, 1.5f, 0), typeof(AnimalsShowText));
		npc.AddComponent<T>();
		return npc;
	}

	// Presses E to start a talk and steps every line; returns the lines shown.
	static List<string> Talk(CutsceneDialog box)
	{
		Tap(KeyCode.E);
		List<string> shown = new List<string>();
		for (int i = 0; i < 60 && !CutsceneDialog.doneTalking; i++)
		{
			Run(0.8f);
			if (CutsceneDialog.doneTalking) break;
			shown.Add(box.subsTextObj.text);
			Tap(KeyCode.E);
		}
		return shown;
	}

	static float Prompt(GameObject npc) { return npc.transform.GetChild(1).localScale.x; }

	// D.5 (sloth) and AnimalsShowText: prompts in range, hidden while talking and when the player
	// leaves; each talk one line in order, then the default; leaving mid-talk ends it.
	[Fact]
	public void SlothShowsPromptsTalksLineByLineAndYawns()
	{
		CutsceneDialog box = Subtitles();
		GameObject player = PlayerBody(new Vector3(10, 0, 0));
		player.GetComponent<Rigidbody2D>().gravityScale = 0;
		GameObject ogry = Npc<OgryBehaviour>(player, "Idle", 0, 60, "Yawn", 61, 160);
		GAF.Core.GAFBakedMovieClip clip = ogry.GetComponent<GAF.Core.GAFBakedMovieClip>();
		Run(1f);
		Assert.Equal(0f, Prompt(ogry), 2);
		player.transform.position = Vector3.zero;
		Run(1f);
		Assert.Equal(1f, Prompt(ogry), 2);
		Assert.Equal(1f, ogry.transform.GetChild(0).localScale.x, 2);

		Tap(KeyCode.E);
		Run(0.8f);
		Assert.Equal(0f, Prompt(ogry), 2);
		Assert.True(ogry.GetComponent<AudioSource>().isPlaying);
		Assert.Equal("You are supposed to save him? Huh, funny…", box.subsTextObj.text);
		Run(2f);
		Assert.Equal("Yawn", clip.currentSequence.name);
		Tap(KeyCode.E);
		Run(1f);
		Assert.True(CutsceneDialog.doneTalking);
		Assert.False(ogry.GetComponent<AudioSource>().isPlaying);
		Run(1f);
		Assert.Equal(1f, Prompt(ogry), 2);

		Assert.Equal(new[] { "I could do it, but it would be such a drag to move, it's nice here…" }, Talk(box));
		Assert.Equal(new[] { "You're really the one? Then go, save him, save the world." }, Talk(box));
		Assert.Equal(new[] { "God, you're such a drag. Go already, let me rest!" }, Talk(box));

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
		GameObject crowny = Npc<CrownyBehaviour>(player, "Idle", 0, 80, "Talk", 81, 115, "Walk", 116, 150);
		crowny.GetComponent<CrownyBehaviour>().canWalk = true;
		GAF.Core.GAFBakedMovieClip clip = crowny.GetComponent<GAF.Core.GAFBakedMovieClip>();
		List<float> changes = new List<float>();
		string last = "Idle";
		while (Time.time < 20f)
		{
			Simulation.Step();
			if (clip.currentSequence.name != last) changes.Add(Time.time);
			last = clip.currentSequence.name;
		}
		Assert.NotEmpty(changes);
		foreach (float t in changes) Assert.InRange(t % 4f, 0f, 0.1f);
		Assert.NotEqual(0f, crowny.transform.position.x);

		crowny.GetComponent<CrownyBehaviour>().canWalk = false;
		Run(4f);
		player.transform.position = crowny.transform.position;
		Run(0.5f);
		Assert.Equal(new[] { "Hey! Don't touch that! It's mine!" }, Talk(box));
		Assert.Empty(Simulation.Errors);
	}
}
