/*
 * Runs the property shop screen: a row of property buttons slides under arrow taps, and the
 * property that enters this object's 2D trigger becomes the selection. Buy and sell confirmation
 * dialogs then trade that property for coins stored in PlayerPrefs. Ownership is one PlayerPrefs
 * int per property name, and BroughtOrNot turns it into which of the owned marker, buy button and
 * sell button are shown. Clicks are resolved in Update by a 2D ray hit and the hit object's name,
 * which also loads other scenes and sends purchase requests. The coin label is refreshed by a
 * repeating invoke, not after each trade.
 */
using UnityEngine;

[System.Serializable]
public class PropertySceneScript : MonoBehaviour
{
	public TextMesh totalCash3DText;
	public GameObject notEnoughCash;
	public GameObject buyConfirmation;
	public GameObject sellConfirmation;
	public int yourMultiplier;
	public GameObject allButtons;
	public float initialPos;
	public float finalPos;
	public float moveDistance;
	/// <summary>
	/// Target x for allButtons. ButtonPressed shifts it by moveDistance, and Update eases the row
	/// toward it every frame.
	/// </summary>
	float moveTowards;
	public float maxMoveSpeed = 25;
	public TextMesh buyCostText;
	public TextMesh sellCostText;
	public int buyCost;
	public int sellCost;
	public string currentSelection;
	public GameObject ownedGO;
	public GameObject buyCashButton;
	public GameObject sellCashButton;
	/// <summary>
	/// Seconds since the last arrow step. ButtonPressed acts only once this exceeds gapTime, and
	/// then sets it back to zero.
	/// </summary>
	float time;
	public float gapTime;
	bool calledOnce;
	Ray ray;
	RaycastHit2D hit;
	public Sounds sounds;
	int costToBuyNextMultiplierGrade;
	void Awake ()
	{
		// GameObject.Find returns null when no object has this name, so this line throws unless
		// the scene contains that object.
		GameObject.Find("FlurryPersistantObject").BroadcastMessage("TrackEvent", "Player entered Property scene");
		// Starts at once and repeats every second for the life of the component, so the coin label
		// can lag a purchase or sale by up to a second.
		InvokeRepeating("CheckNumberOfCoins", 0, 1);
		notEnoughCash.SetActive(false);
		buyConfirmation.SetActive(false);
		sellConfirmation.SetActive(false);
		buyCashButton.SetActive(false);
		sellCashButton.SetActive(false);
		ownedGO.SetActive(false);
		sounds = (Sounds)GameObject.Find("Sounds").GetComponent(typeof(Sounds));
	}//Awake.
	
