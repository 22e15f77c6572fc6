/*
 * MonoBehaviour with empty Start and Update; it adds no behaviour.
 */
using UnityEngine;
using UnityEngine.UI;

public class MoneyData : MonoBehaviour
{
	void Start ()
    {
	}

    void Update ()
    {
	
	}
}
