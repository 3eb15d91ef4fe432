// Stand-in for the NGUI UI library's controls and its click source: UIButton, UIProgressBar, UIScrollBar, UISlider,
// UIPopupList and UICamera. A click is what UICamera sends: the "OnClick" message to the clicked object, which a
// UIButton there answers by running its onClick list.
using System.Collections.Generic;
using UnityEngine;

/// <summary>A clickable button: runs its onClick delegates when clicked while enabled.</summary>
public class UIButton : MonoBehaviour
{
	/// <summary>The button whose onClick list is running, else null.</summary>
	public static UIButton current;

	public List<EventDelegate> onClick = new List<EventDelegate>();

	[SerializeField] bool m_IsEnabled = true;
	[SerializeField] string m_NormalSprite;

	/// <summary>Whether the button takes clicks; a disabled button's collider (if any) is switched off too.</summary>
	public bool isEnabled
	{
		get { return enabled && m_IsEnabled; }
		set
		{
			m_IsEnabled = value;
			Collider c = GetComponent<Collider>();
			if (c != null) c.enabled = value;
		}
	}

	/// <summary>
	/// The sprite shown while the button is in its normal state: setting it also shows it on the button's
	/// UISprite; unset, it is that sprite's current name.
	/// </summary>
	public string normalSprite
	{
		get
		{
			if (m_NormalSprite != null) return m_NormalSprite;
			UISprite s = GetComponent<UISprite>();
			return s != null ? s.spriteName : null;
		}
		set
		{
			m_NormalSprite = value;
			UISprite s = GetComponent<UISprite>();
			if (s != null && isEnabled) s.spriteName = value;
		}
	}

	// The "OnClick" message from UICamera.
	void OnClick()
	{
		if (current != null || !isEnabled) return;
		current = this;
		try { EventDelegate.Execute(onClick); }
		finally { current = null; }
	}

	/// <summary>The colour of the button's widget in its normal state.</summary>
	public Color defaultColor = Color.white;
	/// <summary>The colour of the button's widget while disabled.</summary>
	public Color disabledColor = new Color(0.5f, 0.5f, 0.5f, 1f);
}

/// <summary>A bar filled to a value from 0 to 1.</summary>
public class UIProgressBar : MonoBehaviour
{
	[SerializeField] float m_Value = 1f;

	/// <summary>The fill, clamped to 0..1.</summary>
	public float value
	{
		get { return m_Value; }
		set { m_Value = Mathf.Clamp01(value); }
	}
}

/// <summary>A progress bar the player can drag.</summary>
public class UISlider : UIProgressBar
{
	/// <summary>Moves the value to target over fTime seconds (unscaled) after fDelay seconds.</summary>
	public void SmoothUp(float target, float fDelay, float fTime)
	{
		StartCoroutine(_SmoothUp(target, fDelay, fTime));
	}

	System.Collections.IEnumerator _SmoothUp(float target, float fDelay, float fTime)
	{
		yield return new WaitForSeconds(fDelay);
		float start = value, t = 0f;
		while (t < fTime)
		{
			t += Time.unscaledDeltaTime;
			value = Mathf.Lerp(start, target, t / fTime);
			yield return null;
		}
		value = target;
	}
}

/// <summary>A drop-down list; only the font and atlas it draws with are kept.</summary>
public class UIPopupList : MonoBehaviour
{
	public UIAtlas atlas;
	public UIFont bitmapFont;
	public Font trueTypeFont;
}

/// <summary>The UI's input source. The host and the tests click through Click.</summary>
public class UICamera : MonoBehaviour
{
	/// <summary>
	/// A click on that object, as the UI camera delivers it: the "OnClick" message goes to the object's scripts
	/// (no receiver needed); an enabled UIButton there that isEnabled sets UIButton.current and runs its onClick.
	/// An inactive object takes no click.
	/// </summary>
	public static void Click(GameObject go)
	{
		if (go == null) return;
		go.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
	}
}

/// <summary>A scroll bar; only a field type here.</summary>
public class UIScrollBar : MonoBehaviour
{
}
