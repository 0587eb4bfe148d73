/*
 * Runs the seven escape runners from Scenes.Escapes in 0.25 s steps and checks, against Time.time,
 * when each starts its Run or Sprint animation, when the two screaming runners' sounds start and
 * stop, and that a trigger moves only its own runner's index.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class EscapeTests : SceneTest
{
	/// <summary>
	/// Steps until Time.time reaches the given time, e.g. Until(runners, 9.75f) from 0 runs 39
	/// frames.
	/// </summary>
	static void Until(List<Scenes.Runner> runners, float seconds)
	{
		while (Time.time < seconds) Scenes.Step(runners, 0.25f);
	}

	[Fact]
	public void RunnersWaitForTheirDelayThenRunThroughTheirPoints()
	{
		List<Scenes.Runner> runners = Scenes.Escapes();
		// In cast order: the four farmer runners set "Run" and the three doctors set "Sprint".
		string[] bools = { "Run", "Run", "Run", "Run", "Sprint", "Sprint", "Sprint" };
		Until(runners, 9.75f);
		foreach (Scenes.Runner r in runners) Assert.False(r.script.GetComponent<Animator>().GetBool("Run") || r.script.GetComponent<Animator>().GetBool("Sprint"));
		Until(runners, 20f);
		// Each value is that runner's timer on the first frame it had moved, so the runners leave
		// between 10 and 14 s.
		Assert.Equal(new float[] { 14, 11, 13, 10, 10, 11, 12 }, runners.ConvertAll(r => r.startedAt));
		for (int i = 0; i < runners.Count; i++)
		{
			Assert.True(runners[i].script.GetComponent<Animator>().GetBool(bools[i]));
			Assert.Equal(new[] { 0, 1 }, runners[i].reached);
		}
	}

	[Fact]
	public void ScreamsStartAndStopOnTime()
	{
		List<Scenes.Runner> runners = Scenes.Escapes();
		AudioSource walk = runners[2].script.GetComponent<AudioSource>(), sit = runners[3].script.GetComponent<AudioSource>();
		Until(runners, 8.75f);
		Assert.False(sit.isPlaying);
		Until(runners, 9f);
		Assert.True(sit.isPlaying);
		Until(runners, 12.75f);
		Assert.False(walk.isPlaying);
		Until(runners, 13f);
		Assert.True(walk.isPlaying);
		Assert.False(sit.isPlaying);
		Until(runners, 15.75f);
		Assert.True(walk.isPlaying);
		Until(runners, 16f);
		Assert.False(walk.isPlaying);
		Until(runners, 20f);
		Assert.Equal(new[] { 1, 1 }, new[] { walk.oneShotsPlayed, sit.oneShotsPlayed });
	}

	[Fact]
	public void EachTriggerAdvancesOnlyItsOwnRunnersIndex()
	{
		List<Scenes.Runner> runners = Scenes.Escapes();
		GameObject stranger = new GameObject("Stranger") { tag = "Player" };
		// A collider tagged "Player" that is not a runner's body is expected to move no index.
		foreach (Scenes.Runner r in runners) r.points[0].gameObject.SendMessage("OnTriggerEnter", stranger.AddComponent<CapsuleCollider>());
		Assert.All(runners, r => Assert.Equal(0, r.Index));
		for (int i = 0; i < runners.Count; i++)
		{
			runners[i].points[0].gameObject.SendMessage("OnTriggerEnter", runners[i].body);
			// After runner i's body enters its first point, runners 0 to i have index 1 and the
			// rest 0, since each type keeps its own static index.
			for (int j = 0; j < runners.Count; j++) Assert.Equal(j <= i ? 1 : 0, runners[j].Index);
		}
	}
}
