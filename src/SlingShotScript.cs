/*
 * Lets the player pull and release a slingshot. Pressing on the collider named SlingShot spawns a
 * kinematic copy of ammoType. Dragging keeps the shot opposite the pointer, at most 1.75 units
 * away, while TrajectoryScript draws the path. Releasing launches the shot with a speed that grows
 * with the pull distance. bClicked marks a drag in progress, and once ballGenerated is set on
 * release, no further shot starts while it stays true.
 */
using UnityEngine;

[System.Serializable]
public class SlingShotScript : MonoBehaviour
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
	public TrajectoryScript trajectoryScript;
	public HandLookAtScript handScript;

	public Sounds sounds;
	public LineRenderer lineRenderer;
	public GameObject handGO;
	private float difference;
		void Start ()
		{
			handScript = (HandLookAtScript)GameObject.Find("Hand").GetComponent(typeof(HandLookAtScript));
			sounds = (Sounds)GameObject.Find("Sounds").GetComponent(typeof(Sounds));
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
			if(ballGenerated == false)
			{
		// The first branch waits for a press on the sling; the else branch runs each frame from
		// press until release, with Fire1 read as held.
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
					// Kinematic while dragged, so physics does not move the shot until release.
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
					// Using the camera's negated z as depth puts the point on the z=0 plane. For
					// example, a camera at z=-10 gives a depth of 10.
					lastKnownPosition = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x,Input.mousePosition.y,-mouseInitialCoord.z));
					//Because the vector was converted to non simple whtas-his-face coordinates, it would be ridiculous to suggest that it is màdé in the conventional unity orthogonal coordinates. so just split that shit up yo. 
					
					dir = transform.position - lastKnownPosition;
					dir.Normalize();
		// Pull length is capped: a 3-unit drag gives 1.75, and a 1-unit drag gives 1.
		finalForce = Mathf.Min(Vector3.Distance(transform.position, lastKnownPosition), 1.75f);//minimum instance between too variables. 
	// Places the shot on the far side of the sling from the pointer, at the capped distance, with
	// z forced to 1.
	shot.transform.position = new Vector3(transform.position.x + dir.x * -finalForce, transform.position.y + dir.y * -finalForce,1);
					lineRenderer.SetPosition(1, new Vector3(shot.transform.position.x,shot.transform.position.y,1));
				}
		else
			{
			handScript.BallGenerated(false);
			// On release the band's second point returns to a fixed rest position.
			lineRenderer.SetPosition(1, new Vector3(-4.5f,-2.8f,0));
			trajectoryScript.ResetPosition (pixelsGO);
					dir = transform.position - lastKnownPosition;
					finalForce = Mathf.Min(Vector3.Distance(transform.position, lastKnownPosition), 1.75f); 
			shot.rigidbody2D.isKinematic = false;
			dir.Normalize();
			// The shot leaves from the sling's center, not from the pulled position.
			shot.transform.position = transform.position; 
		sounds.PlayJumpSound();
			// Speed is 10 per unit of pull, aimed away from the pointer. A 1-unit drag launches at
			// 10, and a full 1.75 pull launches at 17.5.
			shot.rigidbody2D.velocity = dir * 10 * finalForce;
			bClicked = false;
					shot.tag = "Shot";
			ballGenerated = true;
				}
		}
			}
		}//Update.
}//SlingShot.
