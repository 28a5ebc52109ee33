/*
 * Sets the attached TextMesh to a fixed two-line game-over message at start.
 */
using UnityEngine;

[System.Serializable]
public class ShowTextScript : MonoBehaviour
{
	void Start ()
	{
		((TextMesh)gameObject.GetComponent(typeof(TextMesh))).text = "You missed\nGame Over";	
	}//Start
	void Update ()
	{
	}//Update
}//ShowTextScript.
