/*
 * Runs enumerator coroutines from one component's Update, keeping them as CoroutineNode entries in
 * a doubly linked list with the newest at the head. Each frame, updateAllCoroutines walks the list
 * and steps each node whose wait has ended. An int yield waits frames, a float waits seconds of
 * Time.time, a CoroutineNode waits until it finishes, and WaitForSeconds is handed to an engine
 * coroutine. A node whose enumerator ends is marked finished and unlinked.
 */
using UnityEngine;
using System.Collections;

[AddComponentMenu("Scripts/Global/Other/CoroutineManager")]

public class CoroutineManager : MonoBehaviour {
	/// <summary>
	/// Created on first use of Core, so every caller going through Core shares this one list.
	/// </summary>
	private static CoroutineManager _core;
	private CoroutineNode first;
	
	public static CoroutineManager Core {
		get {
			if (_core == null) {
				_core = new GameObject("CoroutineManager").AddComponent<CoroutineManager>();
			}
			
			return _core;
		}
	}

	void Update() {
		updateAllCoroutines(Time.frameCount, Time.time);
	}

	/// <summary>
	/// Puts the enumerator in a new head node and returns it so callers can pause, resume or yield
	/// on it; null gives null.
	/// </summary>
	public CoroutineNode startCoroutine(IEnumerator fiber) {
		if (fiber == null) {
			return null;
		}
		
		CoroutineNode coroutine = new CoroutineNode(fiber);
		addCoroutine(coroutine);
		
		return coroutine;
	}
	
	/// <summary>
	/// Keeping the enumerable lets replayCoroutine restart it from a fresh enumerator.
	/// </summary>
	public CoroutineNode startCoroutine(IEnumerable fiberSource) {
		if (fiberSource == null) {
			return null;
		}
		
		CoroutineNode coroutine = new CoroutineNode(fiberSource);
		addCoroutine(coroutine);
		
		return coroutine;
	}
	
	/// <summary>
	/// Drops the whole list without marking any node finished.
	/// </summary>
	public void stopAllCoroutines() {
		first = null;
	}

	public bool hasCoroutines() {
		return first != null;
	}

	private int currentFrame;
	private float currentTime;
	
	public void updateAllCoroutines(int frame, float time) {
		currentFrame = frame;
		currentTime = time;
		
		// The next node is read before stepping, because a step that finishes a node unlinks it
		// and clears its listNext.
		coroutine = first;
		while (coroutine != null) {
			listNext = coroutine.listNext;
			
			// Example: yielding 3 at frame 100 sets waitForFrame to 103, and the node steps again
			// once frame reaches 103.
			if (coroutine.waitForFrame > 0 && frame >= coroutine.waitForFrame) {
				coroutine.waitForFrame = -1;
				updateCoroutine(coroutine);
				
			} else if (coroutine.waitForTime > 0 && time >= coroutine.waitForTime) {
				coroutine.waitForTime = -1;
				updateCoroutine(coroutine);
				
			} else if (coroutine.waitForCoroutine != null && coroutine.waitForCoroutine.finished) {
				coroutine.waitForCoroutine = null;
				updateCoroutine(coroutine);
				
			} else if (coroutine.waitForBool) {
				coroutine.waitForBool = false;
				updateCoroutine(coroutine);
				
			} else if (coroutine.waitForFrame == -1 && coroutine.waitForTime == -1 &&
				coroutine.waitForCoroutine == null) {
				updateCoroutine(coroutine);
				
			}
			
			coroutine = listNext;
		}
		
	}

	private CoroutineNode coroutine;

	private IEnumerator fiber;
	
