/*
 * Drives the dealer's Spine character on a UI SkeletonGraphic. It plays a looping idle, a one-shot
 * kiss or a looping dealing animation on track 0, and uses Spine animation events to return to
 * idle. Start stores this instance on DealerTipManager and then starts idle. For dealing, a
 * counter set from the card count drops on each "licensing" event until idle resumes. For kissing,
 * the "kiss" event hooks the state's End callback, so idle plays once the animation ends.
 */
using UnityEngine;
using Spine.Unity;
using Spine;
using Event = Spine.Event;
using AnimationState = Spine.AnimationState;

public class DealerController : MonoBehaviour
{
    private UnityEngine.Animation anm;
    private SkeletonGraphic skeletonAni;
    private string currentAnimationName = "idle";
    private bool isLoop;
    private int dealsLeft;
    // Use this for initialization
    void Start()
    {
        Singleton<DealerTipManager>.Instance.dealerController = this;
        skeletonAni = gameObject.GetComponent<SkeletonGraphic>();
        SetAniName("idle", true);
    }

    /// <summary>
    /// 动作触发
    /// </summary>
    /// <param name="type"></param>
    ///  <param name="counts">发牌总张数</param>
    public void DoAnimation(DealerAnimationType type, int counts)
    {
        switch (type)
        {
            case DealerAnimationType.Idle:
                currentAnimationName = "idle";
                isLoop = true;
                break;
            case DealerAnimationType.Kiss:
                currentAnimationName = "kiss";
                isLoop = false;
                Singleton<DealerTipManager>.Instance.PlayKiss();
                break;
            case DealerAnimationType.Deal:
                currentAnimationName = "licensing";
                isLoop = true;
                // Half the total card count is the number of "licensing" events to wait for.
                // Integer division drops the remainder, so counts 9 gives 4 and counts 10 gives 5.
                dealsLeft = counts / 2;
                break;
        }
        if (currentAnimationName == null)
            return;
        SetAniName(currentAnimationName, isLoop);
    }

    /// <summary>
    /// 发牌和接吻动作监听
    /// </summary>
    /// <param name="state"></param>
    /// <param name="track"></param>
    /// <param name="e"></param>
    private void ActionEvent(AnimationState state, int track, Event e)
    {
        // Spine's Event.ToString returns the event's name. With dealsLeft 5, the first four events
        // leave 4, 3, 2 and 1 and return, and the fifth leaves 0 and switches to idle. Starting
        // from 0 (counts below 2), the first event drops it to -1, idle plays, and the counter is
        // set back to 0.
        if (e.ToString().Equals("licensing"))
        {
            dealsLeft--;
            if (dealsLeft >= 1) return;
            SetAniName("idle", true);
            dealsLeft = 0;
        }
        else if (e.ToString().Equals("kiss"))
        {
            state.End += ActionEnd;
        }
    }
    /// <summary>
    /// 动作播放结束
    /// </summary>
    /// <param name="state"></param>
    /// <param name="track"></param>
    private void ActionEnd(AnimationState state, int track)
    {
        SetAniName("idle", true);
    }

    /// <summary>
    /// 设置发牌动作动画
    /// </summary>
    private void SetAniName(string actionname,bool loop)
    {
        if (actionname.Equals("idle") || actionname.Equals("kiss"))
        {
            skeletonAni.timeScale = 1;
        }
        else if (actionname.Equals("licensing"))
        {
            // Dealing plays 1.5 times faster. Idle and kiss run at normal speed, and any other
            // name keeps the previous timeScale.
            skeletonAni.timeScale = 1.5f;
        }
        // Initialize(true) rebuilds the skeleton before the new animation is set on track 0.
        // ActionEvent is subscribed afterwards, so it is attached to the state in use after the
        // rebuild.
        skeletonAni.Initialize(true);
        skeletonAni.AnimationState.SetAnimation(0, actionname, loop);
        skeletonAni.AnimationState.Event += ActionEvent;
    }

    private void OnDestroy()
    {
    }
}
