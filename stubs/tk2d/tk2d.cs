// Stand-in for 2D Toolkit (tk2d): sprites and the sprite animator. There is no art: a sprite keeps
// the name it was set to, and every clip is one blank frame that completes on the next frame.
using System;
using UnityEngine;

public class tk2dSprite : MonoBehaviour {
	public string spriteName { get; private set; }
	public int SortingOrder { get; set; }
	public void SetSprite (string name) { spriteName = name; }
	// Blank art: every sprite is a one-unit square.
	public Bounds GetBounds () { return new Bounds(new Vector3(1f, 1f, 0f)); }
}

public class tk2dSpriteAnimationFrame {
	public int eventInt;
}

public class tk2dSpriteAnimationClip {
	public tk2dSpriteAnimationFrame[] frames = { new tk2dSpriteAnimationFrame() };	// one frame, no event
}

// A played clip completes on the animator's next Update in a later frame of game time (so it waits
// while timeScale is 0) and then calls AnimationCompleted once. Blank frames carry no events, so
// AnimationEventTriggered is never called: the events only play sounds and move art.
public class tk2dSpriteAnimator : MonoBehaviour {
	public Action<tk2dSpriteAnimator, tk2dSpriteAnimationClip> AnimationCompleted;
	public Action<tk2dSpriteAnimator, tk2dSpriteAnimationClip, int> AnimationEventTriggered;
	tk2dSpriteAnimationClip clip = new tk2dSpriteAnimationClip();	// every clip is the same blank one
	bool playing;
	float playedAt;

	public void Play (string name) { PlayFromFrame(0); }

	// Plays the current clip again.
	public void PlayFromFrame (int frame) {
		playing = true;
		playedAt = Time.time;
	}

	public void Stop () { playing = false; }

	void Update () {
		if (!playing || Time.time == playedAt) return;
		playing = false;	// before the call: a handler may play the next clip
		if (AnimationCompleted != null) AnimationCompleted(this, clip);
	}
}
