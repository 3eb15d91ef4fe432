/*
 * Last game result panel holding reward, gold, enchant and pet widgets; enabling it calls
 * UpdateUI, and Close hides it by deactivating its game object.
 */
using UnityEngine;

public class UI_LastGameResult : MonoBehaviour 
{
    public GameObject m_RewardBoxPivot;
    public Button_ItemIcon m_Button_ItemIcon;
    public UILabel m_GetGoldLabel;
    public Popup_Recommend_Enchant m_RecommendEnchantPopup;



    // 펫
    public GameObject m_NormalBackground;
    public GameObject m_PetBackground;
    public UILabel m_PetNameLabel;
    public UISprite m_PetIconSpr;

	void        OnEnable()
	{
        UpdateUI();
	}


    void UpdateUI()
    {
        
	}


    public void Close()
    {
        gameObject.SetActive(false);
    }
}
