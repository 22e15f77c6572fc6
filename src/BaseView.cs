using UnityEngine;

public class BaseView : MonoBehaviour {

	// Use this for initialization
	void Start () {
		Init ();
	}
	
	// Update is called once per frame
	void Update () {
		UpDate ();
	}

	protected virtual void Init(){

	}

	protected virtual void UpDate(){
		
	}

	protected virtual void CloseWindow(){
		Destroy (this.gameObject);
	}

	public void Close(){
		Singleton<PopupsManager>.Instance.Remove (this.gameObject);
	}
}
