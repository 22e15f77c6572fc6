/*
 * Deactivates the parent GameObject when FinishAnimation is called, hiding everything under it.
 */
using UnityEngine;
public class AnimationController : MonoBehaviour {

	void Start () 
    {
	
	}
	
	
	void Update () 
    {
	
	}

    public void FinishAnimation() 
    {
        //动画执行完自动隐藏ExpressionBegin以及各自的粒子特效
        transform.parent.gameObject.SetActive(false);
    }

}
