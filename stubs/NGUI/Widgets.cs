// Stand-in for the NGUI interface kit: the slider, the label, the event listener that NGUI's camera
// drives by sending "OnClick" and "OnPress" to the touched object, and NGUITools.RandomRange. Only
// what the game's scripts call; nothing is drawn. Written for this project; not NGUI's code.
using UnityEngine;

public class UISlider : MonoBehaviour
{
	float current = 1;

	/// <summary>Kept within 0 to 1.</summary>
	public float sliderValue
	{
		get { return current; }
		set { current = value < 0 ? 0 : value > 1 ? 1 : value; }
	}
}

public class UILabel : MonoBehaviour
{
	public string text = "";
}

public class UIEventListener : MonoBehaviour
{
	public delegate void VoidDelegate(GameObject go);

	public delegate void BoolDelegate(GameObject go, bool state);

	public VoidDelegate onClick;
	public BoolDelegate onPress;

	/// <summary>The object's listener, added when it has none.</summary>
	public static UIEventListener Get(GameObject go)
	{
		UIEventListener listener = go.GetComponent<UIEventListener>();
		return listener != null ? listener : go.AddComponent<UIEventListener>();
	}

	void OnClick()
	{
		if (onClick != null) onClick(gameObject);
	}

	void OnPress(bool isPressed)
	{
		if (onPress != null) onPress(gameObject, isPressed);
	}
}

public static class NGUITools
{
	/// <summary>Both ends included.</summary>
	public static int RandomRange(int min, int max)
	{
		return Random.Range(min, max + 1);
	}
}
