/*
 * Runs the chat panel's four tabs: quick phrases, expressions, chat history and game messages,
 * each with a button and a view whose contents are built only when the tab is first shown. Start
 * subscribes to ChatManager callbacks and requests three cell prefabs from the "chat" bundle, and
 * whichever request finishes last lets InitChatView pick the starting tab. Tab changes go through
 * SwitchButton, which records the tab in ChatManager.chatViewType. Together with inputWord, that
 * lets the panel restore its tab and typed text when it is reopened after an auto-close. History
 * and game messages are read in pages of 20 from cloned ChatManager lists, and each further page
 * is inserted at the top whenever the view is scrolled to its top.
 */
using System.Collections;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The button GameObjects must keep the names QuickWordButton, ExpressionButton, ChatMsgButton and
/// GameMsgButton, because SwitchButton and SetSelectedButtonSprite dispatch on those names.
/// </summary>
public class ChatView : MonoBehaviour {
    //表情Id
    private int[] smileIds = new int[] { 32, 33, 1, 2, 3, 5, 7, 9, 11, 13, 14, 15, 17, 18, 19, 20, 22, 23, 24, 26, 28, 29 };
    /// <summary>
    /// Expression ids for mouseContent, built once by SwitchMouseExpress. Like smileIds, each id
    /// names its sprite as "expression_" plus the id, so 121 gives "expression_121", and is stored
    /// on the cell's ExpressionController, with cells created in array order.
    /// </summary>
    private int[] mouseIds = new int[] { 121, 122, 101, 102, 103, 104, 105, 106, 107, 108, 109, 110, 111, 112, 113, 114, 115, 116, 117, 118, 119, 120 };
    //快捷短语按钮
    public GameObject quickWordButton;
    //表情按钮
    public GameObject expressionButton;
    //聊天记录按钮
    public GameObject chatMsgButton;
    //游戏消息按钮
    public GameObject gameMsgButton;
    //快捷短语视图
    public GameObject quickWord;
    //表情视图
    public GameObject expression;
    //聊天记录试图
    public GameObject chatMsg;
    //游戏消息视图
    public GameObject gameMsg;
    //快捷短语内容
    public GameObject quickWordContent;
    //熊内容
    public GameObject smileContent;
    //鼠内容
    public GameObject mouseContent;
    //聊天记录内容
    public GameObject chatMsgContent;
    //游戏消息内容
    public GameObject gameMsgContent;
    //聊天Input
    public InputField chatInputField;
    //熊Image
    public Image smileImage;
    //鼠Image
    public Image mouseImage;
    //熊Toggle
    public GameObject smileToggle;
    //鼠Toggle
    public GameObject mouseToggle;
    //鼠表情视图
    public GameObject mouseView;
    //熊表情视图
    public GameObject smileView;
    //快捷短语加载完成
    private bool isLoadQuickWords;
    //聊天记录加载完成
    private bool isLoadChatMsg;
    //表情加载完成
    private bool isLoadExpression;
    //游戏消息加载完成
    private bool isLoadGameMsg;
    //老鼠表情加载完成
    private bool isLoadMouseExpress;

    //快捷短语预制物是否加载
    private bool isLoadQuickWordPrefs;
    //聊天记录预制物是否加载
    private bool isLoadChatMsgPrefs;
    //表情预制物是否加载
    private bool isLoadExpressionPrefs;
    //每次加载的数量
    private const int perPageCount = 20;
    //聊天记录翻页类
    private ScrollRectPageLoad chatMsgPage;
    //游戏消息翻页类
    private ScrollRectPageLoad gamemsgPage;
    //聊天记录滚动条
    public Scrollbar scrollbarChatInfo;
    //游戏消息滚动条
    public Scrollbar scrollbarGameMsg;
    //按钮箭头
    [SerializeField]
    private List<GameObject> buttonArrows;

    //快捷短语预制物
    private GameObject quickWordPrefs;
    //聊天记录预制物
    private GameObject chatMsgPrefs;
    //表情预制物
    private GameObject expressionPrefs;
    public GameObject chatMsgViewport;

