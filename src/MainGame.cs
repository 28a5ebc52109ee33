/*
 * Holds one public flag, gameStarted, and has no behaviour of its own.
 */
using UnityEngine;

[System.Serializable]
public class MainGame : MonoBehaviour
{
	public bool gameStarted;
}//MainGame.
