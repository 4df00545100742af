/*
 * Holds the widget references the chat window works with, set on the prefab rather than in code.
 * Each of the three bottom panels is a BottomPanel, whose IsShow flag is kept apart from whether
 * its object is active. The expression and item panels each pair a UITable parent with a template
 * object and left and right arrow buttons. The numbered bottom fields name the six bottom-row
 * buttons in their left-to-right order of number.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Widgets of the chat window: channel tabs, the chat list, the input and its bottom panels
/// (expressions, items, speak channels) and the voice recording marks.
/// </summary>
public class ChatWindowData : Window
{
    /// <summary>
    /// A bottom panel; IsShow records whether the window has it open.
    /// </summary>
    public class BottomPanel : MonoBehaviour
    {
        /// <summary>
        /// SetActive does not touch this flag, so it can differ from the object's active state
        /// unless both are set.
        /// </summary>
        public bool IsShow;

        /// <summary>
        /// Deactivating the object also hides every child widget of the panel.
        /// </summary>
        public void SetActive(bool value)
        {
            gameObject.SetActive(value);
        }
    }

    /// <summary>
    /// Expressions, items and speak channels each get their own panel.
    /// </summary>
    public BottomPanel bottomExpressionObj;
    public BottomPanel bottomItemObj;
    public BottomPanel bottomSpeakChannelObj;
    public GameObject bottomAreaParent;
    public GameObject bottomExsLeftArrowBtn;
    public GameObject bottomExsRightArrowBtn;
    public GameObject bottomItemLeftArrowBtn;
    public GameObject bottomItemRightArrowBtn;
    public GameObject bottom_1lockBtnObj;
    public GameObject bottom_2expressionOpenBtnObj;
    public GameObject bottom_3bagOpenBtnObj;
    public GameObject bottom_4speakChannelOpenBtnObj;
    public GameObject bottom_5openAudioBtnObj;
    public GameObject bottom_6sendChatBtnObj;
    /// <summary>
    /// One entry per chat channel tab.
    /// </summary>
    public List<GameObject> channelTabBtns;
    /// <summary>
    /// The text being typed before sending.
    /// </summary>
    public UIInput chatContent;
    public GameObject chatListParentObj;
    /// <summary>
    /// Recording marks: cancel, countdown, recording and tip objects shown while voice is recorded.
    /// </summary>
    public GameObject chatSpeechCancelObj;
    public UILabel chatSpeechCountDownLbl;
    public GameObject chatSpeechRecordingObj;
    public GameObject chatSpeechTipObj;
    public GameObject closeBtn;
    public UITable expressionParentTable;
    public GameObject expressionTemplate;
    public UITable itemParentTable;
    public GameObject itemTemplate;
    public GameObject keyBoardBtnObj;
    public GameObject maskBgObj;
    public UITable mySaychanneSelect;
    public GameObject offsetObj;
    public UISprite scrollBGSpt;
    public UISprite scrollFGSpt;
    public GameObject scroolViewObj;
    public GameObject speakChannelBgSpt;
    /// <summary>
    /// The five channels a message can be spoken in.
    /// </summary>
    public GameObject speakChannelComplexBtn;
    public UILabel speakChannelDesLbl;
    public GameObject speakChannelFamilyBtn;
    public GameObject speakChannelPrivateBtn;
    public GameObject speakChannelTeamBtn;
    public GameObject speakChannelWorldBtn;
    public UILabel voiceSpeakBtnLbl;
    public GameObject voiceSpeakBtnObj;
}