    //start
    void Start() {
        // Both pagers get the page size of 20, and their currentCount is the index of the next
        // list entry to load.
        chatMsgPage = new ScrollRectPageLoad(perPageCount);
        gamemsgPage = new ScrollRectPageLoad(perPageCount);
        // These two handlers are added with +=, so OnDestroy must remove them;
        // showChatMsgViewDeleagte below is assigned with =, replacing whatever handler it held.
        Singleton<ChatManager>.Instance.ShowChatMsg += ShowChatMsg;
        Singleton<ChatManager>.Instance.showGameMsgDelegate += RefreshGameMsg;
        Singleton<ChatManager>.Instance.showChatMsgViewDeleagte = ShowChatMsgView;

        //先加载预制物
        if (quickWordPrefs == null) {
            // The three prefab requests may finish in any order. Each sets its own flag and calls
            // InitChatView, which does nothing until all three flags are set. The this != null
            // check drops callbacks that arrive after the panel is destroyed, and a request that
            // returns no object leaves its flag false, so the tabs are never selected.
            MonoBehaviorSingleton<AssetManager>.Instance.GetAssetBundle<GameObject>("QuickWordCell", "chat", this, (requester) => {
                if (requester != null && this != null) {
                    var prefs = requester.GetObject("QuickWordCell");
                    if (prefs != null) {
                        quickWordPrefs = prefs as GameObject;
                        isLoadQuickWordPrefs = true;
                        InitChatView();
                    }
                }
            });
        }
        // Same pattern for the cell prefab that both the history and game-message tabs
        // instantiate.
        if (chatMsgPrefs == null) {
            MonoBehaviorSingleton<AssetManager>.Instance.GetAssetBundle<GameObject>("ChatMsgCell", "chat", this, (requester) => {
                if (requester != null && this != null) {
                    var prefs = requester.GetObject("ChatMsgCell");
                    if (prefs != null) {
                        chatMsgPrefs = prefs as GameObject;
                        isLoadChatMsgPrefs = true;
                        InitChatView();
                    }
                }
            });
        }
        // Expression cell prefab; LoadExpressionCell builds no cell while this is still null.
        if (expressionPrefs == null) {
            MonoBehaviorSingleton<AssetManager>.Instance.GetAssetBundle<GameObject>("ExpressionCell", "chat", this, (requester) => {
                if (requester != null && this != null) {
                    var prefs = requester.GetObject("ExpressionCell");
                    if (prefs != null) {
                        expressionPrefs = prefs as GameObject;
                        isLoadExpressionPrefs = true;
                        InitChatView();
                    }
                }
            });
        }
        //关闭包厢、最小化聊天窗口
        Singleton<ChatManager>.Instance.ShowRoomChatInfo(false);
    }

    //Update
    void Update() {

    }

    //OnDestroy
    void OnDestroy() {
        //记录输入框的内容
        if (Singleton<ChatManager>.Instance.isAutoClose) {
            // Saved only when ChatManager flags an auto-close; InitChatView puts this text back on
            // the next open and then clears it.
            Singleton<ChatManager>.Instance.inputWord = chatInputField.text;
        }
        // Unsubscribing here keeps ChatManager from calling back into a destroyed panel.
        Singleton<ChatManager>.Instance.ShowChatMsg -= ShowChatMsg;
        Singleton<ChatManager>.Instance.showGameMsgDelegate -= RefreshGameMsg;
        Singleton<ChatManager>.Instance.showChatMsgViewDeleagte -= ShowChatMsgView;
        // Releases the two bundles this panel and its expression cells load from; the null check
        // skips unloading when no AssetManager instance exists.
        if (MonoBehaviorSingleton<AssetManager>.Instance != null) {
            MonoBehaviorSingleton<AssetManager>.Instance.Unload("chat");
            MonoBehaviorSingleton<AssetManager>.Instance.Unload("expression");
        }

        //开启包厢
        Singleton<ChatManager>.Instance.ShowRoomChatInfo(true);
    }

