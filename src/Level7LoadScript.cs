/*
 * On start, shows the completion counter object and sets the text of its first grandchild to 0/6.
 */
using UnityEngine;
using UnityEngine.UI;

public class Level7LoadScript : MonoBehaviour {

	public GameObject totalCompleted;

	// Use this for initialization
	void Start () {
		totalCompleted.SetActive (true);
		totalCompleted.transform.GetChild (0).GetChild (0).GetComponent<Text> ().text = "0/6";
	}
	
}
