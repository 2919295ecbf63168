/*
 * Checks engine behaviour that the other tests lean on, each time through a game script: a body
 * settling on ground and entering a trigger once, and the CoroutineManager's timed waits and
 * replays.
 */
using System.Collections;
using Steamworks;
using UnityEngine;
using Xunit;

// The engine-facing rules that every job rests on, run through the game's own scripts.
public class EngineTests : Host
{
	[Fact]
	public void BodyLandsOnGroundThenWalksIntoATriggerOnce()
	{
		Ground(new Vector3(0, -1, 0), new Vector2(20, 1));
		GameObject secret = Trigger("Secret", new Vector3(3, 0, 0), new Vector2(1, 2), typeof(DarkCornersOfTheMind_Unlock));
		GameObject player = PlayerBody(new Vector3(0, 2, 0));
		Run(2f);
		// After 2 s the body dropped from y 2 rests at y 0 with no vertical speed. It then moves
		// right at 3 into the 1 by 2 trigger at x 3, which unlocks the achievement.
		Assert.Equal(0f, player.transform.position.y, 1);
		Assert.Equal(0f, player.GetComponent<Rigidbody2D>().velocity.y, 2);

		bool unlocked;
		SteamUserStats.GetAchievement("DARK_CORNERS_OF_THE_MIND", out unlocked);
		Assert.False(unlocked);
		player.GetComponent<Rigidbody2D>().velocity = new Vector2(3, 0);
		Run(1f);
		SteamUserStats.GetAchievement("DARK_CORNERS_OF_THE_MIND", out unlocked);
		Assert.True(unlocked);
		Assert.Empty(Simulation.Errors);
	}

	/// <summary>
	/// Records the game time at which its coroutine resumes; -1 means it has not resumed yet.
	/// </summary>
	class Waiter : MonoBehaviour
	{
		public float resumedAt = -1;
		public IEnumerator Wait() { yield return 1.5f; resumedAt = Time.time; }
	}

	[Fact]
	public void CoroutineManagerWaitsAFloatInSecondsOfGameTime()
	{
		Waiter w = Make("W", Vector3.zero, typeof(Waiter)).GetComponent<Waiter>();
		CoroutineManager.Core.startCoroutine(w.Wait());
		// At a time scale of 0.5, a 1.5 s wait takes 3 s of running. The coroutine has not resumed
		// after 2.9 s, has resumed by 3.2 s, and reads Time.time as 1.5 to 1.55.
		Time.timeScale = 0.5f;
		Run(2.9f);
		Assert.Equal(-1, w.resumedAt);
		Run(0.3f);
		Assert.InRange(w.resumedAt, 1.5f, 1.55f);
	}

	static IEnumerable TwoFrames() { yield return 1; yield return 1; }

	[Fact]
	public void CoroutineManagerReplaysANodeStartedFromAnIEnumerable()
	{
		CoroutineNode first = CoroutineManager.Core.startCoroutine(TwoFrames());
		// The replay of a node started from an IEnumerable finishes its two frames within 0.1 s
		// and leaves no coroutines behind.
		CoroutineNode again = CoroutineManager.Core.replayCoroutine(first);
		Run(0.1f);
		Assert.True(again.finished);
		Assert.False(CoroutineManager.Core.hasCoroutines());
	}
}