    //初始化聊天界面
    private void InitChatView() {
        // Runs only once all three prefabs are loaded, and earlier calls do nothing. With no saved
        // state, the history tab is the one opened.
        if (isLoadQuickWordPrefs && isLoadChatMsgPrefs && isLoadExpressionPrefs) {
            Config.ChatViewType type = Config.ChatViewType.chatMsg;
            //输入框如果自动关闭-记录输入框内容
            if (Singleton<ChatManager>.Instance.isAutoClose) {
                // Restores the text and tab saved in OnDestroy, then clears inputWord and
                // isAutoClose so the restore happens once.
                chatInputField.text = (string)Singleton<ChatManager>.Instance.inputWord.Clone();
                Singleton<ChatManager>.Instance.inputWord = string.Empty;
                Singleton<ChatManager>.Instance.isAutoClose = false;
                type = Singleton<ChatManager>.Instance.chatViewType;
            }
            // Maps the view type to its tab button; any other value leaves the tab selection
            // untouched.
            switch (type) {
                case Config.ChatViewType.quickWord:
                    SwitchButton(quickWordButton);
                    break;
                case Config.ChatViewType.expression:
                    SwitchButton(expressionButton);
                    break;
                case Config.ChatViewType.chatMsg:
                    SwitchButton(chatMsgButton);
                    break;
                case Config.ChatViewType.gameMsg:
                    SwitchButton(gameMsgButton);
                    break;
                default:
                    break;
            }
        }
    }

    private void SetArrowActive(GameObject btn, bool active) {
        // FindChild looks the arrow up by path under the button; a button without one is skipped.
        var arrow = btn.transform.FindChild("Image/Arrow");
        if (arrow != null) {
            arrow.gameObject.SetActive(active);
        }
    }

    //选择Button
    public void SwitchButton(GameObject button) {
        // All four arrows are cleared first, so only the chosen button's arrow is left on.
        SetArrowActive(quickWordButton, false);
        SetArrowActive(expressionButton, false);
        SetArrowActive(chatMsgButton, false);
        SetArrowActive(gameMsgButton, false);

        SetArrowActive(button, true);

        // Dispatches on the GameObject name, so an unrecognised name changes only the arrows. Each
        // case swaps the button sprites, shows its view, builds its contents on the first visit
        // only, and stores the tab for InitChatView.
        switch (button.name) {
            case "QuickWordButton":
                SetSelectedButtonSprite(button.transform.Find("Image").GetComponent<Image>(), "chat_quick_selected");
                SwitchViewVisible(quickWord);
                if (!isLoadQuickWords) {
                    LoadQuickWords(Singleton<ChatManager>.Instance.GetQuickWords());
                    isLoadQuickWords = true;
                }
                Singleton<ChatManager>.Instance.chatViewType = Config.ChatViewType.quickWord;
                break;
            case "ExpressionButton":
                SetSelectedButtonSprite(button.transform.Find("Image").GetComponent<Image>(), "chat_expression_selected");
                SwitchViewVisible(expression);
                if (!isLoadExpression) {
                    // Both set-selector images load from the "expression" bundle. Only the smile
                    // set's cells are built here; the mouse set waits for SwitchMouseExpress.
                    GameObjectUtility.LoadImgTextures(smileImage, "expression_18", "expression", this);
                    GameObjectUtility.LoadImgTextures(mouseImage, "expression_101", "expression", this);
                    LoadExpression();
                    isLoadExpression = true;
                }
                SetSmileViewClose();
                Singleton<ChatManager>.Instance.chatViewType = Config.ChatViewType.expression;
                break;
            case "ChatMsgButton":
                SetSelectedButtonSprite(button.transform.Find("Image").GetComponent<Image>(), "chat_chatmsg_selected");
                SwitchViewVisible(chatMsg);
                if (!isLoadChatMsg) {
                    // The first visit loads the first page and scrolls. After that the flag lets
                    // ShowChatMsg add live messages, which it ignores before then.
                    RefreshChatMsg();
                    isLoadChatMsg = true;
                }
                Singleton<ChatManager>.Instance.chatViewType = Config.ChatViewType.chatMsg;
                break;
            case "GameMsgButton":
                SetSelectedButtonSprite(button.transform.Find("Image").GetComponent<Image>(), "chat_gamemsg_selected");
                SwitchViewVisible(gameMsg);
                if (!isLoadGameMsg) {
                    // Same pattern as the history tab, with live lines arriving through
                    // RefreshGameMsg(string).
                    RefreshGameMsg();
                    isLoadGameMsg = true;
                }
                Singleton<ChatManager>.Instance.chatViewType = Config.ChatViewType.gameMsg;
                break;
            default:
                break;
        }
    }

