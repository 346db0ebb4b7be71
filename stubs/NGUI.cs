// Stand-in for NGUI: the widgets the game sets (sprite name, label text, depth, colour, alpha) and
// its alpha tween, run on the game clock. There is no atlas or renderer, so nothing is drawn.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public Color color = Color.white;
	public int depth;
	public float alpha { get { return color.a; } set { color.a = value; } }
}

public class UISprite : UIWidget
{
	public string spriteName;
	public float fillAmount = 1f;
}

public class UILabel : UIWidget
{
	public string text;
	public int fontSize;
	public int maxLineCount;
}

//アトラスがないのでコマは送らない
public class UISpriteAnimation : MonoBehaviour
{
	public string namePrefix;
	public void ResetToBeginning() { }
}

/// <summary>
/// NGUI's TweenRotation and TweenPosition animate rotation and position. These stub classes have no
/// members, so adding one moves nothing.
/// </summary>
public class TweenRotation : MonoBehaviour { }

public class TweenPosition : MonoBehaviour { }

public class TweenAlpha : MonoBehaviour
{
	public float from = 1f;
	public float to = 1f;
	public float duration = 1f;
	public float delay;
	float fValue = 1f;
	float fStartTime = -1f;
	bool bForward = true;

	//同じオブジェクトのウィジェットのアルファ(なければ自分の値)
	public float value
	{
		get { return gameObject.TryGetComponent(out UIWidget w) ? w.alpha : fValue; }
		set { if (gameObject.TryGetComponent(out UIWidget w)) w.alpha = value; fValue = value; }
	}

	public static TweenAlpha Begin(GameObject go, float duration, float alpha)
	{
		TweenAlpha tw = go.GetComponent<TweenAlpha>() ?? go.AddComponent<TweenAlpha>();
		tw.from = tw.value;
		tw.to = alpha;
		tw.duration = duration;
		tw.bForward = true;
		tw.fStartTime = -1f;
		tw.enabled = true;
		if (duration <= 0f)
		{
			tw.value = alpha;
			tw.enabled = false;
		}
		return tw;
	}

	public void PlayReverse()
	{
		bForward = false;
		fStartTime = -1f;
		enabled = true;
	}

	void Update()
	{
		if (fStartTime < 0f) fStartTime = Time.time + delay;
		if (Time.time < fStartTime) return;
		float f = duration > 0f ? Mathf.Clamp01((Time.time - fStartTime) / duration) : 1f;
		value = bForward ? from + (to - from) * f : to + (from - to) * f;
		if (f >= 1f) enabled = false;
	}
}
