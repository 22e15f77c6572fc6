/*
 * Stops the object's Animator and passes the finished GameObject to a subscriber when
 * AnimationOverEventNotic is called.
 */
using UnityEngine;

public class AnimationOver : MonoBehaviour
{
    public delegate void AnimationOverEvent(GameObject obj);
    public AnimationOverEvent animationOverEvent;
    private Animator animator;

    void Start ()
    {
        animator = gameObject.GetComponent<Animator>();
    }

    void Update()
    {

    }

    /// <summary>
    /// Start must have run first, since animator is assigned there.
    /// </summary>
    public void AnimationOverEventNotic()
    {
        animator.Stop();
        if (animationOverEvent != null)
        {
            animationOverEvent(this.gameObject);
        }
    }
}
