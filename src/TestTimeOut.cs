/*
 * Assigns two sprites to two images on start and logs a warning if both images end up with the
 * same sprite; Test logs after a 15-second wait.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class TestTimeOut : MonoBehaviour
{
    public Sprite defalut;
    public Sprite defalut2;
    public Image image1;
    public Image image2;

	void Start ()
    {
        image1.sprite = defalut;
        image2.sprite = defalut2;
        
        if( image1.sprite == image2.sprite )
        {
            Debug.LogWarning("aaaaaaaaaaaaaaaaaaaaaaaa");
        }
	}

    IEnumerator Test()
    {
        yield return new WaitForSeconds(15f);
        Debug.Log("aaaaaaaaaaaaaaaaaaaaaa");
    }

    // Update is called once per frame
    void Update ()
    {
	
	}
}
