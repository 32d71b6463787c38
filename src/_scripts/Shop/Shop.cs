/*
 * Builds one shop card per ship sprite from parallel arrays indexed by ship id, and tracks which
 * cards sit in the up to three equipped slots. Each card's price label shows "Ready" when the ship
 * is owned, checked in CloudSave when it is active and in PlayerPrefs otherwise. Slot 0 is always
 * filled at start; slots 1 and 2 only for players whose premium value is 41253. SelectionMode puts
 * a chosen card into the next slot in turn and hides the replaced card's equipment marker.
 */
using UnityEngine;

public class Shop : MonoBehaviour {

	public GameObject shopCardPrefab;
	public Sprite[] shipImgs;
	public Transform shopContents;
	public ShopCard[] shopCards { get; private set; }
	string[] title, story, special, super, priceStr;
	int[] price;
	public CoinDisplay coinDisplay;
	public ShopCard[] slots { get; private set; }
	int selectionMode = -1;

	void Start () {
		// Every array is sized from shipImgs but only indices 0 to 5 are filled below, so shipImgs
		// needs at least six sprites.
		title = new string[shipImgs.Length];
		story = new string[shipImgs.Length];
		special = new string[shipImgs.Length];
		super = new string[shipImgs.Length];
		priceStr = new string[shipImgs.Length];
		price = new int[shipImgs.Length];
		shopCards = new ShopCard[shipImgs.Length];

		title [0] = "Impacter";
		story [0] = "The classic ship from the original!";
		special [0] = "Activates shield for 6<size=15>s</size> on being hit";
		super [0] = "Activates shield for 6<size=15>s</size>";
		price [0] = 0;
		priceStr [0] = "Ready";

		title [1] = "MK 101";
		story [1] = "You can run but not hide!";
		special [1] = "Has a chance to launch a homming missile.";
		super [1] = "Launches homming missile on every visible enemy";
		price [1] = 999999;
		// Ships 1 and 2 unlock only through the premium value; ships 3 to 5 through their own
		// owned flag, showing the coin price until then.
		priceStr [1] = CloudSave.IsCloudActive ? 
			(CloudSave.Premium == 41253 ? "Ready" : "LOCKED") : 
			(PlayerPrefs.GetInt ("premiumStatus") == 41253 ? "Ready" : "LOCKED");

		title [2] = "Death Ray";
		story [2] = "Beam em!";
		special [2] = "Has a chance to launch a laser ray.";
		super [2] = "Launches an super high damage laser ray.";
		price [2] = 999999;
		priceStr [2] = CloudSave.IsCloudActive ?
			(CloudSave.Premium == 41253 ? "Ready" : "LOCKED") :  
			(PlayerPrefs.GetInt ("premiumStatus") == 41253 ? "Ready" : "LOCKED");

		title [3] = "Frostbite";
		story [3] = "Feel her frosty touch!";
		special [3] = "Has a chance to slow an enemy by her bullets";
		super [3] = "Every bullet slows an enemy. Lasts 6<size=15>s</size>.";
		price [3] = 3000;
		priceStr [3] = CloudSave.IsCloudActive ?
			(CloudSave.Ships[3] ? "Ready" : "3000C") :
			(PlayerPrefs.GetInt ("Ship3") == 1 ? "Ready" : "3000C");

		title [4] = "Fragger";
		story [4] = "Taste her frags!";
		special [4] = "Has a chance to launch proximity frags.";
		super [4] = "Launches a bunch of proximity frags.";
		price [4] = 4500;
		priceStr [4] = CloudSave.IsCloudActive ?
			(CloudSave.Ships[4] ? "Ready" : "4500C") :
			(PlayerPrefs.GetInt ("Ship4") == 1 ? "Ready" : "4500C");

		title [5] = "Reflector";
		story [5] = "Have a taste of your own medicine!";
		special [5] = "Reflects anything that touches her reflector.";
		super [5] = "Activates a mega 360 reflector. Lasts 8<size=15>s</size>.";
		price [5] = 6000;
		priceStr [5] = CloudSave.IsCloudActive ?
			(CloudSave.Ships[5] ? "Ready" : "6000C") :
			(PlayerPrefs.GetInt ("Ship5") == 1 ? "Ready" : "6000C");


		for (int i = 0; i < shipImgs.Length; i++) {
			GameObject go = GameObject.Instantiate (shopCardPrefab, shopContents);
			shopCards [i] = go.GetComponent<ShopCard> ();
			shopCards [i].SetMode (i);
			shopCards [i].poster.sprite = shipImgs [i];
			if (i == 5) {
				// Only the sixth poster gets this fixed 92 by 110 size; the others keep the
				// prefab's size.
				shopCards [i].poster.rectTransform.sizeDelta = new Vector2 (92, 110);
			}
			var text = title [i];
			shopCards [i].title2.text = text;
			shopCards [i].title.text = text;
			shopCards [i].story.text = story [i];
			shopCards [i].special.text = special [i];
			shopCards [i].super.text = super [i];
			shopCards [i].priceTxt.text = priceStr [i];

		}

		slots = new ShopCard[3];
		// Reads PrimaryShip, defaulting to card 0; slots 1 and 2 stay null for non-premium
		// players.
		slots [0] = shopCards [PlayerPrefs.GetInt ("PrimaryShip", 0)];

		if (CloudSave.IsCloudActive ? CloudSave.Premium == 41253 : PlayerPrefs.GetInt ("premiumStatus") == 41253) {
			slots [1] = shopCards [PlayerPrefs.GetInt ("SecondaryShip", 1)];
			slots [2] = shopCards [PlayerPrefs.GetInt ("ThirdShip", 2)];
		}
	}

	void BuyShip(int shipID){
		CloudSave.SetShip (shipID, true);
	}

	public int SelectionMode(int mode){
		// Starts at -1 and cycles 0, 1, 2, 0, so successive premium picks fill the slots in turn
		// and the fourth overwrites slot 0.
		selectionMode++;
		if (selectionMode > 2)
			selectionMode = 0;
		
		if (CloudSave.IsCloudActive ? CloudSave.Premium == 41253 : PlayerPrefs.GetInt ("premiumStatus") == 41253) {
			//Premium Player
			if (slots [selectionMode] != null)
				slots [selectionMode].equipment.SetActive (false);
			// The returned index tells the caller which slot received the card.
			slots [selectionMode] = shopCards [mode];
			return selectionMode;
		} else {
			//Normal Player
			if (slots [0] != null)
				slots [0].equipment.SetActive (false);
			// Non-premium players have only slot 0, so the counter still advances but is ignored
			// and 0 is returned.
			slots [0] = shopCards [mode];
			return 0;
		}
	}
}