	private void updateCoroutine(CoroutineNode coroutine) {
		if (coroutine.paused) {
			return;
		}
		
		fiber = coroutine.fiberEnum;
		
		if (coroutine.fiberEnum.MoveNext()) {
			// A null yield counts as 1, a one-frame wait.
			var current = (fiber.Current == null) ? 1 : fiber.Current;
			
			// Type checks are exact, so a yielded long, double or other type throws.
			if (current.GetType() == typeof(int)) {
				coroutine.waitForFrame = (int)current;
				coroutine.waitForFrame += currentFrame;
				
			} else if (current.GetType() == typeof(float)) {
				coroutine.waitForTime = (float)current;
				// Example: yielding 0.33f at Time.time 10 resumes on the first pass with Time.time
				// at least 10.33.
				coroutine.waitForTime += currentTime;
				
			} else if (current.GetType() == typeof(WaitForSeconds) || current.GetType() == typeof(WaitForSecondsRealtime)) {
				// The engine keeps the length to itself, so one of its coroutines waits the
				// instruction out (scaled time for WaitForSeconds, real time for WaitForSecondsRealtime),
				// then lets the node go on.
				coroutine.waitForCoroutine = new CoroutineNode((IEnumerator)null);
				StartCoroutine(finishAfter(current, coroutine.waitForCoroutine));
				
			} else if (current.GetType() == typeof(CoroutineNode)) {
				coroutine.waitForCoroutine = (CoroutineNode)current;
				
			} else if (current.GetType() == typeof(bool)) {
				// True resumes next pass through the waitForBool branch, and false through the
				// no-wait branch.
				coroutine.waitForBool = (bool)current;
				
			} else {
				throw new System.ArgumentException("CoroutineScheduler: " +
					"Unexpected coroutine yield type: " + current.GetType());
				
			}
			
		} else {
			// finished releases nodes that yielded this one.
			coroutine.finished = true;
			removeCoroutine(coroutine);
			
		}
	}

	/// <summary>
	/// The engine's own StartCoroutine applies the instruction, then finishing the placeholder node
	/// frees the waiting node.
	/// </summary>
	private IEnumerator finishAfter(object instruction, CoroutineNode wait) {
		yield return instruction;
		wait.finished = true;
	}

	private CoroutineNode listNext;
	
	public void addCoroutine(CoroutineNode coroutine) {
		// Because a new node goes ahead of the one being walked, a node started during a pass
		// first steps on the next pass.
		if (first != null) {
			coroutine.listNext = first;
			first.listPrevious = coroutine;
		}
		first = coroutine;
	}
	
	public void removeCoroutine(CoroutineNode coroutine) {
		if (first == coroutine) {
			first = coroutine.listNext;
			
		} else if (coroutine.listNext != null) {
			coroutine.listPrevious.listNext = coroutine.listNext;
			coroutine.listNext.listPrevious = coroutine.listPrevious;
			
		} else if (coroutine.listPrevious != null) {
			coroutine.listPrevious.listNext = null;
			
		}
		
		coroutine.listPrevious = null;
		coroutine.listNext = null;
	}
	
	public void pauseCoroutine(CoroutineNode coroutine) {
		coroutine.paused = true;
	}
	
	public void resumeCoroutine(CoroutineNode coroutine) {
		coroutine.paused = false;
	}
	
	
	/// <summary>
	/// Only nodes built from an IEnumerable restart; the old node is unlinked without being marked
	/// finished.
	/// </summary>
	public CoroutineNode replayCoroutine(CoroutineNode coroutine) {
		
		if (coroutine.fiberSource != null) {
			CoroutineNode newCoroutine = new CoroutineNode(coroutine.fiberSource);
			removeCoroutine(coroutine);
			addCoroutine(newCoroutine);
			return newCoroutine;
		} else {
			return coroutine;
		}
	}

}

/// <summary>
/// One scheduled enumerator with its wait state; -1 and null mean no wait.
/// </summary>
public class CoroutineNode {
	public CoroutineNode listPrevious;
	public CoroutineNode listNext;
	
	public IEnumerable fiberSource;
	public IEnumerator fiberEnum;
	
	public bool paused;
	public bool finished;
	
	public int waitForFrame = -1;
	public float waitForTime = -1;
	public CoroutineNode waitForCoroutine;
	public bool waitForBool;
	
	public CoroutineNode(IEnumerable fiberSource) {
		this.fiberSource = fiberSource;
		this.fiberEnum = fiberSource.GetEnumerator();
	}
	
	public CoroutineNode(IEnumerator _fiber) {
		fiberEnum = _fiber;
	}
	
	/// <summary>
	/// Shares the same enumerator reference, so both nodes advance one sequence.
	/// </summary>
	public CoroutineNode(CoroutineNode cn) {
		fiberEnum = cn.fiberEnum;
	}
}