	void Start()
	{
		// The labels start with fixed texts, while buyCost and sellCost keep their inspector
		// values until a property enters the trigger.
		buyCostText.text = 500.ToString()+"$";
		sellCostText.text = 400.ToString()+"$";
		// Selects 1CellPhone before any trigger has fired, so the buttons shown at start match
		// that key's saved ownership.
		currentSelection =  "1CellPhone";
		BroughtOrNot();
	}//Start.
	void CheckNumberOfCoins () 
	{
		totalCash3DText.text = "Your Coins:" + PlayerPrefs.GetInt("totalCash").ToString();
	}//CheckNumberOfCoins.
	void Update()
	{
		time += Time.deltaTime;
		if(Input.GetMouseButtonDown(0)||Input.GetMouseButtonDown(1)&&time > gapTime)
		{
			ray = Camera.main.ScreenPointToRay (Input.mousePosition);
			// When nothing is under the pointer the hit has a null collider, which each branch
			// below checks before reading its name.
			hit = Physics2D.GetRayIntersection (ray, Mathf.Infinity);
			if (hit.collider != null && hit.collider.transform.name == "PlayAgainButton")
			{
				sounds.PlayTouchSound();
				Application.LoadLevel("acc_mainGameScene");
				
			}//check if hit
			else if (hit.collider != null && hit.collider.transform.name == "MainMenuButton")
			{
				sounds.PlayTouchSound();
				Application.LoadLevel("acc_mainMenuScene");
			}//check if hit
			else if (hit.collider != null && hit.collider.transform.name == "GetMoreCashButton")
			{
				sounds.PlayTouchSound();
				Application.LoadLevel("acc_StoreScene");
			}//check if hit
			else if (hit.collider != null && hit.collider.transform.name == "RightArrow")
			{
				ButtonPressed("Right");
			}//check if hit
			else if (hit.collider != null && hit.collider.transform.name == "LeftArrow")
			{
				ButtonPressed("Left");
			}//check if hit
			else if (hit.collider != null && hit.collider.transform.name == "BuyForTextButton")
			{
				sounds.PlayTouchSound();
				buyConfirmation.SetActive(true);
			}//check if hit
			else if (hit.collider != null && hit.collider.transform.name == "SellForTextButton")
			{
				sounds.PlayTouchSound();
				sellConfirmation.SetActive(true);
			}//check if hit
			
			else if (hit.collider != null && hit.collider.transform.name == "BuyYes")
			{
				sounds.PlayTouchSound();
				buyConfirmation.SetActive(false);
				// An equal balance is enough and leaves 0 coins. An owned property and 20YourSelf
				// can't be bought. On failure the dialog still closes and the notice shows.
				if (PlayerPrefs.GetInt("totalCash") >= buyCost && PlayerPrefs.GetInt(currentSelection) != 1 && currentSelection != "20YourSelf")
				{
					PlayerPrefs.SetInt("totalCash", PlayerPrefs.GetInt("totalCash") - buyCost);
					PlayerPrefs.SetInt(currentSelection, 1);
					GameObject.Find("FlurryPersistantObject").BroadcastMessage("TrackEvent", currentSelection + "Bought");
					// Refreshes the buttons at once, so the sell button replaces the buy button
					// right after a purchase.
					BroughtOrNot();
				}//cash check
				else
				{
					TurnOnNotEnoughCoins();
				}
			}//check if hit
			else if (hit.collider != null && hit.collider.transform.name == "BuyNo")
			{
				sounds.PlayTouchSound();
				buyConfirmation.SetActive(false);
			}//check if hit
			else if (hit.collider != null && hit.collider.transform.name == "SellYes")
			{
				sounds.PlayTouchSound();
				sellConfirmation.SetActive(false);
				// Only an owned property sells: a sale credits sellCost and resets the ownership key to 0.
				if (PlayerPrefs.GetInt(currentSelection) == 1)
				{
					PlayerPrefs.SetInt("totalCash", PlayerPrefs.GetInt("totalCash") + sellCost);
					PlayerPrefs.SetInt(currentSelection, 0);
					GameObject.Find("FlurryPersistantObject").BroadcastMessage("TrackEvent", currentSelection + "Sold");
					BroughtOrNot();
				}//ownership check
			}//check if hit
			else if (hit.collider != null && hit.collider.transform.name == "SellNo")
			{
				sounds.PlayTouchSound();
				sellConfirmation.SetActive(false);
			}//check if hit
			else if (hit.collider != null && hit.collider.transform.name == "5000Coins")
			{
				sounds.PlayTouchSound();
				// Only a product name is sent here and no coins are added. BroadcastMessage
				// reaches every component with a TryToConsumeProduct method on that object and its
				// children.
				GameObject.Find("IAPPersistentObject").BroadcastMessage("TryToConsumeProduct", "5000cashmonumenthitman");
				GameObject.Find("FlurryPersistantObject").BroadcastMessage("TrackEvent", "5000 coins button tapped");
			}//check if hit
			else if (hit.collider != null && hit.collider.transform.name == "50000Coins")
			{
				sounds.PlayTouchSound();
				GameObject.Find("IAPPersistentObject").BroadcastMessage("TryToConsumeProduct", "50000cashmonumenthitman");
				GameObject.Find("FlurryPersistantObject").BroadcastMessage("TrackEvent", "50000 coins button tapped");
			}//check if hit
			else if (hit.collider != null && hit.collider.transform.name == "500000Coins")
			{
				sounds.PlayTouchSound();
				GameObject.Find("IAPPersistentObject").BroadcastMessage("TryToConsumeProduct", "500000cashmonumenthitman");
				GameObject.Find("FlurryPersistantObject").BroadcastMessage("TrackEvent", "500000 coins button tapped");
			}//check if hit
			else if (hit.collider != null && hit.collider.transform.name == "5000000Coins")
			{
				sounds.PlayTouchSound();
				GameObject.Find("IAPPersistentObject").BroadcastMessage("TryToConsumeProduct", "5000000cashmonumenthitman");
				GameObject.Find("FlurryPersistantObject").BroadcastMessage("TrackEvent", "5000000 coins button tapped");
			}//check if hit
		}//GetMouseButtonDown(0)
		// This step runs every frame, click or not, so the row keeps sliding after an arrow tap.
		// With maxMoveSpeed 25 and a smoothed frame of 0.02 s, the row moves at most 0.5 units per
		// frame, and MoveTowards stops exactly on moveTowards without overshooting.
		float newX = Mathf.MoveTowards(allButtons.gameObject.transform.position.x, moveTowards, maxMoveSpeed * Time.smoothDeltaTime);
		Vector3 buttonsPosition = allButtons.gameObject.transform.position;
		buttonsPosition.x = newX;
		allButtons.gameObject.transform.position = buttonsPosition;
		// In Unity the Android back button also reports as Escape, so it leaves to the main menu
		// as well.
		if (Input.GetKeyDown (KeyCode.Escape))
		{
			Application.LoadLevel("acc_mainMenuScene");
		}
	}//Update.
	
