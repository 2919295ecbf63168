using System.Collections.Generic;
using GAF.Core;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// I. Decor and effects: rotators, wiggles, lights, background layers, vignette, thunder, slow
// motion, clean-up, random clips and sound zones.
public class DecorTests : Host
{
	static SpriteRenderer Sprite(string name, Vector3 at, params System.Type[] scripts)
	{
		GameObject go = Make(name, at, typeof(SpriteRenderer));
		foreach (System.Type t in scripts) go.AddComponent(t);
		return go.GetComponent<SpriteRenderer>();
	}

	static void Near(Color want, Color got)
	{
		Assert.True(System.Math.Abs(want.r - got.r) + System.Math.Abs(want.g - got.g) + System.Math.Abs(want.b - got.b) + System.Math.Abs(want.a - got.a) < 0.03f, want + " != " + got);
	}

	[Fact]
	public void FlickeringLightsAlternateOncePerWaitAndASpriteFadesIn()
	{
		SpriteRenderer normal = Sprite("Light", Vector3.zero);
		LightFlicker n = normal.gameObject.AddComponent<LightFlicker>();
		n.timeDelayMin = 0.5f; n.timeDelayMax = 1f;
		n.normalFlickerSpeedMin = n.normalFlickerSpeedMax = 1f;
		n.alphaTo = 0.2f;
		SpriteRenderer smooth = Sprite("SmoothLight", Vector3.zero);
		LightFlicker s = smooth.gameObject.AddComponent<LightFlicker>();
		s.timeDelayMin = 0.5f; s.timeDelayMax = 1f;
		s.smoothFlicker = true;
		s.smoothTime = 1f;
		s.smoothSpeed = 5f;
		s.alphaTo = 0.2f;
		SpriteRenderer fade = Sprite("FadeIn", Vector3.zero, typeof(LerpColorOnAwake));
		Simulation.Step();
		Assert.True(fade.color.a < 0.1f);

		int changes = 0;
		float last = normal.color.a, min = 1, max = 0;
		for (int i = 0; i < 600; i++)
		{
			Simulation.Step();
			Assert.True(normal.color.a == 1f || normal.color.a == 0.2f);
			if (normal.color.a != last) changes++;
			last = normal.color.a;
			if (i < 300) continue;
			min = System.Math.Min(min, smooth.color.a);
			max = System.Math.Max(max, smooth.color.a);
		}
		Assert.InRange(changes, 8, 10);
		Assert.True(min < 0.25f && max > 0.95f);
		Assert.True(fade.color.a > 0.99f);
	}

	// A scene with 3 background canvases, two sprites a LightChange recolours, a LightChangeFix
	// that expects canvas 1, a SetCanvas(2) zone, and the player walking along the ground.
	GameObject[] canvases = new GameObject[3];
	SpriteRenderer[] lit = new SpriteRenderer[2];
	Rigidbody2D walker;

	void LayersScene()
	{
		MainCamera(new Vector3(0, 0, -10));
		for (int i = 0; i < 3; i++) canvases[i] = Sprite("Canvas" + i, Vector3.zero).gameObject;
		Make("Canvases", Vector3.zero, typeof(CanvasesController)).GetComponent<CanvasesController>().canvases = canvases;
		Ground(new Vector3(0, -1, 0), new Vector2(40, 1));
		LightChange change = Trigger("LightChange", new Vector3(3, 0, 0), new Vector2(1, 2), typeof(LightChange)).GetComponent<LightChange>();
		lit[0] = Sprite("Tree", Vector3.zero);
		lit[1] = Sprite("Rock", Vector3.zero);
		lit[1].color = new Color(0.5f, 0.5f, 0.5f, 1);
		change.spritesToColor = new[] { lit[0].gameObject, lit[1].gameObject };
		change.colorsToColorTo = new[] { Color.red, Color.black };
		change.nextCanvasFix = Make("NextFix", Vector3.zero);
		change.prevCanvasFix = Make("PrevFix", Vector3.zero);
		LightChangeFix fix = Trigger("Fix", new Vector3(-3, 0, 0), new Vector2(1, 2), typeof(LightChangeFix)).GetComponent<LightChangeFix>();
		fix.expectedCanvas = 1;
		fix.nextCanvas = true;
		Trigger("SetCanvas", new Vector3(-7, 0, 0), new Vector2(1, 2), typeof(SetCanvas)).GetComponent<SetCanvas>().canvasIndex = 2;
		walker = PlayerBody(Vector3.zero).GetComponent<Rigidbody2D>();
	}

	bool Only(int canvas)
	{
		for (int i = 0; i < 3; i++) if (canvases[i].activeSelf != (i == canvas)) return false;
		return true;
	}

	[Fact]
	public void LightChangeSwapsLayersAndColoursBothWaysTheFixAndZoneSetTheLayerAndAReloadStartsAtTheFirst()
	{
		SceneManager.sceneLoaded += (scene, mode) => LayersScene();
		SceneManager.LoadScene(4);
		Run(0.5f);
		Assert.True(Only(0));
		Color[] start = { lit[0].color, lit[1].color };

		walker.velocity = new Vector2(3, 0);
		Run(1.5f);
		walker.velocity = Vector2.zero;
		Assert.Equal(1, CanvasesController.currentCanvas);
		Assert.True(canvases[0].activeSelf && canvases[1].activeSelf);
		Run(2f);
		Assert.True(Only(1));
		Near(Color.red, lit[0].color);
		Near(Color.black, lit[1].color);

		walker.velocity = new Vector2(-3, 0);
		Run(1f);
		walker.velocity = Vector2.zero;
		Assert.Equal(0, CanvasesController.currentCanvas);
		Run(2.5f);
		Assert.True(Only(0) && canvases[0].GetComponent<SpriteRenderer>().color.a == 1f);
		Near(start[0], lit[0].color);
		Near(start[1], lit[1].color);

		walker.velocity = new Vector2(-3, 0);
		while (CanvasesController.currentCanvas != 1) Simulation.Step();
		float from = canvases[1].transform.localScale.x, to = from * 5 / 3f;
		Run(0.8f);
		Assert.InRange(canvases[1].transform.localScale.x, from, (from + to) / 2);
		Run(2f);
		Assert.True(Only(2));

		SceneManager.LoadScene(4);
		Run(0.5f);
		Assert.Equal(0, CanvasesController.currentCanvas);
		Assert.True(Only(0));
		Assert.Empty(Simulation.Errors);
	}
}
