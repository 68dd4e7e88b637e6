// Small working replacement of the NGUI classes the game's scripts call (not NGUI itself): labels, sprites,
// buttons with their click delegates, panels, the spring that moves a panel, tweens and a UI sound. Nothing
// is drawn; NGUI's camera would send OnClick to a button, as a test does.
using System.Collections.Generic;
using UnityEngine;

public class UIRect : MonoBehaviour
{
	public UIRect parent
	{
		get
		{
			for (Transform t = transform.parent; t != null; t = t.parent)
				if (t.GetComponent<UIRect>() != null) return t.GetComponent<UIRect>();
			return null;
		}
	}
}

public class UILabel : MonoBehaviour
{
	public string text = "";
}

public class UISprite : UIRect
{
	public string spriteName = "";

	// There is no atlas to size the sprite from.
	public void MakePixelPerfect() { }
}

public class UIPanel : UIRect
{
	public Vector2 clipOffset;
}

public class EventDelegate
{
	public delegate void Callback();
	Callback callback;

	public static EventDelegate Add(List<EventDelegate> list, Callback callback)
	{
		EventDelegate d = new EventDelegate { callback = callback };
		list.Add(d);
		return d;
	}

	internal void Execute() { callback(); }
}

public class UIButton : MonoBehaviour
{
	public static UIButton current;
	public List<EventDelegate> onClick = new List<EventDelegate>();

	void OnClick()
	{
		current = this;
		foreach (EventDelegate d in onClick.ToArray()) d.Execute();
		current = null;
	}
}

// Springs the panel's local position to target, then switches itself off.
public class SpringPanel : MonoBehaviour
{
	public Vector3 target;
	public float strength = 10;

	/// <summary>
	/// Moves only the local position; NGUI's SpringPanel also shifts the panel's clipOffset by the
	/// opposite amount, which this stub never does.
	/// </summary>
	void Update()
	{
		Vector3 next = transform.localPosition + (target - transform.localPosition) * Mathf.Clamp01(strength * Time.deltaTime);
		if ((next - target).magnitude < 0.5f)
		{
			next = target;
			enabled = false;
		}
		transform.localPosition = next;
	}
}

public abstract class UITweener : MonoBehaviour
{
	public enum Style { Once, Loop, PingPong }
	public Style style = Style.Once;
	public float duration = 1;
	float factor;
	float direction = 1;

	public void ResetToBeginning()
	{
		factor = direction > 0 ? 0 : 1;
		OnUpdate(factor);
	}

	public void Play(bool forward)
	{
		direction = forward ? 1 : -1;
		enabled = true;
	}

	void Update()
	{
		factor += direction * Time.deltaTime / duration;
		if (style == Style.Loop && factor > 1) factor -= 1;
		else if (style == Style.PingPong && (factor > 1 || factor < 0))
		{
			direction = -direction;
			factor = factor > 1 ? 2 - factor : -factor;
		}
		else if (style == Style.Once && (factor >= 1 || factor <= 0))
		{
			factor = Mathf.Clamp01(factor);
			enabled = false;
		}
		OnUpdate(factor);
	}

	protected abstract void OnUpdate(float factor);

	protected static T Begin<T>(GameObject go, float duration) where T : UITweener
	{
		T tween = go.GetComponent<T>() ?? go.AddComponent<T>();
		tween.duration = duration;
		tween.style = Style.Once;
		tween.direction = 1;
		tween.factor = 0;
		tween.enabled = true;
		return tween;
	}
}

public class TweenPosition : UITweener
{
	public Vector3 from, to;

	protected override void OnUpdate(float factor) { transform.localPosition = from + (to - from) * factor; }

	public static TweenPosition Begin(GameObject go, float duration, Vector3 pos)
	{
		// NGUI's TweenPosition.Begin with a duration of zero or less jumps to pos at once and
		// disables the tween; this stub has no such case.
		TweenPosition tween = Begin<TweenPosition>(go, duration);
		tween.from = go.transform.localPosition;
		tween.to = pos;
		return tween;
	}
}

public class TweenScale : UITweener
{
	public Vector3 from, to;

	protected override void OnUpdate(float factor) { transform.localScale = from + (to - from) * factor; }

	public static TweenScale Begin(GameObject go, float duration, Vector3 scale)
	{
		TweenScale tween = Begin<TweenScale>(go, duration);
		tween.from = go.transform.localScale;
		tween.to = scale;
		return tween;
	}
}

public static class NGUITools
{
	static AudioSource source;

	public static AudioSource PlaySound(AudioClip clip)
	{
		if (source == null) source = new GameObject("NGUITools sound").AddComponent<AudioSource>();
		source.PlayOneShot(clip);
		return source;
	}
}
