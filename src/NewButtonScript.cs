using ALSAFEN;
using UnityEngine;

public class NewButtonScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	/// <summary>
	/// Unity calls this only when a Collider on this object is clicked.
	/// </summary>
	private void OnMouseDown(){
       GameManager.Instance.LuckyBtn_Onclick();
	}
}
