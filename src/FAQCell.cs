/*
 * Inspector references for an FAQ entry's title, number, text and line.
 */
using UnityEngine;
using UnityEngine.UI;

public class FAQCell : BaseView {
	public Text title;
	public Text numberTitle;
	public Text context;
	public GameObject line;
}
