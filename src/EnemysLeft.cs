/*
 * Every frame counts the Enemy-tagged objects and writes the count into this object's UI Text, for
 * example "Enemies left: 3".
 */
using UnityEngine;

public class EnemysLeft : MonoBehaviour {
	float amount;
	void Start () {
	
	}
	void Update () {
		GameObject[] enemy = GameObject.FindGameObjectsWithTag ("Enemy");
		amount = enemy.Length;
		UnityEngine.UI.Text uiText = gameObject.GetComponent<UnityEngine.UI.Text> ();
		uiText.text = "Enemies left: " + amount;

	}
}
