using UnityEngine;

/// <summary>
/// A mailbox row (a pooled Button_Mail); UI_MailBox only hands it back to its pool.
/// </summary>
public class Button_Mail : Actor
{
}
