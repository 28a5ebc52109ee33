// Stand-in for the in-app store (not the store itself): no product is ever paid here, so no coins are
// added.
using System;
using UnityEngine;

[System.Serializable]
public class StoreStandIn : MonoBehaviour
{
	void TryToConsumeProduct (string productId)
	{
		Console.WriteLine("store: " + productId + " not paid");
	}//TryToConsumeProduct.
}//StoreStandIn.
