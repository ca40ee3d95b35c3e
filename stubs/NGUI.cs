// Stand-in for the NGUI UI library: the widgets, button, slider, tweens and click listener the scripts use.
using UnityEngine;

public class UIEventListener : MonoBehaviour
{
    public delegate void VoidDelegate(GameObject go);

    public VoidDelegate onClick;

    public static UIEventListener Get(GameObject go)
    {
        UIEventListener listener = go.GetComponent<UIEventListener>();
        if (listener == null) listener = go.AddComponent<UIEventListener>();
        return listener;
    }

    // Sent by the engine (SendMessage("OnClick")) when the object is clicked.
    void OnClick()
    {
        if (!gameObject.activeInHierarchy) return;
        Collider c = gameObject.collider;
        if (c != null && !c.enabled) return;
        if (onClick != null) onClick(gameObject);
    }
}

public class UIWidget : MonoBehaviour
{
    public Color color = Color.white;

    public float alpha
    {
        get { return color.a; }
        set { color.a = value; }
    }
}

public class UILabel : UIWidget
{
    public string text = "";
}

public class UISprite : UIWidget
{
    public string spriteName = "";
    public float fillAmount = 1f;
}

public class UITexture : UIWidget
{
}

public class UISlider : MonoBehaviour
{
    private float mValue = 1f;

    public float value
    {
        get { return mValue; }
        set { mValue = value < 0f ? 0f : (value > 1f ? 1f : value); }
    }
}

public class UIButton : MonoBehaviour
{
    // The look UpdateColor last gave the button: true = normal colours, false = greyed out.
    public bool isEnabledLook = true;

    public void UpdateColor(bool shouldBeEnabled, bool immediate)
    {
        isEnabledLook = shouldBeEnabled;
    }
}

public class UIPlaySound : MonoBehaviour
{
    public float volume = 1f;
}

public class TweenScale : MonoBehaviour
{
    public Vector3 from = Vector3.one;
    public Vector3 to = Vector3.one;
    // Told when the tween finishes: the object, and the method sent to it.
    public GameObject eventReceiver;
    public string callWhenFinished;
    private bool mForward = true;

    public void PlayForward() { mForward = true; transform.localScale = to; enabled = true; }

    public void PlayReverse() { mForward = false; transform.localScale = from; enabled = true; }

    // A tween reaches its end at once; one with a receiver then finishes: it turns itself off and tells the receiver.
    void Update()
    {
        transform.localScale = mForward ? to : from;
        if (eventReceiver == null) return;
        enabled = false;
        eventReceiver.SendMessage(callWhenFinished);
    }
}

public class TweenAlpha : MonoBehaviour
{
    public float from = 1f;
    public float to = 1f;
    private bool mForward = true;

    public void PlayForward() { mForward = true; SetAlpha(to); enabled = true; }

    public void PlayReverse() { mForward = false; SetAlpha(from); enabled = true; }

    void Update()
    {
        SetAlpha(mForward ? to : from);
    }

    void SetAlpha(float a)
    {
        UIWidget w = GetComponent<UIWidget>();
        if (w != null) w.alpha = a;
    }
}

public class SpringPosition : MonoBehaviour
{
    public Vector3 target = Vector3.zero;

    void Update()
    {
        transform.localPosition = target;
        enabled = false;
    }
}

public class UISpriteAnimation : MonoBehaviour
{
}

public class UIAtlas : MonoBehaviour
{
}
