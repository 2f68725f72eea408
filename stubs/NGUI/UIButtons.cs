// Stand-in for NGUI 2.x's button scripts: UIButton (isEnabled through the collider), UIButtonMessage, UIButtonOffset.
using UnityEngine;

public class UIButton : MonoBehaviour
{
	// A button whose collider is off gets no events.
	public bool isEnabled
	{
		get { Collider col = GetComponent<Collider>(); return col != null && col.enabled; }
		set { Collider col = GetComponent<Collider>(); if (col != null) col.enabled = value; }
	}

	protected virtual void OnEnable() { }
	protected virtual void OnDisable() { }
	protected virtual void OnPress(bool isPressed) { }
	protected virtual void OnHover(bool isOver) { }
}

public class UIButtonMessage : MonoBehaviour
{
	public GameObject target;
	public string functionName;
	// A click calls functionName(gameObject) on the target (this object by default).
	void OnClick()
	{
		if (!enabled || string.IsNullOrEmpty(functionName)) return;
		if (target == null) target = gameObject;
		target.SendMessage(functionName, gameObject, SendMessageOptions.DontRequireReceiver);
	}
}

public class UIButtonOffset : MonoBehaviour
{
	public Transform tweenTarget;
	public Vector3 pressed = new Vector3(2f, -2f, 0f);
	public float duration = 0.2f;

	[System.NonSerialized] Vector3 mPos;
	[System.NonSerialized] bool mStarted;

	void Start()
	{
		if (mStarted) return;
		mStarted = true;
		if (tweenTarget == null) tweenTarget = transform;
		mPos = tweenTarget.localPosition;
	}

	// The button was moved: its resting position is where it stands now.
	public void UpdateOriginPosition()
	{
		Start();
		mPos = tweenTarget.localPosition;
	}

	// NGUI puts the button back at rest when it is switched off mid-tween.
	void OnDisable()
	{
		if (!mStarted || tweenTarget == null) return;
		TweenPosition tp = tweenTarget.GetComponent<TweenPosition>();
		if (tp != null) tp.enabled = false;
		tweenTarget.localPosition = mPos;
	}

	void OnPress(bool isPressed)
	{
		if (!enabled) return;
		Start();
		TweenPosition.Begin(tweenTarget.gameObject, duration, isPressed ? mPos + pressed : mPos).method = UITweener.Method.EaseInOut;
	}
}