    //表情进入后显示消息记录
    public void ShowChatMsgView() {
        // Registered with ChatManager in Start; brings the history tab to the front.
        SwitchButton(chatMsgButton);
    }

    //选择鼠标表情
    public void SwitchMouseExpress(bool isOn) {
        Log.PrintLog("-------------SwitchMouseExpress: " + isOn);
        // Builds the mouse cells on the first call whatever isOn is; later calls only log.
        if (!isLoadMouseExpress) {
            isLoadMouseExpress = true;
            for (int i = 0, count = mouseIds.Length; i < count; i++) {
                var expressionId = "expression_" + mouseIds[i];
                LoadExpressionCell(mouseIds[i], expressionId, mouseContent);
            }
        }
    }

    //设置表情的Show
    void SetSmileViewClose() {
    }

    //加载快捷短语
    private void LoadQuickWords(ArrayList list) {
        // Each entry is cast to string and put on a new cell. The cell copies the content's scale,
        // and SetParent with false keeps that local scale instead of recomputing it from world
        // space.
        for (int i = 0, count = list.Count; i < count; i++) {
            string quickWord = list[i] as string;
            GameObject cell = GameObject.Instantiate(quickWordPrefs);
            GameObjectUtility.ReplaceTextContent(cell, "Button/Text", quickWord);
            cell.transform.localScale = quickWordContent.transform.localScale;
            cell.transform.SetParent(quickWordContent.transform, false);
            GameObjectUtility.ThaiTextFont(cell.transform.FindChild("Button/Text").GetComponent<Text>(), null);
        }
    }

    //下拉刷新聊天记录
    private void RefreshChatMsg() {
        //从0开始记载
        chatMsgPage.currentCount = 0;
        // Resets the page offset so this page starts at index 0; cells already under
        // chatMsgContent are left in place.
        LoadChatMsg();
        StartCoroutine(ChangeMsgScrollValue(scrollbarChatInfo));
    }

    //加载聊天记录
    private void LoadChatMsg() {
        // Works on a shallow clone, so changes to ChatManager.ChatMsgs during the loop cannot
        // shift the indices being read.
        ArrayList list = (ArrayList)Singleton<ChatManager>.Instance.ChatMsgs.Clone();
        int count = list.Count;
        //防止加载超过总条数
        for (int i = 0, loadCount = chatMsgPage.GetPageCount(count); i < loadCount; i++) {
            var chatInfo = list[chatMsgPage.currentCount] as Model.ChatInfo;
            LoadChatMsg(chatInfo, true);
            chatMsgPage.currentCount++;
        }
    }

    //加载的时候更新Scroll滚动条
    private IEnumerator ChangeMsgScrollValue(Scrollbar scrollbar) {
        // Sets value to 0 after a 0.1 s delay, so the change happens after the cells added before
        // the coroutine started; a missing scrollbar is skipped.
        yield return new WaitForSeconds(0.1f);
        if (scrollbar != null) {
            scrollbar.value = 0;
        }
    }

    //加载聊天记录
    public void LoadChatMsg(Model.ChatInfo chatInfo, bool isSetAsFirstSibling) {
        // Builds one history line from the sender name run through SetKeywordColor with the same
        // colour tag GameMsgFormat uses, a colon, and the message. With isSetAsFirstSibling true
        // the line goes to the top, as paged history does; with false it stays at the bottom, as
        // live messages do.
        GameObject cell = GameObject.Instantiate(chatMsgPrefs);
        Text nameText = cell.GetComponent<Text>();
        GameObjectUtility.ThaiTextFont(nameText, null);
        nameText.text = Utility.SetKeywordColor(chatInfo.name, "<color=#f5af39ff>") + ":" + chatInfo.msg;
        cell.transform.localScale = chatMsgContent.transform.localScale;
        cell.transform.SetParent(chatMsgContent.transform, false);

        if (isSetAsFirstSibling) {
            cell.transform.SetAsFirstSibling();
        }
    }

