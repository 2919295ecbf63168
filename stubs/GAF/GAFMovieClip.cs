// Stand-in for the GAF animation plug-in (GAF.Core, GAFInternal.*): a clip component that plays
// its frames at a fixed rate in Update. Its sequences are the clip's asset data, set by the host.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace GAFInternal.Data
{
	public class GAFSequenceData
	{
		public string name { get; private set; }
		public uint startFrame { get; private set; }
		public uint endFrame { get; private set; }

		public GAFSequenceData(string name, uint startFrame, uint endFrame)
		{
			this.name = name;
			this.startFrame = startFrame;
			this.endFrame = endFrame;
		}
	}
}

namespace GAFInternal.Core
{
	using GAFInternal.Data;

	public enum GAFWrapMode { Once, Loop, kOnce = Once, kLoop = Loop }

	public interface IGAFMovieClip { }

	public class GAFBaseClip : MonoBehaviour, IGAFMovieClip
	{
		/// <summary>The clip's sequences (asset data). A clip without any has one frame.</summary>
		public List<GAFSequenceData> sequences = new List<GAFSequenceData>();
		public float frameRate = 30f;
		public GAFWrapMode wrapMode = GAFWrapMode.Once;

		int sequenceIndex;
		uint frame;
		bool playing;
		float pending;

		/// <summary>Raised when a sequence played once reaches its last frame.</summary>
		public event Action<IGAFMovieClip> on_stop_play;

		public GAFSequenceData currentSequence
		{
			get
			{
				if (sequences.Count == 0) sequences.Add(new GAFSequenceData("Default", 0, 0));
				return sequences[sequenceIndex];
			}
		}

		public uint currentFrameNumber { get { return frame; } }
		public bool isPlaying() { return playing; }
		public uint getCurrentSequenceIndex() { return (uint)sequenceIndex; }

		public uint getFramesCount()
		{
			uint last = 0;
			foreach (GAFSequenceData s in sequences) last = Math.Max(last, s.endFrame);
			return last + 1;
		}

		public void setSequence(string sequenceName, bool playImmediately)
		{
			int i = sequences.FindIndex(s => s.name == sequenceName);
			if (i < 0) return;
			sequenceIndex = i;
			frame = sequences[i].startFrame;
			pending = 0f;
			playing = playImmediately;
		}

		public void setAnimationWrapMode(GAFWrapMode mode) { wrapMode = mode; }
		public void play() { playing = true; }
		public void stop() { playing = false; }

		public void gotoAndPlay(uint frameNumber)
		{
			frame = frameNumber;
			pending = 0f;
			playing = true;
		}

		// One frame at most per Update, so that every frame number is seen in order.
		void Update()
		{
			if (!playing) return;
			pending += Time.deltaTime * frameRate;
			if (pending < 1f) return;
			pending -= 1f;
			GAFSequenceData s = currentSequence;
			if (frame < s.endFrame) { frame++; return; }
			if (wrapMode == GAFWrapMode.Loop) { frame = s.startFrame; return; }
			playing = false;
			if (on_stop_play != null) on_stop_play(this);
		}
	}
}

namespace GAF.Core
{
	public class GAFMovieClip : GAFInternal.Core.GAFBaseClip { }
	public class GAFBakedMovieClip : GAFInternal.Core.GAFBaseClip { }
}

// Namespaces the game's files import without using a type from them.
namespace GAF { internal class Namespace { } }
namespace GAF.Assets { internal class Namespace { } }
namespace GAF.Objects { internal class Namespace { } }
namespace GAF.Timeline { internal class Namespace { } }
