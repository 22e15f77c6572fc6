/*
 * Moves one dealt card from the dealer to a seat's hand after a delay and reports back through a
 * stored callback. InitFlyPoker must run first, because it finds the Move component and builds the
 * flyPoker data that CreatFlyPoker and FlyUseAnimator read.
 */
using UnityEngine;

public class FlyPokerAnimation : MonoBehaviour {
    public delegate void FlyComplated(GameObject obj);

    public FlyPoker flyPoker;//飛牌物件

    FlyComplated flyComplated;

    Move move;

	void Start () 
	{

	}
	
	void Update () 
	{
	
	}

    public void InitFlyPoker(bool isFirst, uint userId, byte seatNo, byte pokerValue)
    {
        if (move == null)
        {
            move = gameObject.GetComponent<Move>();
        }

        flyPoker = new FlyPoker(isFirst, userId, seatNo, pokerValue);
    }

    //動畫
    public void CreatFlyPoker(float delayTime, byte maxPlayers, FlyComplated callBack)
    {
        // Kept so both the Move path and FlyComplatedEvent call the same callback.
        flyComplated = callBack;

        //延遲發牌
        Singleton<ScheduledDispatcher>.Instance.Dispatch(this, delayTime, delegate()
        {
            // Every card starts at (0, 242) and ends at the seat's hand position for this table
            // size, taking 0.15 s.
            Vector2 startVector = new Vector2(0, 242f);
            Vector2 endVector = Singleton<RoomLayoutManager>.Instance.GetHandPokerPosition(flyPoker.seatNo, maxPlayers);

            if (move != null)
            {
                //發牌移動
                move.MoveTo(startVector, endVector, 0.15f, 0, delegate(GameObject moveObject)
                {
                    if ((moveObject != null) && (flyComplated != null))
                    {
                        flyComplated(moveObject);
                    }
                });
            }
        });
    }

    #region 飛牌動畫，使用animator播放
    public void FlyUseAnimator(byte maxPlayers)
    {
        Animator anim = gameObject.GetComponent<Animator>();

        if (anim != null)
        {
            // seatNo is zero-based and the clip name one-based: with 9 players, seat 0 plays
            // FlyPokerAnim_9_1.
            string animName = string.Format("FlyPokerAnim_{0}_{1}", maxPlayers, flyPoker.seatNo + 1);
            anim.Play(animName);
        }
    }
    #endregion

    public void FlyComplatedEvent()
    {
        if (flyComplated != null)
        {
            flyComplated(gameObject);
        }
    }

    void OnDestroy()
    {
        // Cancels a pending delayed deal for this card.
        Singleton<ScheduledDispatcher>.Instance.Discard(this);
    }
}
