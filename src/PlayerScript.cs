using UnityEngine;

/// <summary>
/// Slides the object on x toward the last touched point, kept within [maxLeft, maxRight].
/// </summary>
[System.Serializable]
public class PlayerScript : MonoBehaviour
{
	public float maxRight;
	public float maxLeft;
	public float maxMoveSpeed = 37;
	void Awake ()
	{	
		myTransform = transform; 
	}//Awake
	void Start ()
	{
	}//Start.
	void FixedUpdate()
	{
		if(Input.GetMouseButton(0))
		{
			ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			if(Physics.Raycast(ray, out rayCastHit) )
			{
				characterNewXPosition = rayCastHit.point.x;
			}//If ray hits/has been casted.
		}//If pressed.
		// Until a ray hits, the target x is 0. Example: 37 × 0.02 s = 0.74 units per step.
		float newX = Mathf.MoveTowards(myTransform.localPosition.x, characterNewXPosition, maxMoveSpeed * Time.fixedDeltaTime);
		Vector3 localPosition = myTransform.localPosition;
		localPosition.x = newX;
		myTransform.localPosition = localPosition;
		// The clamp runs after this step's move, so the object never rests outside the range.
		float clampedX = Mathf.Clamp(transform.position.x, maxLeft, maxRight);
		Vector3 position = transform.position;
		position.x = clampedX;
		transform.position = position;
	}//FixedUpdate.
	Ray ray;
	RaycastHit rayCastHit;
	float characterNewXPosition;
	Transform myTransform;
}//PlayerScript
