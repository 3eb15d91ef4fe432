/*
 * Notice panel that initializes once per run. Because st_bNoticePanelOn is static and outlives
 * instances, Start calls Init only while it is false, and InitNoticePanelOn clears it to allow
 * another. Init on an instance already set up only shows the stamp, and Close hides the panel and
 * shows the stamp.
 */
using UnityEngine;
using System.Collections.Generic;

public class UI_Notice : MonoSingleton<UI_Notice>
{
    public GameObject NoticePanel;
    public GameObject ScrollView;
    public GameObject UI_Stamp;

    public bool IsInitNotice;
    Dictionary<int, PictureData> dic_PictureData = new Dictionary<int, PictureData>();

    private static bool st_bNoticePanelOn = false;

    public Dictionary<int, PictureData> pictureData
    {
        get { return dic_PictureData; }
    }

    protected override void Awake()
    {
        base.Awake();
    }

    void Start()
    {
        if (!st_bNoticePanelOn)
        {
            Init();
        }
    }

    public void Init()
    {
        if (IsInitNotice)
        {
            UI_Stamp.SetActive(true);
            return;
        }

        st_bNoticePanelOn = true;
        IsInitNotice = true;
    }

    public void InitNoticePanelOn()
    {
        st_bNoticePanelOn = false;
    }

    void Update()
    {
    }

    public void Close()
    {
        NoticePanel.SetActive(false);
        UI_Stamp.SetActive(true);
    }


    /// <summary>
    /// A picture texture with a flag for whether its download finished; these are kept by int key
    /// in the dictionary exposed as pictureData.
    /// </summary>
    public struct PictureData
    {
        public Texture2D picture;
        public bool IsDownLoadedComplete;
    }
}
