using UnityEngine;

/// <summary>
/// The modal message box: a title, a message and its buttons; the object is shown only while the box is open.
/// Accept (or the single OK button) closes it and runs the caller's callback; Cancel closes it and runs onCancel.
/// </summary>
public class MessageBoxController : MonoSingleton<MessageBoxController>
{
	public UILabel m_TitleLabel;
	public UILabel m_MessageLabel;
	public UILabel m_AcceptLabel;
	public UILabel m_CancelLabel;
	public Camera m_Camera;
	public GameObject m_NetworkWaitImage;

	private EventDelegate.Callback m_OnAccept;
	private EventDelegate.Callback m_OnCancel;

	protected override void Awake()
	{
		base.Awake();
		gameObject.SetActive(false);
	}

	/// <summary>Two buttons: buttonLabels[0] cancels, buttonLabels[1] accepts.</summary>
	public void MessageBox(EventDelegate.Callback onCancel, EventDelegate.Callback onAccept, UISprite icon, string[] buttonLabels, string message, UIAtlas iconAtlas, string title)
	{
		Open(title, message, buttonLabels[1], buttonLabels[0], onAccept, onCancel);
	}

	/// <summary>One OK button.</summary>
	public void MessageBox(MESSAGE_KIND eKind, EventDelegate.Callback onOK, string message, int iValue, UISprite icon, string okLabel, string title)
	{
		Open(title, message, okLabel, null, onOK, null);
	}

	private void Open(string title, string message, string acceptLabel, string cancelLabel, EventDelegate.Callback onAccept, EventDelegate.Callback onCancel)
	{
		m_TitleLabel.text = title;
		m_MessageLabel.text = message;
		m_AcceptLabel.text = acceptLabel;
		m_CancelLabel.text = cancelLabel;
		m_CancelLabel.gameObject.SetActive(cancelLabel != null);
		m_OnAccept = onAccept;
		m_OnCancel = onCancel;
		gameObject.SetActive(true);
		CLogger.Log("MessageBox [" + title + "] " + message);
	}

	public void ClickAccept()
	{
		gameObject.SetActive(false);
		if (m_OnAccept != null)
			m_OnAccept();
	}

	public void ClickCancel()
	{
		gameObject.SetActive(false);
		if (m_OnCancel != null)
			m_OnCancel();
	}

	/// <summary>Switches the message box's camera on or off.</summary>
	public void ApplyCameraEnable(bool bEnable)
	{
		m_Camera.enabled = bEnable;
	}

	/// <summary>Shows or hides the image that tells the player the game waits for the network.</summary>
	public void SetNetworkWaitImage(bool bShow)
	{
		m_NetworkWaitImage.SetActive(bShow);
	}

	/// <summary>The lobby's cash shop screen, which screens open on a tab to offer more currency.</summary>
	public UI_CashShop m_CashShopUI;

	/// <summary>Two buttons, "Cancel" and "Accept"; accepting runs onAccept.</summary>
	public void MessageBox(EventDelegate.Callback onAccept, string message)
	{
		Open(string.Empty, message, "Accept", "Cancel", onAccept, null);
	}

	/// <summary>One OK button.</summary>
	public void AlertPop(string message, EventDelegate.Callback onOK = null, string title = null)
	{
		Open(title, message, "OK", null, onOK, null);
	}

	/// <summary>The accept button; its click runs ClickAccept.</summary>
	public GameObject AcceptBtn;

	void Start()
	{
		UIButton button = AcceptBtn.GetComponent<UIButton>();
		if (button == null)
			button = AcceptBtn.AddComponent<UIButton>();
		button.onClick.Add(new EventDelegate(ClickAccept));
	}
}
