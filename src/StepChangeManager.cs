/*
 * Reports each game step to the server at most once while its flag stays set. SendStepChange reads
 * the step's flag, sets it, and calls AMFManager.StepChange only if the flag was clear before. The
 * flags are public, so clearing one lets that step be sent again.
 */
using UnityEngine;

public class StepChangeManager : Singleton<StepChangeManager>
{
    #region Attributes
    // 進入遊戲
    public bool isLoadGameBegin;

    // 遊戲開始
    public bool isLoadGameSuccess;

    // 進入大廳
    public bool isEnterHall;

    // 進入遊戲房
    public bool isEnterRoom;

    // 發牌
    public bool isBeginPlay;

    // 按完ready
    public bool isEndPlay;
    #endregion Attributes

    #region Method
    // 發送至Server-UpdateStepChange
    // 當要送時就送，送過後就改變狀態變數
    public void SendStepChange(StepChange step)
    {
        // Starts true so a step without its own case is never sent.
        bool alreadySent = true;
        switch (step)
        {
            case StepChange.loadGameBegin:
                alreadySent = this.isLoadGameBegin;
                if (!this.isLoadGameBegin)
                {
                    this.isLoadGameBegin = true;
                }
                break;
            case StepChange.loadGameSuccess:
                alreadySent = this.isLoadGameSuccess;
                if (!this.isLoadGameSuccess)
                {
                    this.isLoadGameSuccess = true;
                }
                break;
            case StepChange.enterHall:
                alreadySent = this.isEnterHall;
                if (!this.isEnterHall)
                {
                    this.isEnterHall = true;
                }
                break;
            case StepChange.enterRoom:
                alreadySent = this.isEnterRoom;
                if (!this.isEnterRoom)
                {
                    this.isEnterRoom = true;
                }
                break;
            case StepChange.beginPlay:
                alreadySent = this.isBeginPlay;
                if (!this.isBeginPlay)
                {
                    this.isBeginPlay = true;
                }
                break;
            case StepChange.endPlay:
                alreadySent = this.isEndPlay;
                if (!this.isEndPlay)
                {
                    this.isEndPlay = true;
                }
                break;
            default:
                break;
        }
        //如果不需送Server MTT為例，已送一次
        if (!alreadySent)
        {
            // The step goes out as its numeric value in text, e.g. a step whose value is 2 is sent
            // as "2".
            MonoBehaviorSingleton<AMFManager>.Instance.StepChange((byte)step + string.Empty);
        }
    }
    #endregion Method
}
