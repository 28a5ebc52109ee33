using UnityEngine;

/// <summary>
/// The prices of one property in the shop's row.
/// </summary>
[System.Serializable]
public class PropertyScript : MonoBehaviour
{
	public int buyCost;
	public int sellCost;
}//PropertyScript.
