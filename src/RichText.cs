/*
 * Lays out a chat message as NGUI children inside the widget on the same object. The message is
 * cut into plain text and four-character "::NN" codes; each known code becomes a 20-pixel sprite
 * from mAtlas, and other pieces become labels. A shared cursor starts 5 pixels inside the widget's
 * top-left corner, advances right and drops 24 pixels per new row. The widget grows by one row
 * when the cursor falls below its bottom margin. The layout is built once, in Start.
 */
using UnityEngine;
using System.Collections;

public class RichText : MonoBehaviour
{
    #region 对外函数
    public Font mFont;                  //默认字体
    public UIAtlas mAtlas;                //表情图集
    [HideInInspector,SerializeField]     //聊天信息
    public string mStrChatMsg = string.Empty;
    #endregion
    #region 默认常量
    private const int ElementSize = 20;
    private const int SymbolEmotionNum = 16;//表情符号数
    /// <summary>
    /// Index i of this array and of SymbolEmotionName pair a code with its sprite name.
    /// </summary>
    private readonly string[] SymbolEmotionTextCode = new string[SymbolEmotionNum] { "::01", "::02", "::03", "::04", "::05", "::06", "::07", "::08", "::09", "::10", "::11", "::12", "::13", "::14", "::15", "::16" };
    private readonly string[] SymbolEmotionName = new string[SymbolEmotionNum] { "11", "tubiao_001", "tubiao_baoguo_1", "tubiao_changdao", "tubiao_changjian", "tubiao_fuben_1", "tubiao_huodong_1", "tubiao_jiangjunling", "tubiao_jineng", "tubiao_shangdian_2", "tubiao_shanzi", "tubiao_shuanggujian", "tubiao_wujiang_2", "tubiao_xingxing", "tubiao_yuanfen1", "tubiao_zhucheng_2" };
    private string strSeparator = "::";
    #endregion
    #region 函数
    /************************************************************************/
    /* 聊天信息分割组 */
    /************************************************************************/
    private void ChatStringSplit(ref ArrayList arrSplit)
    {
        int nStartIndex = 0;//起始位置
        int nFindIndex = 0;//分隔符位置
        while (true)
        {
            //按照分隔符分割
            nFindIndex = mStrChatMsg.IndexOf(strSeparator, nStartIndex);
            //如果没找到
            if (nFindIndex == -1)
            {
                //如果没分割字符
                if (nStartIndex >= mStrChatMsg.Length)
                    break;
                //没分割字符串
                arrSplit.Add(mStrChatMsg.Substring(nStartIndex));
                break;
            }
            //如果分隔符前面有字符，则分割该字符
            if(nFindIndex-nStartIndex>0)
                arrSplit.Add(mStrChatMsg.Substring(nStartIndex, nFindIndex - nStartIndex));
            //如果分隔符后表情不完整
            if (nFindIndex + 4 > mStrChatMsg.Length)
            {
                arrSplit.Clear();
                //表情不完整
                return;
            }
            //分隔符
            arrSplit.Add(mStrChatMsg.Substring(nFindIndex, 4));
            //下一位置
            nStartIndex = nFindIndex + 4;
        }
    }
    /************************************************************************/
    /* 获取表情字符索引 */
    /************************************************************************/
    private int GetSymbolEmotion(string str)
    {
        if (str.IndexOf(strSeparator) != -1)
        {
            for (int i = 0; i < SymbolEmotionNum; i++)
            {
                if (str == SymbolEmotionTextCode[i])
                {
                    return i;
                }
            }
        }
        return -1;
    }
    void Start()
    {
        if (mStrChatMsg != string.Empty)
        {
            //初始化富文本的轮廓大小
            UIWidget parentWidget = this.gameObject.GetComponent<UIWidget>();
            // For a widget 200 wide and 100 high, the cursor starts at (-95, 45).
            Vector2 vec2Pos = new Vector2(5 - parentWidget.width / 2, parentWidget.height / 2 - 5);
            //字符分隔
            ArrayList arrChatSplit = new ArrayList();
            ChatStringSplit(ref arrChatSplit);
            //初始化聊天
            foreach (string t in arrChatSplit)
            {
                //按分隔符分割，如果找到返回分隔符号
                int nEmotionIndex=GetSymbolEmotion(t);
                int nReLabelLength = 0;
                if (nEmotionIndex != -1)
                {
                    AddSprite(t, ref parentWidget, ref vec2Pos, nEmotionIndex);
                }
                else
                {
                    // A positive result is the count of trailing characters that did not fit on
                    // the row; they go to a second AddLabel call on the next row.
                    if (0 < (nReLabelLength = AddLabel(t, ref parentWidget, ref vec2Pos)))
                    {
                        //获取剩下的字符串，继续填充
                        string strReChat = t.Substring(t.Length - nReLabelLength, nReLabelLength);
                        AddLabel(strReChat, ref parentWidget, ref vec2Pos);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Estimates width as 10 pixels for characters 0-255 and 20 pixels for the rest. It returns how
    /// many trailing characters overflow width, or 0 if all fit; offsetX is the used width when
    /// everything fits, else 0. With width 35, "abcd" leaves 25, 15, 5, then -5, so 1 character
    /// overflows; "ab" fits with offsetX 20.
    /// </summary>
    private int CalculateOffsetToFit(string text, int width, out int offsetX)
    {
        int textLength = 0;
        int textCharLength = 0;
        int leftWidth = width;
        for (int i = 0, imax = text.Length; i < imax; ++i)
        {
            textCharLength = (int)text[i];
            leftWidth -= (textCharLength >= 0 && textCharLength <= 255) ? 10 : 20;
            if (leftWidth < 0)
            {
                textLength = text.Length - i;
                break;
            }
        }

        offsetX = leftWidth < 0 ? 0 : width - leftWidth;
        return textLength;
    }

    /************************************************************************/
    /* 添加文字 */
    /************************************************************************/
    private int AddLabel(string strChat, ref UIWidget parentWidget, ref Vector2 vec2Position)
    {
        // NGUIText is static shared state; the wide rect and font size set here feed
        // CalculatePrintedSize below, and the rect width is put back to 0 before returning.
        NGUIText.rectWidth = 1000000;
        NGUIText.fontSize = ElementSize;

        UILabel label = NGUITools.AddWidget<UILabel>(gameObject);
        label.name = "Label";
        label.text = strChat;
        // The label may span from the cursor to 5 pixels short of the right edge; with width 200
        // and the cursor at -95, that is 190.
        label.width = parentWidget.width / 2 - 5 - (int)vec2Position.x;
        label.height = ElementSize;
        label.fontStyle = FontStyle.Normal;
        label.pivot = UIWidget.Pivot.TopLeft;
        label.fontSize = ElementSize;
        label.applyGradient = true;
        label.gradientBottom = new Color(0.7f, 0.7f, 0.7f);
        label.trueTypeFont = mFont;
        label.overflowMethod = UILabel.Overflow.ResizeFreely;
        label.color = Color.black;
        label.keepCrispWhenShrunk = UILabel.Crispness.Never;
        int strLeftWidth = 0;
        int textLength =  CalculateOffsetToFit(strChat , label.width , out strLeftWidth);
        // On overflow, the label keeps only the fitting prefix and the cursor moves to the start
        // of the next row; otherwise the cursor advances by the text's printed width.
        if (textLength > 0)
        {
            label.text = strChat.Substring(0, strChat.Length - textLength);
            label.transform.localPosition = new Vector3(vec2Position.x, vec2Position.y, 0);
            vec2Position.x = 5 - parentWidget.width / 2;
            vec2Position.y -= ElementSize + 4;
            //如果放不下换行
            if (vec2Position.y < 5 - parentWidget.height / 2)
                parentWidget.height +=  ElementSize + 4;
        }
        else
        {
            label.transform.localPosition = new Vector3(vec2Position.x, vec2Position.y, 0);
            Vector2 v = NGUIText.CalculatePrintedSize(strChat);
            vec2Position.x += v.x;
        }
        NGUIText.rectWidth = 0;
        return textLength;
    }


    /************************************************************************/
    /* 添加表情 */
    /************************************************************************/
    private void AddSprite(string strChat, ref UIWidget parentWidget, ref Vector2 vec2Position, int nSpriteNum)
    {
        UISprite sprite = NGUITools.AddWidget<UISprite>(gameObject);
        sprite.name = "Sprite";
        sprite.atlas = mAtlas;
        sprite.spriteName = SymbolEmotionName[nSpriteNum];
        sprite.pivot = UIWidget.Pivot.TopLeft;
        if (sprite.atlas != null && !string.IsNullOrEmpty(sprite.spriteName))
        {
            UISpriteData tSprite = sprite.atlas.GetSprite(sprite.spriteName);
            if (tSprite != null && tSprite.hasBorder)
                sprite.type = UISprite.Type.Sliced;
        }
        sprite.width = ElementSize;
        sprite.height = ElementSize;
        //如果拼接后大于框的缩小尺寸
        if (vec2Position.x + ElementSize > parentWidget.width / 2 - 5)
        {
            vec2Position.x = 5 - parentWidget.width / 2;
            vec2Position.y -= ElementSize + 4;
        }
        //如果放不下换行
        if (vec2Position.y < 5 - parentWidget.height / 2)
            parentWidget.height +=  ElementSize + 4;
        sprite.transform.localPosition = new Vector3(vec2Position.x, vec2Position.y, 0);
        vec2Position.x += ElementSize;
    }
    #endregion
}
