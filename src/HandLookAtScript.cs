/*
 * Keeps one flag that BallGenerated sets to the value it is given.
 */
using UnityEngine;

[System.Serializable]
public class HandLookAtScript : MonoBehaviour
{
	public bool ballGenerated;
	public void BallGenerated (bool generated)
	{
		ballGenerated = generated;
	}//BallGenerated.
}//HandLookAtScript.