    //清除除MsgInfos以外的物体
    private void ClearAllChild(GameObject parent) {
        // Destroy takes effect at the end of the frame, so childCount and the child indices stay
        // valid for the whole loop.
        if (parent == null) {
            return;
        }
        for (int i = 0, count = parent.transform.childCount; i < count; i++) {
            var childTransform = parent.transform.GetChild(i);
            if (childTransform != null) {
                Destroy(childTransform.gameObject);
            }
        }
    }

    //聊天记录ScrollView的变化
    public void ChatMsgScrollValueChange(Vector2 position) {
        // Each time the view reaches its top, the next page is loaded starting at
        // chatMsgPage.currentCount.
        if (position.y >= 1) {
            Log.PrintLog("++++++++++++++++++++++++++++++ChatMsgScrollValueChange");
            //ScrollRect滑到顶部
            LoadChatMsg();
        }
    }
    //游戏消息ScrollView的变化
    public void GameMsgScrollValueChange(Vector2 position) {
        // Same as the history handler, paging through game messages.
        if (position.y >= 1) {
            Log.PrintLog("++++++++++++++++++++++++++++++GameMsgScrollValueChange");
            //ScrollRect滑到顶部
            LoadGameMsg();
        }
    }

    //下拉刷新游戏消息
    private void RefreshGameMsg() {
        // Same paging as RefreshChatMsg, over ChatManager.GameMsgs.
        gamemsgPage.currentCount = 0;
        LoadGameMsg();
        StartCoroutine(ChangeMsgScrollValue(scrollbarGameMsg));
    }

    //加载游戏消息
    private void LoadGameMsg() {
        // Entries are cast to String, and the clone keeps the indices fixed while cells are built.
        ArrayList list = (ArrayList)Singleton<ChatManager>.Instance.GameMsgs.Clone();
        int count = list.Count;
        for (int i = 0, loadCount = gamemsgPage.GetPageCount(count); i < loadCount; i++) {
            var msg = list[gamemsgPage.currentCount] as String;
            LoadGameMsg(msg, true);
            gamemsgPage.currentCount++;
        }
    }

    /// <summary>
    /// Game messages reuse the history cell prefab and only set its text, with no name formatting.
    /// </summary>
    public void LoadGameMsg(string msg, bool isSetAsFirstSibling) {
        GameObject cell = GameObject.Instantiate(chatMsgPrefs);
        GameObjectUtility.ThaiTextFont(cell.GetComponent<Text>(), null);
        cell.GetComponent<Text>().text = msg;
        cell.transform.localScale = gameMsgContent.transform.localScale;
        cell.transform.SetParent(gameMsgContent.transform, false);

        if (isSetAsFirstSibling) {
            cell.transform.SetAsFirstSibling();
        }

    }

    //新的游戏消息
    private void RefreshGameMsg(string msg) {
        // Ignored until the game-message tab has been opened once. After that the line is added at
        // the bottom and scrolled to.
        if (!isLoadGameMsg) {
            return;
        }
        LoadGameMsg(msg, false);
        // Counting the live cell keeps currentCount equal to the number of cells shown, so the
        // next page starts past it.
        gamemsgPage.currentCount++;
        StartCoroutine(ChangeMsgScrollValue(scrollbarGameMsg));
    }

    //加载表情
    private void LoadExpression() {
        for (int i = 0, count = smileIds.Length; i < count; i++) {
            var expressionId = "expression_" + smileIds[i];
            LoadExpressionCell(smileIds[i], expressionId, smileContent);
        }
    }