	void TurnOnNotEnoughCoins()
	{
		notEnoughCash.SetActive(true);
		// Each call schedules its own hide. If a second failure comes within 1.5 s, the timer from
		// the first call hides the notice early.
		Invoke("TurnOffNotEnoughCoins", 1.5f);
	}//TurnOnNotEnoughCoins.
	
	void TurnOffNotEnoughCoins()
	{
		notEnoughCash.SetActive(false);
		
	}//TurnOffNotEnoughCoins.
	void OnTriggerEnter2D (Collider2D other)
	{
		// GetComponent returns null when the entering object has no PropertyScript, and the cost
		// reads below then throw.
		PropertyScript temporaryPropertyScript = (PropertyScript)other.gameObject.GetComponent(typeof(PropertyScript));
		// 20YourSelf becomes the selection too, so no buy or sale reaches the previous selection.
		if (other.gameObject.name == "20YourSelf")
		{
			buyCashButton.SetActive(true);
			// Only the buy label changes here, so the sell label keeps the previous property's
			// text.
			buyCostText.text = "You Can't";
			buyCost = temporaryPropertyScript.buyCost;
			sellCost = temporaryPropertyScript.sellCost;
			currentSelection =  other.gameObject.name;
		}//20YourSelf
		else
		{
			buyCost = temporaryPropertyScript.buyCost;
			sellCost = temporaryPropertyScript.sellCost;
			currentSelection =  other.gameObject.name;
			buyCostText.text = buyCost.ToString();
			sellCostText.text = sellCost.ToString();
		}//else.
		BroughtOrNot();
		
	}//OnTriggerEnter2D
	void BroughtOrNot()
	{
		// GetInt returns 0 for a key that was never saved, so an untouched property counts as not
		// owned. Any value other than 0 or 1 changes no button.
		int stringExistence = PlayerPrefs.GetInt(currentSelection);
		if (stringExistence == 1)//1 if brought.
		{
			ownedGO.SetActive(true);
			buyCashButton.SetActive(false);
			sellCashButton.SetActive(true);
		}//1
		else if (stringExistence == 0)//0 if not.
		{
			ownedGO.SetActive(false);
			buyCashButton.SetActive(true);
			sellCashButton.SetActive(false);
		}//0
	}//BroughtOrNot
	void ButtonPressed(string arrow)
	{ 
		// Arrow steps closer together than gapTime are dropped. For example, with gapTime 0.5, a
		// second tap 0.3 s after the first does nothing.
		if (time > gapTime)
		{
			if (arrow == "Left")
			{
				// The check compares the row's current position, not its target, with the end stop
				// initialPos. A left step raises the target by moveDistance.
				if (allButtons.gameObject.transform.position.x != initialPos)
				{
					moveTowards += moveDistance;
				}
			}//Left
			if (arrow == "Right")
			{
				// A right step lowers the target by moveDistance unless the row rests exactly at
				// finalPos.
				if (allButtons.gameObject.transform.position.x != finalPos)
				{
					moveTowards -= moveDistance;
				}
			}//Right
			time = 0;
		}//if
	}//ButtonPressed
}//PropertyScene
