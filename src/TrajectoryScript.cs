using UnityEngine;

/// <summary>
/// Puts the trajectory dots where a shot released now would be, at equal time steps after the release.
/// </summary>
[System.Serializable]
public class TrajectoryScript : MonoBehaviour
{
	public float timeStep = 0.1f;
	public void DrawTrajectory (GameObject[] pixels, float force, Vector3 start, Vector3 dragPoint, GameObject shot)
	{
		// The release gives (start - dragPoint) normalized times 10 times the pull, capped at 1.75.
		Vector3 velocity = start - dragPoint;
		velocity.Normalize();
		velocity = velocity * 10 * Mathf.Min(Vector3.Distance(start, dragPoint), 1.75f);
		for (int i = 0; i < pixels.Length; i++)
		{
			float t = (i + 1) * timeStep;
			pixels[i].transform.position = new Vector3(start.x + velocity.x * t + Physics2D.gravity.x * t * t / 2, start.y + velocity.y * t + Physics2D.gravity.y * t * t / 2, start.z);
		}
	}//DrawTrajectory.
	public void ResetPosition (GameObject[] pixels)
	{
		foreach (GameObject pixel in pixels)
		{
			pixel.transform.position = transform.position;
		}
	}//ResetPosition.
}//TrajectoryScript.