    //加载具体cell
    private void LoadExpressionCell(int expressionId, string spritePath, GameObject parent) {
        // Returns without a cell if the expression prefab has not loaded yet.
        if (expressionPrefs == null) {
            return;
        }
        GameObject cell = GameObject.Instantiate(expressionPrefs);
        ExpressionController controller = cell.GetComponent<ExpressionController>();
        // The id stored here is what ExpressionController.ClickCell sends as the emoji message.
        controller.expressionId = expressionId;
        GameObjectUtility.LoadImgTextures(cell.GetComponent<Image>(), spritePath, "expression", this);
        cell.transform.localScale = parent.transform.localScale;
        cell.transform.SetParent(parent.transform, false);
    }

    //显示聊天Info
    public void ShowChatMsg(Model.ChatInfo chatInfo) {
        // Called by ChatManager for each chat message. Nothing is added before the history tab is
        // first opened.
        if (!isLoadChatMsg) {
            return;
        }
        // Only phrase and emoji messages become history lines; interactive emoticons, game
        // messages and other types are dropped here.
        var type = (Config.ChatType)chatInfo.type;
        switch (type) {
            case Config.ChatType.kChatTypePhrase:
            case Config.ChatType.kChatTypeEmoj:
                LoadChatMsg(chatInfo, false);
                chatMsgPage.currentCount++;
                StartCoroutine(ChangeMsgScrollValue(scrollbarChatInfo));
                break;
            case Config.ChatType.kChatTypeInteractiveEmoticons:
                break;
            case Config.ChatType.kChatTypeGame:
                break;
            default:
                break;
        }
    }

    //发送聊天信息
    public void SendChatMsg(string msg) {
        // Sending is blocked while ChatManager marks an auto-close, and null or empty text is
        // ignored.
        if (Singleton<ChatManager>.Instance.isAutoClose) {
            return;
        }
        if (string.IsNullOrEmpty(msg)) {
            return;
        }
        // Sent as a phrase under the player's own id and nickname. The input is cleared only after
        // SendChat returns.
        uint userId = Singleton<Player>.Instance.UserId;
        Config.ChatType chatType = Config.ChatType.kChatTypePhrase;
        string nickName = Singleton<Player>.Instance.NickName;
        Singleton<ChatManager>.Instance.SendChat(userId, chatType, msg, nickName);
        chatInputField.text = string.Empty;
    }

    //切换视图
    private void SwitchViewVisible(GameObject view) {
        // Hides all four views, then shows the chosen one, so passing one of them leaves exactly
        // that view active.
        quickWord.SetActive(false);
        expression.SetActive(false);
        chatMsg.SetActive(false);
        gameMsg.SetActive(false);
        view.SetActive(true);
    }

    //设置被选择button图片
    private void SetSelectedButtonSprite(Image image, string spritePath) {
        //其他的全设置为非选择状态
        if (!image.transform.parent.name.Equals("QuickWordButton")) {
            // The selected image is recognised by its parent's name, so image must be the "Image"
            // child of one of the four buttons. Each other button gets its unselected sprite, and
            // this one gets spritePath, all from the "chat" bundle.
            GameObjectUtility.LoadImgTextures(quickWordButton.transform.Find("Image").GetComponent<Image>(), "chat_quick_unselected", "chat", this);
        }
        if (!image.transform.parent.name.Equals("ExpressionButton")) {
            GameObjectUtility.LoadImgTextures(expressionButton.transform.Find("Image").GetComponent<Image>(), "chat_expression_unselected", "chat", this);
        }
        if (!image.transform.parent.name.Equals("ChatMsgButton")) {
            GameObjectUtility.LoadImgTextures(chatMsgButton.transform.Find("Image").GetComponent<Image>(), "chat_chatmsg_unselected", "chat", this);
        }
        if (!image.transform.parent.name.Equals("GameMsgButton")) {
            GameObjectUtility.LoadImgTextures(gameMsgButton.transform.Find("Image").GetComponent<Image>(), "chat_gamemsg_unselected", "chat", this);
        }
        GameObjectUtility.LoadImgTextures(image, spritePath, "chat", this);
    }
}
