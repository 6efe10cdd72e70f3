// Stand-in for the NGUI asset: UIWidget anchors, UIRoot.manualHeight, UISlider value and change callback, and the TweenScale/TweenPosition tweens.
using UnityEngine;
using UnityEngine.Events;

public class UIRect : MonoBehaviour
{
    public class AnchorPoint
    {
        public int absolute;
    }
    public AnchorPoint bottomAnchor = new AnchorPoint();
    public AnchorPoint topAnchor = new AnchorPoint();
}

public class UIWidget : UIRect { }

public class UIRoot : MonoBehaviour
{
    public int manualHeight = 720;
}

// Any change of value, from a user's drag or from code, fires onChange.
public class UISlider : MonoBehaviour
{
    float mValue;
    public UnityEvent onChange = new UnityEvent();
    public float value
    {
        get => mValue;
        set
        {
            float v = Mathf.Clamp01(value);
            if (v == mValue) return;
            mValue = v;
            onChange.Invoke();
        }
    }
    public void ForceUpdate() { }
}

// Plays from "from" to "to" over duration seconds of game time.
public abstract class UITweener : MonoBehaviour
{
    public float duration = 1f;
    float mTime = -1f;
    protected abstract void Sample(float factor);

    public void PlayForward()
    {
        mTime = 0f;
        Sample(0f);
    }

    void Update()
    {
        if (mTime < 0f) return;
        mTime += Time.deltaTime;
        float factor = duration > 0f ? Mathf.Clamp01(mTime / duration) : 1f;
        Sample(factor);
        if (factor >= 1f) mTime = -1f;
    }
}

public class TweenScale : UITweener
{
    public Vector3 from = Vector3.one;
    public Vector3 to = Vector3.one;
    protected override void Sample(float factor) => transform.localScale = Vector3.Lerp(from, to, factor);
}

public class TweenPosition : UITweener
{
    public Vector3 from;
    public Vector3 to;
    protected override void Sample(float factor) => transform.localPosition = Vector3.Lerp(from, to, factor);
}
