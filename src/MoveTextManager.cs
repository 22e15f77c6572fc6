/*
 * Plays queued messages as a ticker of MoveCompenent strips inside a masked area. Start sizes the
 * mask and writes speed, gap and the right and left limits into MoveCompenent's statics, then Init
 * begins playback if nothing is playing. Each strip starts the next message once it has fully
 * entered and is recycled once it has left, and a round ends when every created strip is finished.
 * In loop mode the kept messages are queued again and replayed after loopTime seconds; otherwise
 * Init plays whatever was queued meanwhile.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MoveTextManager : MonoBehaviour
{

    #region 变量

    [SerializeField]
    private MoveTextCache textCache;
    [SerializeField]
    private bool isLoop = false;
    /// <summary>
    /// True from the first message of a round until its last strip is recycled; Init does nothing
    /// while it is set.
    /// </summary>
    private bool isPlay;
    /// <summary>
    /// Strips started and finished in the current round; the round ends when the two are equal.
    /// </summary>
    private int createdCount = 0;
    private int finishedCount = 0;
    private Queue<string> playPool = new Queue<string>();
    /// <summary>
    /// Messages kept for replay; only filled while isLoop is set.
    /// </summary>
    public List<string> cachePool = new List<string>();
    public float playSpeed = -110.0f;
    public float distance = 50.0f;
    public Vector2 showAreaSize = new Vector2(1200, 80);
    // 增加轮播时间变量
    [SerializeField]
    private float loopTime = 20.0f;


    /// <summary>
    /// Static, so only the first strip of all managers starts at the right edge and later strips
    /// start a gap further out; OnDestroy sets it back to true.
    /// </summary>
    public static bool isFirst = true;
    #endregion

    #region 方法

    // Use this for initialization
    void Start()
    {
        if (this.textCache != null)
        {
            this.GetComponentInChildren<Mask>().GetComponent<RectTransform>().sizeDelta = this.showAreaSize;
            MoveCompenent.distance = this.distance;
            MoveCompenent.speed = this.playSpeed;
            // A 1200-wide area gives startNode 600 and endNode -600, the right and left edges of
            // the mask.
            MoveCompenent.startNode = this.showAreaSize.x / 2.0f;
            MoveCompenent.endNode = -this.showAreaSize.x / 2.0f;
            this.Init();
        }
        else
        {
            Debug.LogWarning("textCache is null !");
        }
    }

    void Init()
    {
        if (!this.isPlay)
        {
            this.ShowText();
        }
    }


    /// <summary>
    /// 循环播放text
    /// </summary>
    void ShowText()
    {
        // An empty queue ends the chain, so the last strip's StartPlayEvent starts nothing.
        if (this.playPool.Count > 0)
        {
            this.isPlay = true;
            this.createdCount += 1;
            string str = this.playPool.Dequeue();
            GameObject obj = this.textCache.GetFromCache();
            if (obj)
            {
                obj.SetActive(true);
                MoveCompenent com = obj.GetComponent<MoveCompenent>();
                // Every strip calls back into this manager, first to start the next message and
                // later to be recycled.
                com.FinishPlayEvent = this.Recycle;
                com.StartPlayEvent = ShowText;

                com.FreshText(str);
                com.FreshPos(MoveTextManager.isFirst);
                if (MoveTextManager.isFirst)
                {
                    MoveTextManager.isFirst = false;
                }
            }
            else
            {
                Debug.LogWarning(" text is null !");
            }
        }
    }

    /// <summary>
    /// 播完过后：本次显示区域喇完，将其回收后重复利用
    /// </summary>
    void Recycle(MoveCompenent com)
    {
        if (com != null)
        {
            this.finishedCount += 1;
            com.FreshText(string.Empty);
            com.gameObject.SetActive(false);
            this.textCache.AddToCache(com.gameObject);

            // Only the last strip of a round resets the counters, e.g. with three strips created,
            // the round ends on the third recycle.
            if (this.finishedCount == this.createdCount)
            {
                this.finishedCount = 0;
                this.createdCount = 0;
                this.isPlay = false;
                this.IsLoop();
                if (!this.isLoop)
                {
                    this.Init();
                }
            }
        }
        else
        {
            Debug.LogWarning(" text is null !");
        }
    }

    void IsLoop()
    {
        if (this.isLoop)
        {
            this.playPool.Clear();
            int number = this.cachePool.Count;
            for (int i = 0; i < number; i++)
            {
                this.playPool.Enqueue(this.cachePool[i]);
            }
            // Init is invoked by name after loopTime seconds; OnDestroy cancels any pending call.
            this.Invoke("Init", loopTime);
        }
    }


    void EnqueueMessage(string message)
    {
        if (!string.IsNullOrEmpty(message))
        {
            this.playPool.Enqueue(message);
            if (this.isLoop)
            {
                this.cachePool.Add(message);
            }
        }
    }

    public void EnqueueMessage(List<string> messageList,bool isClear = false)
    {
        if (messageList != null)
        {
            if (isClear)
            {
                // isClear only empties the replay list; messages already waiting in the play queue
                // stay.
                this.cachePool.Clear();
            }
            foreach (string message in messageList)
            {
                this.EnqueueMessage(message);
            }
            this.Init();
        }
    }
    void OnDestroy()
    {
        CancelInvoke();
        isFirst = true;
    }
    #endregion
}
