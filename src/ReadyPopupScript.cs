/*
 * Shows a ready popup that starts the game when clicked. Awake disables the slingshot's collider;
 * a click hides the popup, sets MainGame.gameStarted and turns the collider back on half a second
 * later.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class ReadyPopupScript : MonoBehaviour
{
	public GameObject slingShot;
        public MainGame mainGameScript;
	void Awake ()
        {
		slingShot = GameObject.Find("SlingShot");
		slingShot.gameObject.collider2D.enabled = false;
			mainGameScript = (MainGame)GameObject.Find("MainGame").GetComponent(typeof(MainGame));
	}//Awake.
	void Update()
	{
		if(Input.GetMouseButtonDown(0))
		{
			StartCoroutine(Touched());
		}
	}//Update
	
	IEnumerator Touched()
	{
		renderer.enabled = false;
		this.collider2D.enabled = false;
		mainGameScript.gameStarted = true;
		// During this half second the slingshot cannot be hit by a ray, so the dismissing tap
		// cannot also grab it.
		yield return new WaitForSeconds(0.5f);
		slingShot.gameObject.collider2D.enabled = true;
	}//Touched.
}//ReadyPopupScript.
