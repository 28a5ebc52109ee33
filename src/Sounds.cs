using UnityEngine;

/// <summary>
/// Plays the touch and jump clips through the AudioSource on the "Sounds" object.
/// </summary>
[System.Serializable]
public class Sounds : MonoBehaviour
{
	public AudioClip touchSound;
	public AudioClip jumpSound;
	public void PlayTouchSound ()
	{
		audio.PlayOneShot(touchSound);
	}//PlayTouchSound.
	public void PlayJumpSound ()
	{
		audio.PlayOneShot(jumpSound);
	}//PlayJumpSound.
}//Sounds.
