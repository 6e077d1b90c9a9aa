// Stand-in for NGUI (widgets, tweens, camera, progress bar, grid, scroll view, button sound).
// Nothing is drawn: each keeps what a person would see (label text, sprite name, fill, tween state).
using UnityEngine;

public class UIWidget : MonoBehaviour {
	public Color color { get; set; } = Color.white;
}

public class UILabel : UIWidget {
	public string text { get; set; } = "";
}

public class UISprite : UIWidget {
	float fill = 1f;
	public string spriteName { get; set; }
	// Kept within 0..1 as NGUI does (the gauges rely on it to stop at full and empty).
	public float fillAmount {
		get { return fill; }
		set { fill = value < 0f ? 0f : value > 1f ? 1f : value; }
	}
}

// Nothing is drawn, so there is nothing to wait for: PlayForward switches a tween on at its end, a
// tween that plays reaches its end in its first frame and calls onFinished (the scene's On Finished
// list, a plain assignable delegate), and ResetToBeginning makes it play again when next shown.
public class UITweener : MonoBehaviour {
	bool finished;
	public System.Action onFinished;
	public void PlayForward () { enabled = true; }
	public void ResetToBeginning () { finished = false; }
	void Update () {
		if (finished) return;
		finished = true;
		if (onFinished != null) onFinished();
	}
}
public class TweenAlpha : UITweener {}
public class TweenScale : UITweener {
	// At its end a popup has grown to full size (NGUI's default end scale).
	public new void PlayForward () { base.PlayForward(); transform.localScale = new Vector3(1f, 1f, 1f); }
}
public class TweenColor : UITweener {}

// Touch input comes from the start's taps; these flags hold what the game switches.
public class UICamera : MonoBehaviour {
	public bool useTouch = true;
	public bool allowMultiTouch = true;
}

// No dragging here, so a bar stays where it was set (the top, 0, at first).
public class UIProgressBar : MonoBehaviour {
	public float value { get; set; }
}

// No layout is drawn, so there are no cells to place and no scroll offset to reset.
public class UIGrid : MonoBehaviour {
	public void Reposition () {}
}
public class UIScrollView : MonoBehaviour {
	public void ResetPosition () {}
}

// The clip a button would play when tapped.
public class UIPlaySound : MonoBehaviour {
	public AudioClip audioClip;
}
