/*
 * Drives the three-column slot machine screen. A lever pull or the ten-spin button checks the
 * table's small blind, the seat and the chips, then sends a play request through SlotManager. The
 * server result arrives in FreshSlotResultInfo, which starts the reels. FixedUpdate then runs
 * SlotMove, which stops the columns one at a time and sets SlotEnd. FinishSlot settles the chips,
 * shows any reward, and either queues the next automatic spin or goes back to idle. The state
 * field orders the flow: SlotDefault is idle, SlotRequire means a request is pending, SlotRun
 * means the reels are spinning.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System;
using Model;
using System.Collections.Generic;

/// <summary>
/// Slot机台主界面 Script
/// </summary>
public class SlotView : SlotBase
{

    

    #region 公开脚本变量

    public GameObject getAwardView;

    public GameObject helpView;

  
    public GameObject slotLevelListView;


    public GameObject slotMachine;
  
    public GameObject[] ActivityDecorateionObj;

    //动画特效的播放速率曲线
    public AnimationCurve curve;

    //状态文本
    public Text stateText;

    //奖池文本
    public Text potNameText;

    //奖池金额文本
    public Text PotValueText;

    //获得奖励的文本
    public Text rewardText;

    //奖金列表文本
    public Text ruleTitleText;

    //奖池奖励的文本
    public Text ruleDesText;

 
    public Button slotLevelBtn;

    public Button helpBtn;

    public Button audoTenBtn;

    public Button barBtn;

    public Button closeBtn;

    public Button boxBtn;

    public Button closePotLevelBtn;


    //brushSlotlayer的渲染material
    public Material material;

    //Slot的scrollview位置节点
    public Transform[] slotScrollViewNodes;

   
   
    //Slot的子节点显示图
    public Sprite[] sprites;

    #endregion


    #region 私有脚本变量

    

   
  
    bool isShowSlotLevelList = false;

 
    //弹出奖励窗口时间控制
    float curveTime = 0;

   
    //当前机台状态
    SlotMachineState state;

    public ToggleGroup tg;

    public GameObject ruleNode;

    
    //拉动条
    SlotTouchMove touchMove;

   
    /// <summary>
    /// Level toggles in display order; SlotLevelInit gives index 0 level 1.
    /// </summary>
    public List<GameObject> slotLevelList;

    
    /// <summary>
    /// Rule rows in the order ShowRules creates them, so row i matches text entry i there.
    /// </summary>
    public List<GameObject> slotRuleCells;
    #endregion



    #region 接口方法

    //初始化
    protected override void Init()
    {
        // Passes true to the decoration controllers when the recharge flag equals 1.
        RefreshActivityDecorateion(Singleton<ChristmasRechargeManager>.Instance.isRecharged == 1);
        Singleton<SlotManager>.Instance.SlotLevelInit();
        Singleton<SlotManager>.Instance.currentRoomId = (int)Singleton<RoomDataCenter>.Instance.roomId.Value;
        Singleton<SlotManager>.Instance.startPos = transform.position;
        // The lever drives play: a full pull calls Roker, and any accepted drag first calls
        // StartPoker to hide the last reward.
        touchMove = barBtn.GetComponent<SlotTouchMove>();
        touchMove.FinishHandle = Roker;
        touchMove.StartHandle = StartPoker;
        touchMove.isRokerEnable = true;
        touchMove.isAutoTen = false; 
        FinishSlotHandle = FinishSlot;
        // Three columns of seven cells; the layout, the objs grid and the reel setup below are
        // sized from these values, so they are set before SetPos and the asset load.
        slotTypeNumber = 7;
        slotListNumber = 3;
        slotSpeed = 100f;
        autoTimes = 10;
        current_autoTimes = 0;
        rotationTime = 1f;
        coordinates = SetPos(0, 0f, slotTypeNumber, 132f, 152f, 30f);

        SlotLevelInit();

        // The cell prefab loads asynchronously. The callback checks this != null because the view
        // can be destroyed before the bundle arrives. The reel cells are built only inside that
        // callback.
        MonoBehaviorSingleton<AssetManager>.Instance.GetAssetBundle<GameObject>("SlotCell", "slotcell", (requester) =>
        {
            if (requester != null && this != null)
            {
                var asObj = requester.GetObject("SlotCell");

                if (asObj != null)
                {
                    slotCellPrefab = asObj as GameObject;


                    objs = new GameObject[slotListNumber, slotTypeNumber];
                    SetSlotController(slotListNumber, slotSpeed, 1134f, -162f);
                    InitSlot(slotListNumber, slotTypeNumber, slotScrollViewNodes, sprites, objs, coordinates, slots);
                    SetSprite(sprites);

                }
            }
        });
        GameObjectUtility.ThaiTextFont(audoTenBtn.GetComponentInChildren<Text>());
        GameObjectUtility.ThaiTextFont(potNameText);
        GameObjectUtility.ThaiTextFont(stateText);
        GameObjectUtility.ThaiTextFont(ruleTitleText);
        GameObjectUtility.ThaiTextFont(ruleDesText);
        audoTenBtn.GetComponentInChildren<Text>().text = LocalizeString.LocalizeStringKey("slot_start");
        potNameText.text = LocalizeString.LocalizeStringKey("slot_pot_title");
        stateText.text = LocalizeString.LocalizeStringKey("slot_start_type");
        ruleTitleText.text = LocalizeString.LocalizeStringKey("slot_money_list");
        ruleDesText.text = LocalizeString.LocalizeStringKey("slot_pot_prize_des");


        // Shows the current level's bet and pot before any handler is attached.
        ShowSlotType();
        
        //按钮添加
        slotLevelBtn.onClick.AddListener(SlotLevelTypeOnClick);
        helpBtn.onClick.AddListener(HelpBtnOnClick);
        boxBtn.onClick.AddListener(BoxOnClick);
        audoTenBtn.onClick.AddListener(AutoPlayTenTimesOnClick);
        closeBtn.onClick.AddListener(CloseSlot);
        // Shows the pot already known, then subscribes for later pushes and results; OnDisable
        // removes both subscriptions.
        FreshSynSlotPotInfo(Singleton<SlotManager>.Instance.synSlotPotInfo);
        Singleton<SlotManager>.Instance.GetSlotResultHandle += FreshSlotResultInfo;
        Singleton<SlotManager>.Instance.GetSynSlotPotInfoHandle += FreshSynSlotPotInfo;
        closePotLevelBtn.onClick.AddListener(HidePotLevelView);
        state = SlotMachineState.SlotDefault;

     
        Singleton<ActivityManager>.Instance.activityDecorateRefreshDelegate += RefreshActivityDecorateion;
    }
    /// <summary>
    /// Runs through the lever's StartHandle on each accepted drag, so a reward panel closes as soon
    /// as the lever moves.
    /// </summary>
    void StartPoker()
    {
        getAwardView.SetActive(false);
    }

    //Rorker
   
    void Roker()
    {   
        // A pull during an auto run with a request pending uses up one remaining spin and sends
        // the request after 0.2 s. Any other pull is a manual spin: it needs a small blind of at
        // least 20, a seat, no auto run, and chips for one bet at the current level.
        if (touchMove.isAutoTen&& state == SlotMachineState.SlotRequire)
        {
            if (current_autoTimes > 0)
            {
                current_autoTimes--;   
            }
            StartCoroutine(AutoPlaySlot());
        }
        else
        {
            HidePotLevelView();
            if (Singleton<RoomDataCenter>.Instance.blind.smallBlind >= 20u)
            {
                if (Singleton<Player>.Instance.IsSitdown)
                {
                    if (current_autoTimes == 0)
                    {
                        if (Singleton<Player>.Instance.GameChips >= Singleton<SlotManager>.Instance.GetSlotLevelValue(Singleton<SlotManager>.Instance.slotLevel))
                        {
                            // The lever stays disabled until FinishSlot or DelayRoker enables it
                            // again, so a second pull cannot send another request while one is
                            // pending.
                            if (state == SlotMachineState.SlotDefault)
                            {
                                touchMove.isRokerEnable = false;
                                state = SlotMachineState.SlotRequire;
                                Singleton<SlotManager>.Instance.SendPlaySlot();
                            }

                            else
                            {
                                // A pull while not idle only sets the state back to SlotDefault;
                                // no request is sent.
                                state = SlotMachineState.SlotDefault;
                            }
                        }
                        else
                        {
                            NormalTipMessage.ShowNormalTipMessage(LocalizeString.LocalizeStringKey("slot_toast_noenough_money"));

                        }
                    }
                }
                else
                {
                    NormalTipMessage.ShowNormalTipMessage(LocalizeString.LocalizeStringKey("slot_toast_sitdown"));
                }

            }
            else
            {
                NormalTipMessage.ShowNormalTipMessage(LocalizeString.LocalizeStringKey("slot_toast"));
            }
           
        }
      
    }

    
    /// <summary>
    /// Slot旋转
    /// </summary>
    /// <param name="scrollData"></param>
    /// <param name="slots"></param>
    /// <param name="isRun"></param>
    /// <param name="callback"></param>
    protected void SlotMove(SlotScrollModel scrollData, SlotController[] slots, ref bool isRun, StopSlotCallBack callback)
    {
      
        // Counts the columns already stopped in this pass; a column that stops during this pass is
        // counted on the next call.
        int stoppedSlots = 0;

        // Time since the spin began; FinishSlot resets it to 0.
        showAwardTime += Time.deltaTime;
        
        for (int i = 0; i < slots.Length; i++)
        {
          
            if (slots[i].isPlay)
            {
                // After 0.3 s of spinning, the material effect turns on while a column is still
                // playing.
                if (showAwardTime >= 0.3f&&material!=null)
                {
                    MaterialManage(true,material);
                }

                // Columns stop one at a time in index order. Only the column that matches
                // current_showAwardControler adds to calcuteTime, and it stops once that reaches
                // 0.3 s. For example, column 0 stops first, the controller moves to 1, and only
                // then does column 1 start counting.
                if (showAwardTime >= delayTime)
                {
                    if (current_showAwardControler == i)
                    {
                        slots[i].calcuteTime += Time.deltaTime;
                        if (slots[i].calcuteTime >= 0.3f)
                        {
                            slots[i].isPlay = false;
                            slots[i].isStop = true;
                            if (material!=null)
                            {
                                MaterialManage(false, material);
                            }
                            
                            CalcutePos(slots[i].slotObjs,i);
                            
                            current_showAwardControler++;
                        }
    
                    }
                    
    
                }
                else
    
                {
                    // Mathf.Lerp clamps its factor to 1, so this sets the speed to slotSpeed until
                    // delayTime passes.
                    slots[i].speed = Mathf.Lerp(0, slotSpeed, 2.0f);
    
                }
               
            }
    
            else
            {
                stoppedSlots++;
                // The callback fires only for a run in SlotRun; switching to SlotEnd keeps later
                // passes from firing it again. FixedUpdate passes a null callback, so from there
                // this step only changes the state.
                if (stoppedSlots == slots.Length && state == SlotMachineState.SlotRun)
                {
                    state = SlotMachineState.SlotEnd;
                    
                    if (callback != null)
                    {
                        callback();
                    }
                    
                }

            }
        }

       
    }
    /// <summary>
    /// Settles a finished spin. It reports the finish status, shows the new pot, puts every cell
    /// back at its start position, and resets the stop order and timer for the next spin.
    /// </summary>
    void FinishSlot()
    {
        if (Singleton<SlotManager>.Instance.SlotStatusHandle != null)
        {
            Singleton<SlotManager>.Instance.SlotStatusHandle(SlotDebug.SlotStatus.SlotFinish);
        }
        PotValueText.text = NumberFormatter.ValueToStringAddCommaMoney(Singleton<SlotManager>.Instance.potMoney);
        current_showAwardControler = 0;
        ResetPos();

        showAwardTime = 0;


        uint slotMoney = Singleton<SlotManager>.Instance.slotResultInfo.slotMoney;
        // Chips are replaced by the server's total rather than adjusted by the win.
        Singleton<Player>.Instance.GameChips = Singleton<SlotManager>.Instance.slotResultInfo.gameMoney;
        if (slotMoney>0)
        {
            getAwardView.SetActive(true);
            rewardText.text = NumberFormatter.ValueToStringAddCommaMoney(slotMoney);
            // During an auto run the reward panel hides itself after 3 s, so it does not cover
            // later spins; after a manual spin it stays until something else hides it.
            if (touchMove.isAutoTen && current_autoTimes > 0)
            {
                Invoke("HideReward", 3f);
            }

        }
       
        


        // Another automatic spin needs chips for one more bet. For example, at a bet of 1000, 1500
        // chips continue the run, while 900 chips stop it with a toast and return to idle.
        if (current_autoTimes > 0)
        {
            if (Singleton<Player>.Instance.GameChips >= Singleton<SlotManager>.Instance.GetSlotLevelValue(Singleton<SlotManager>.Instance.slotLevel))
            {
                if (Singleton<Player>.Instance.IsSitdown)
                {
                    StartCoroutine(DelayRoker());
                }
                else
                {
                    NormalTipMessage.ShowNormalTipMessage(LocalizeString.LocalizeStringKey("slot_toast_sitdown"));
                    // Leaving the seat during an auto run closes the whole slot view.
                    CloseSlot();
                }
            }
            else
            {
                state = SlotMachineState.SlotDefault;
                touchMove.isRokerEnable = true;
                touchMove.isAutoTen = false;
                audoTenBtn.GetComponentInChildren<Text>().text = LocalizeString.LocalizeStringKey("slot_start"); 
                current_autoTimes = 0;
                NormalTipMessage.ShowNormalTipMessage(LocalizeString.LocalizeStringKey("slot_toast_noenough_money"));
            }
        }

        else
        {
            // A manual spin, or the last automatic one, returns to idle and enables the lever
            // again.
            state = SlotMachineState.SlotDefault;  
            touchMove.isRokerEnable = true;
            touchMove.isAutoTen = false;
            audoTenBtn.GetComponentInChildren<Text>().text = LocalizeString.LocalizeStringKey("slot_start"); 
        }



    }


    /// <summary>
    /// Waits 1 s between automatic spins, then checks the counter again, because the auto button
    /// can cancel the run during the wait. If the run is still on, it marks a request pending and
    /// calls touchMove.AutoRoker.
    /// </summary>
    IEnumerator DelayRoker()
    {
        yield return new WaitForSeconds(1f);
        if (current_autoTimes == 0)
        {
            state = SlotMachineState.SlotDefault;
            touchMove.isRokerEnable = true;
            touchMove.isAutoTen = false;
            yield break;
        }
        state = SlotMachineState.SlotRequire;
        touchMove.AutoRoker();

    }

    /// <summary>
    /// Moves cell y of every column back to coordinates[y], the layout computed in Init, so each
    /// spin starts from the same positions; coordinates needs at least as many entries as a column
    /// has cells.
    /// </summary>
    void ResetPos()
    {
        int length = slots.Length;
        for (int i = 0; i < length; i++)
        {
            int cellCount = slots[i].slotObjs.Length;
            for (int y = 0; y < cellCount; y++)
            {

                slots[i].slotObjs[y].GetComponent<RectTransform>().anchoredPosition3D = coordinates[y];
            }
        }
    }

    /// <summary>
    /// Starts the three columns 0.1 s apart, left to right; it indexes slots 0 to 2 directly,
    /// matching slotListNumber 3.
    /// </summary>
    protected override IEnumerator PlaySlot()
    {
        BeginSlot(slots[0], slotSpeed);

        yield return new WaitForSeconds(0.1f);

        BeginSlot(slots[1], slotSpeed);

        yield return new WaitForSeconds(0.1f);

        BeginSlot(slots[2], slotSpeed);
    }
    /// <summary>
    /// Called by name through Invoke in FinishSlot.
    /// </summary>
    void HideReward()
    {
        getAwardView.SetActive(false);
    }


    /// <summary>
    /// 设置Slot旋转初始随机节点
    /// </summary>
    /// <param name="sprites"></param>
    protected override void SetSprite(Sprite[] sprites)
    {
        if (sprites == null)
        {
            return;
        }

        // Six rotations of the seven sprite indices. Each column takes a random one and removes it
        // from the list, so no two columns start with the same arrangement; three columns use
        // three of the six.
        List<int[]> orders = new List<int[]>();
        orders.Add(new int[] { 0, 1, 2, 3, 4, 5, 6 });
        orders.Add(new int[] { 1, 2, 3, 4, 5, 6, 0 });
        orders.Add(new int[] { 2, 3, 4, 5, 6, 0, 1 });
        orders.Add(new int[] { 3, 4, 5, 6, 0, 1, 2 });
        orders.Add(new int[] { 4, 5, 6, 0, 1, 2, 3 });
        orders.Add(new int[] { 5, 6, 0, 1, 2, 3, 4 });

        int listLength = slots.Length;
        for (int i = 0; i < listLength; i++)
        {
            int length = slots[i].slotObjs.Length;
            int orderIndex = UnityEngine.Random.Range(0, orders.Count);
            if (orders.Count > orderIndex)
            {
                for (int j = 0; j < length; j++)
                {
                    // Cell j shows the sprite at that rotation's entry j, and its slotType is that
                    // index plus one, from 1 to 7. For example, rotation 2 gives cell 0 sprite 2
                    // and slotType 3.
                    int spriteIndex = orders[orderIndex][j];
                    slots[i].slotObjs[j].GetComponent<Image>().sprite = sprites[spriteIndex];
                    slots[i].slotObjs[j].GetComponent<SlotCell>().slotType = (byte)(spriteIndex + 1);
                }
            }
            else
            {
                Debug.LogError("error!");
            }
   
            orders.RemoveAt(orderIndex);
        }
    }

    /// <summary>
    /// The reels advance only in SlotRun, on the fixed time step that SlotMove reads through
    /// Time.deltaTime.
    /// </summary>
    void FixedUpdate()
    {
        
        if (state == SlotMachineState.SlotRun)
        {
            curveTime += Time.deltaTime;
            SlotMove(null, slots, ref isRun, null);
        }
    }

    protected override void UpDate()
    {
        
    }
   


    /// <summary>
    /// 刷新活动动态物体
    /// </summary>
    public void RefreshActivityDecorateion(bool isDisappear)
    {
        // Null arrays, null entries and objects without an ActivityDecorationController are
        // skipped; ActivityManager also calls this through the delegate set in Init.
        if (ActivityDecorateionObj != null)
        {
            for (int i = 0; i < ActivityDecorateionObj.Length; i++)
            {
                if (ActivityDecorateionObj[i] != null)
                {
                    ActivityDecorationController controller = ActivityDecorateionObj[i].GetComponent<ActivityDecorationController>();
                    if (controller != null)
                    {
                        controller.Refresh(isDisappear);
                    }
                }
            }
        }
    }
    

    /// <summary>
    /// Clears the row lists and stops coroutines, so no pending DelayRoker or AutoPlaySlot runs
    /// after close, then destroys the view; Unity calls OnDisable on destroy, which removes the
    /// subscriptions.
    /// </summary>
    public void CloseSlot()
    {
        slotLevelList.Clear();
        slotRuleCells.Clear();
        StopAllCoroutines();
        Destroy(gameObject);

    }

  
    
    

    /// <summary>
    /// Undoes the subscriptions made in Init and tells SlotManager the machine is closed by
    /// clearing isOpen and its slotMachine reference; AssetManager is checked for null before the
    /// bundle is unloaded.
    /// </summary>
    void OnDisable()
    {
        
        Singleton<SlotManager>.Instance.GetSlotResultHandle -= FreshSlotResultInfo;
        Singleton<SlotManager>.Instance.GetSynSlotPotInfoHandle -= FreshSynSlotPotInfo;
    
        if (MonoBehaviorSingleton<AssetManager>.Instance != null)
        {
            MonoBehaviorSingleton<AssetManager>.Instance.Unload("slotview");
        }
      
        Singleton<SlotManager>.Instance.isOpen = false;
        Singleton<SlotManager>.Instance.slotMachine = null;

        Singleton<ActivityManager>.Instance.activityDecorateRefreshDelegate -= RefreshActivityDecorateion;

    }

    #endregion
   

    #region UI事件

   
    /// <summary>
    /// Same checks as a manual pull in Roker, but the lever stays enabled and nothing happens when
    /// the state is not idle.
    /// </summary>
    void BeginOnClick()
    {
        HidePotLevelView();
        if (Singleton<RoomDataCenter>.Instance.blind.smallBlind >= 20u)
        {
            if (Singleton<Player>.Instance.IsSitdown)
            {
                if (current_autoTimes==0)
                {
                    if (Singleton<Player>.Instance.GameChips >= Singleton<SlotManager>.Instance.GetSlotLevelValue(Singleton<SlotManager>.Instance.slotLevel))
                    {
                        if (state == SlotMachineState.SlotDefault)
                        {
                            state = SlotMachineState.SlotRequire;
                            Singleton<SlotManager>.Instance.SendPlaySlot();
                        }
                    }
                    else
                    {
                        NormalTipMessage.ShowNormalTipMessage(LocalizeString.LocalizeStringKey("slot_toast_noenough_money"));

                    }
                }


            }
            else
            {
                NormalTipMessage.ShowNormalTipMessage(LocalizeString.LocalizeStringKey("slot_toast_sitdown"));  
            }

        }
        else
        {
            NormalTipMessage.ShowNormalTipMessage(LocalizeString.LocalizeStringKey("slot_toast"));
        }
    }

    /// <summary>
    /// Toggles the ten-spin run. When spins remain, it cancels by zeroing the counter, which takes
    /// effect in FinishSlot or DelayRoker after the current spin.
    /// </summary>
    void AutoPlayTenTimesOnClick()
    {
        getAwardView.SetActive(false);
        HidePotLevelView();
        if (current_autoTimes > 0)
        {
            current_autoTimes = 0;

            audoTenBtn.GetComponentInChildren<Text>().text = LocalizeString.LocalizeStringKey("slot_start");
        }

        else  if (current_autoTimes == 0)
        {
            if (Singleton<RoomDataCenter>.Instance.blind.smallBlind >= 20u)
            {
                if (Singleton<Player>.Instance.IsSitdown)
                {
                    // Starting needs chips for all ten bets at once; for example, a bet of 1000
                    // needs 10,000 chips, while each later spin checks only one bet.
                    if (Singleton<Player>.Instance.GameChips >= Singleton<SlotManager>.Instance.GetSlotLevelValue(Singleton<SlotManager>.Instance.slotLevel)* 10u)
                    {
                        if (state == SlotMachineState.SlotDefault)
                        {
                            state = SlotMachineState.SlotRequire;
                            current_autoTimes = autoTimes;
                            audoTenBtn.GetComponentInChildren<Text>().text = LocalizeString.LocalizeStringKey("dialog_cancel");
                            // Marks the lever as auto, so Ondrag ignores the player and Roker
                            // takes its auto branch.
                            touchMove.isAutoTen = true;
                            touchMove.isRokerEnable = false;
                            touchMove.AutoRoker();
                        }
                        else
                        {
                            Log.PrintLog("error");
                        }
                    }
                    else
                    {
                        NormalTipMessage.ShowNormalTipMessage(LocalizeString.LocalizeStringKey("slot_toast_noenough_money"));

                    }
                }

                else
                {
                    NormalTipMessage.ShowNormalTipMessage(LocalizeString.LocalizeStringKey("slot_toast_sitdown"));
                    CloseSlot();
                }

            }
            else
            {
                NormalTipMessage.ShowNormalTipMessage(LocalizeString.LocalizeStringKey("slot_toast"));
            }

        }
    }



    /// <summary>
    /// Level changes are blocked while a request is pending, the reels spin, or an auto run is
    /// active.
    /// </summary>
    void SlotLevelTypeOnClick()
    {
        getAwardView.SetActive(false);

        if (state != SlotMachineState.SlotDefault || current_autoTimes > 0)
        {
            return;
        }

        isShowSlotLevelList = !isShowSlotLevelList;
        ShowPotLevelView();
     
    }

    /// <summary>
    /// Swaps the machine view for the help panel; BoxOnClick swaps them back.
    /// </summary>
    void HelpBtnOnClick()
    {
        helpView.SetActive(true);
        slotMachine.SetActive(false);
        HidePotLevelView();
        getAwardView.SetActive(false);
        ShowRules();
    }
   
    /// <summary>
    /// 显示当前台的游戏规则界面
    /// </summary>
    void ShowRules()
    {
        
        // Bet at the current level; rows 3 to 8 show payouts as multiples of it. For example, a
        // bet of 1000 gives 100,000, 50,000, 30,000, 10,000, 2,000 and 500.
        uint bet = Singleton<SlotManager>.Instance.GetSlotLevelValue(Singleton<SlotManager>.Instance.slotLevel);
        // Nine rows in display order: the pot title with 0.6, 0.4 and 0.3 formatted as
        // percentages, then the six bet multiples.
        string[] txt = new string[]
            {
                LocalizeString.LocalizeStringKey("slot_pot_title") + " " + NumberFormatter.ValueToStringWithPercent(0.6f),
                LocalizeString.LocalizeStringKey("slot_pot_title") + " " + NumberFormatter.ValueToStringWithPercent(0.4f),
                LocalizeString.LocalizeStringKey("slot_pot_title") + " " + NumberFormatter.ValueToStringWithPercent(0.3f),
                NumberFormatter.ValueToStringAddCommaMoney(bet*100u),
                NumberFormatter.ValueToStringAddCommaMoney(bet*50u),
                NumberFormatter.ValueToStringAddCommaMoney(bet*30u),
                NumberFormatter.ValueToStringAddCommaMoney(bet*10u),
                NumberFormatter.ValueToStringAddCommaMoney(bet*2u),
                NumberFormatter.ValueToStringAddCommaMoney(Convert.ToUInt64(bet*0.5f))
            };
        // The count includes ruleNode itself, so fewer than three means it has at most one child;
        // the rows are then built once from the loaded cell.
        if (ruleNode.GetComponentsInChildren<Transform>().Length < 3)
        {
            MonoBehaviorSingleton<AssetManager>.Instance.GetAssetBundle<GameObject>("SlotAwardCell", "slotawardcell", (requester) =>
            {
                if (requester != null && this != null)
                {
                    var asObj = requester.GetObject("SlotAwardCell");

                    if (asObj != null)
                    {

                        for (int i = 0; i < txt.Length; i++)
                        {
                            GameObject obj = Instantiate(asObj) as GameObject;
                            obj.transform.SetParent(ruleNode.transform, false);
                            // Rows stack 92 units apart, with row i at y = -92 times i.
                            obj.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(0,-92f*i,0);
                            slotRuleCells.Add(obj);
                            // Rows 0 to 6 show symbol i three times. Row 7 shows symbol 6 twice
                            // with the third image hidden, and row 8 shows it once with the other
                            // two hidden.
                            if (i<7)
                            {
                                obj.GetComponent<SlotRuleCell>().Set(sprites[i], sprites[i], sprites[i], txt[i]);
                            }
                            else if (i== 7)
                            {
                                obj.GetComponent<SlotRuleCell>().Set(sprites[6], sprites[6], null, txt[i],string.Empty,string.Empty);
                                obj.GetComponent<SlotRuleCell>().image03.enabled = false;
                            }
                            else if (i== 8)
                            {
                                obj.GetComponent<SlotRuleCell>().Set(sprites[6], null, null, txt[i], string.Empty, string.Empty);
                                obj.GetComponent<SlotRuleCell>().image02.enabled = false;
                                obj.GetComponent<SlotRuleCell>().image03.enabled = false;
                            }


                        }

                    }
                }
            });
        }
        else
        {
            // The rows already exist, so only the bet-based rows from index 3 are refreshed; the
            // pot percentages do not depend on the level. slotRuleCells[i] lines up with txt[i]
            // because rows were added in that order.
            for (int i = 3; i < slotRuleCells.Count; i++)
            {
                slotRuleCells[i].GetComponent<SlotRuleCell>().Set(txt[i]);
            }
          


        }
    }

    void BoxOnClick()
    {
        helpView.SetActive(false);
        slotMachine.SetActive(true);
        
    }
    


    #endregion

    #region 机台等级方法

    /// <summary>
    /// Set as each PotCell's changeSlotLevelHandel; it updates the bet label and pot, closes the
    /// level panel and picks new starting symbols.
    /// </summary>
    void ChangeLevel()
    {
        ShowSlotType();
        HidePotLevelView();
        SetSprite(sprites);
    }

    void ShowPotLevelView()
    {
        slotLevelListView.SetActive(true);
        closePotLevelBtn.gameObject.SetActive(true);

    }

    /// <summary>
    /// Puts every level toggle in one ToggleGroup and gives toggle i level i + 1, so the second
    /// toggle is level 2.
    /// </summary>
    void SlotLevelInit()
    {
        for (int i = 0; i < slotLevelList.Count; i++)
        {
            slotLevelList[i].GetComponent<Toggle>().group = tg;
            slotLevelList[i].GetComponent<PotCell>().Level = (SlotLevel)(i+1);
            slotLevelList[i].GetComponent<PotCell>().changeSlotLevelHandel = ChangeLevel;
            slotLevelList[i].GetComponent<PotCell>().IsShowBar();
            
        }
    }
   

    void HidePotLevelView()
    {
        slotLevelListView.SetActive(false);
        closePotLevelBtn.gameObject.SetActive(false);

    }


    #endregion


    #region Slot手机进度条拉动方法

    void ShowSlotType()
    {
        // Shows the bet for the current level on the level button, then the matching pot.
        slotLevelBtn.GetComponentInChildren<Text>().text = NumberFormatter.ValueToStringAddCommaMoney(Singleton<SlotManager>.Instance.GetSlotLevelValue());
        FreshSynSlotPotInfo(Singleton<SlotManager>.Instance.synSlotPotInfo);



    }

    /// <summary>
    /// Started by Roker during an auto run; sends the next request 0.2 s after the lever pull.
    /// </summary>
    IEnumerator AutoPlaySlot()
    {
        yield return new WaitForSeconds(0.2f);

        Singleton<SlotManager>.Instance.SendPlaySlot();
    }

    void FreshSynSlotPotInfo(SynSlotPotInfo info)
    {
        // Levels start at 1, so level 2 reads pots[1]; a null message or a level past the end of
        // the list leaves the text unchanged.
        int levelIndex = (int)Singleton<SlotManager>.Instance.slotLevel - 1;
        if (info != null && levelIndex < info.pots.Count)
        {
            UInt32 potValue = info.pots[levelIndex];
            PotValueText.text = NumberFormatter.ValueToStringAddCommaMoney(potValue);
        }


    }



    /// <summary>
    /// Server result handler. It copies one result byte per column into rewardResult, replaces that
    /// with GetNewList, then switches to SlotRun so FixedUpdate moves the reels, and starts the
    /// columns.
    /// </summary>
    void FreshSlotResultInfo(SlotResultInfo info)
    {
        rewardResult = new Byte[slotListNumber, 1];
        for (int i = 0; i < info.slotData.Count; i++)
        {
            rewardResult[i, 0] = info.slotData[i];
        }

        // Reset before the new spin starts.
        animationFinishTimes = 0;
        rewardResult = GetNewList();
        state = SlotMachineState.SlotRun;

        StartCoroutine(PlaySlot());


    }


    #endregion
}
