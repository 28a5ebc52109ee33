/*
 * Runs the same drag-and-release slingshot as the single-player script, but a shot can be taken
 * only while player2Played is true. Releasing sets player2Played to false, which passes the turn
 * on. On the first frame of a turn, WhoseTurn shows Your Turn for 1.5 seconds. Once functionCalled
 * is set, it keeps WhoseTurn from running again, because this class never clears it.
 */
using UnityEngine;

[System.Serializable]
public class SlingShotScript_Multiplayer : MonoBehaviour
{	
	private bool bClicked;
	public float gravity = 9.81f;
	public bool ballGenerated ;
	public GameObject ammoType;
	public float forceAmount;
	public GameObject shot;
	public Vector3 lastKnownPosition;
	private Ray ray;
	RaycastHit2D hit;
	public int scoreInGame ;
	public GameObject[] pixelsGO;
	public GameObject ballGo;
	public float forceValue;
	public Vector3 initialPosition;
	public bool player2Played ;
	public bool functionCalled ;
	public TrajectoryScript trajectoryScript;
	public Sounds sounds;
	public LineRenderer lineRenderer;
	public TextMesh whoseTurnText;
	public HandLookAtScript handScript;
	void Start ()
	{
		handScript = (HandLookAtScript)GameObject.Find("Hand").GetComponent(typeof(HandLookAtScript));
		sounds = (Sounds)GameObject.Find("Sounds").GetComponent(typeof(Sounds));
		whoseTurnText = (TextMesh)GameObject.Find("WhoseTurnText").GetComponent(typeof(TextMesh));
		initialPosition = gameObject.transform.position;
		trajectoryScript = (TrajectoryScript)gameObject.GetComponent(typeof(TrajectoryScript));
		lineRenderer = (LineRenderer)gameObject.GetComponent(typeof(LineRenderer));
	
	}//Start.
	
	void Update ()
	{

			Vector3 dir = new Vector3();
			float finalForce ;
			bool touchDown;
			touchDown = Input.GetButton ("Fire1");
			if(ballGenerated == false && player2Played == true)
			{
				// Guards WhoseTurn so the label is set and its timer scheduled only once, not
				// every frame of the turn.
				if(functionCalled == false)
				{
					WhoseTurn();
				}
		if (!bClicked) 
		{
			if(touchDown)
			{	
				ray = Camera.main.ScreenPointToRay (Input.mousePosition);
				hit = Physics2D.GetRayIntersection (ray, Mathf.Infinity);
				if (hit.collider != null && hit.collider.transform.name == "SlingShot")
				{ 
					bClicked = true;
			shot = (GameObject) Instantiate(ammoType, new Vector3(transform.position.x,transform.position.y,-1), Quaternion.identity);
					shot.rigidbody2D.isKinematic = true; 
				}//check if hit
			}//mouse down.
		}
		else 
		{
				if(touchDown)
				{
			trajectoryScript.DrawTrajectory(pixelsGO,(shot.transform.forward * Vector3.Distance(shot.transform.position, transform.position)).magnitude, transform.position, lastKnownPosition,  shot);
					Vector3 mouseInitialCoord = Camera.main.ScreenToWorldPoint( new Vector3(0,0,0));//whatever the cam position is, this will give the z cord of the cam. 
					// Using the camera's negated z as depth puts the pointer point on the z=0
					// plane. For example, a camera at z=-10 gives a depth of 10.
					lastKnownPosition = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x,Input.mousePosition.y,-mouseInitialCoord.z));
					dir = transform.position - lastKnownPosition;
					dir.Normalize();
					// Caps the pull: a 3-unit drag gives 1.75, while a 1-unit drag stays 1.
					finalForce = Mathf.Min(Vector3.Distance(transform.position, lastKnownPosition), 1.75f);//minimum instance between too variables. 
					// Unlike the single-player script, z here is not fixed at 1. It follows the
					// sling's z plus dir.z times the pull.
					shot.transform.position = transform.position + dir * -finalForce;
					lineRenderer.SetPosition(1, new Vector3(shot.transform.position.x,shot.transform.position.y,1));
				}
		else
			{
			handScript.BallGenerated(false);
			lineRenderer.SetPosition(1, new Vector3(-4.5f,-2.8f,0));
			trajectoryScript.ResetPosition (pixelsGO);
					dir = transform.position - lastKnownPosition;
					finalForce = Mathf.Min(Vector3.Distance(transform.position, lastKnownPosition), 1.75f); 
			shot.rigidbody2D.isKinematic = false;
			dir.Normalize();
			// Launch starts from the sling's center rather than from the dragged position.
			shot.transform.position = transform.position; 
			sounds.PlayJumpSound();
			// Speed is 10 per unit of capped pull, so a full 1.75 pull gives 17.5.
			shot.rigidbody2D.velocity = dir * 10 * finalForce;
			bClicked = false;
					shot.tag = "Shot";
			ballGenerated = true;
					// Clearing this ends the turn. No new press is accepted until player2Played is
					// set true again.
					player2Played = false;
			}
		}
			}
	}//Update.
	
	void WhoseTurn ()
	{
		functionCalled = true;
		whoseTurnText.text = "Your Turn";
		// After 1.5 s, Invoke calls InvokeWhoseTurn by name, and that method blanks the label.
		Invoke ("InvokeWhoseTurn", 1.5f);
	}//WhoseTurn.
	void InvokeWhoseTurn ()
	{
		whoseTurnText.text = string.Empty;
	}// InvokeWhoseTurn.
}//SlingShot.
