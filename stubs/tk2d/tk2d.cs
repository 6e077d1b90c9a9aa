// Stand-in for 2D Toolkit (tk2d): sprites and the sprite animator. There is no art: a sprite keeps
// the name it was set to, and every clip is one blank frame that completes on the next frame.
using System;
using UnityEngine;

public class tk2dSprite : MonoBehaviour {
	public string spriteName { get; private set; }
	public int SortingOrder { get; set; }
	public bool SetSprite (string name) { spriteName = name; return true; }
	// Blank art: every sprite is a one-unit square around its origin.
	public Bounds GetBounds () { return new Bounds(new Vector3(0f, 0f, 0f), new Vector3(1f, 1f, 0f)); }
}

public class tk2dSpriteAnimationFrame {
	public int eventInt;
}

public class tk2dSpriteAnimationClip {
	public string name;
	public tk2dSpriteAnimationFrame[] frames = { new tk2dSpriteAnimationFrame() };	// one frame, no event
}

// A played clip completes on the animator's next Update in a later frame of game time (so it waits
// while timeScale is 0) and then calls AnimationCompleted once. Blank frames carry no events, so
// AnimationEventTriggered is never called: the events only play sounds and move art.
public class tk2dSpriteAnimator : MonoBehaviour {
	public Action<tk2dSpriteAnimator, tk2dSpriteAnimationClip> AnimationCompleted;
	public Action<tk2dSpriteAnimator, tk2dSpriteAnimationClip, int> AnimationEventTriggered;
	public tk2dSpriteAnimationClip CurrentClip { get; private set; }
	public bool Playing { get; private set; }
	float playedAt;

	public void Play (string name) {
		CurrentClip = new tk2dSpriteAnimationClip { name = name };
		PlayFromFrame(0);
	}

	// Plays the current clip again (a blank default clip if none was played).
	public void PlayFromFrame (int frame) {
		if (CurrentClip == null) CurrentClip = new tk2dSpriteAnimationClip();
		Playing = true;
		playedAt = Time.time;
	}

	public void Stop () { Playing = false; }

	void Update () {
		if (!Playing || Time.time == playedAt) return;
		Playing = false;	// before the call: a handler may play the next clip
		if (AnimationCompleted != null) AnimationCompleted(this, CurrentClip);
	}
}
