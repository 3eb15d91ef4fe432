/*
 * Closes the game center panel by deactivating its game object.
 */
using UnityEngine;

public class UI_GameCenter : MonoBehaviour
{
    public void Close()
    {
        gameObject.SetActive(false);
    }

    public void ShowLeaderboards()
    {
    }

    public void ShowAchievement()
    {
    }
}
