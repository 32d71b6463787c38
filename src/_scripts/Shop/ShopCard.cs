/*
 * Drives one ship card in the shop. SetMode sets the card's price and purchased state from
 * CloudSave when cloud is active, or from PlayerPrefs otherwise. It wires the buy button to Equip,
 * Buy or PremiumItem and shows which slot the ship holds. Buy needs two presses before the
 * confirmation times out; DC, invoked after a delay, hides the message and clears the pending
 * confirmation. Buy and Equip rely on Start having found the Shop and filled the messages.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopCard : MonoBehaviour {

	/// <summary>
	/// Slot returned by Shop.SelectionMode: 0 primary, 1 secondary, anything else third.
	/// </summary>
	int selectionMode;
	public int mode;
	public Image poster;
	public Text title, title2, story;
	public Button buy;
	public Text special, super;
	public Text priceTxt;
	public GameObject confirmation, equipment;
	int price;
	bool isPurchased;
	string[] lowCashMsg;
	Shop shop;
	public bool premiumOnly { get; private set; }
	bool confirmBuy;

	void Start () {
		shop = GameObject.FindGameObjectWithTag ("GameController").GetComponent<Shop> ();
		lowCashMsg = new string[5];
		lowCashMsg [0] = "No bargains!";
		lowCashMsg [1] = "Too poor, sorry!";
		lowCashMsg [2] = "Read the price!";
		lowCashMsg [3] = "Really?";
		lowCashMsg [4] = "Play and earn more!";
	}

	public void SetMode(int i){
		mode = i;
		// Modes 1 and 2 need premium, mode 0 is owned from the start, and modes 3 to 5 are bought
		// with coins; other modes leave price unchanged, 0 if never set.
		premiumOnly = (mode == 1 || mode == 2) ? true : false;
		switch (i) {
		case 3:
			price = 3000;
			break;
		case 4:
			price = 4500;
			break;
		case 5:
			price = 6000;
			break;
		}

		if (mode > 2) {
			if (CloudSave.IsCloudActive){
				// Ships is indexed by mode, so it needs an entry for each mode above 2.
				isPurchased = CloudSave.Ships[mode];
			}else{
				isPurchased = (PlayerPrefs.GetInt ("Ship" + mode, 0) == 1 ? true : false);
			}
		} else if (mode == 0) {
			isPurchased = true;
		} else {
			if (CloudSave.IsCloudActive) {
				isPurchased = CloudSave.Premium == 41253 ? true : false;
			} else {
				isPurchased = PlayerPrefs.GetInt ("premiumStatus") == 41253 ? true : false;
			}
		}

		if (isPurchased) {
			buy.onClick.AddListener (Equip);
		} else {
			if (mode > 2) {
				buy.onClick.AddListener (Buy);
			} else if (mode > 0) {
				buy.onClick.AddListener (PremiumItem);
			}
		}

		if (CloudSave.IsCloudActive ? CloudSave.Premium == 41253 : PlayerPrefs.GetInt ("premiumStatus") == 41253) {
			// Defaults 0, 1 and 2 place the first three modes in slots 1 to 3 until a slot is
			// saved.
			if (PlayerPrefs.GetInt ("PrimaryShip", 0) == mode) {
				equipment.GetComponent<Text> ().text = "Equiped in slot 1";
				equipment.SetActive (true);
			} else if (PlayerPrefs.GetInt ("SecondaryShip", 1) == mode) {
				equipment.GetComponent<Text> ().text = "Equiped in slot 2";
				equipment.SetActive (true);
			} else if (PlayerPrefs.GetInt ("ThirdShip", 2) == mode) {
				equipment.GetComponent<Text> ().text = "Equiped in slot 3";
				equipment.SetActive (true);
			}
		} else {
			if (PlayerPrefs.GetInt ("PrimaryShip", 0) == mode) {
				equipment.GetComponent<Text> ().text = "Equiped";
				equipment.SetActive (true);
			}
		}
	}

	public void PremiumItem(){
		confirmation.GetComponent<Text> ().text = "<color=red>Premium Required</color>";
		confirmation.SetActive (true);
		CancelInvoke ("DC");
		Invoke ("DC", 3);
	}

	public void Buy(){
		if (mode < 3)
			return;
		
		// With 5000 coins and mode 4 at price 4500, the first press asks for confirmation and the
		// second deducts, leaving 500.
		if ((CloudSave.IsCloudActive ? CloudSave.Coins : PlayerPrefs.GetInt ("Coins", 0)) >= price && (mode > 2)) {
			if (confirmBuy) {
				priceTxt.text = "Ready";
				confirmation.GetComponent<Text> ().text = "Good Luck Have Fun!";
				// Coins are deducted in both stores, whichever one was checked.
				CloudSave.AddCoins (-price);
				PlayerPrefs.SetInt ("Coins",PlayerPrefs.GetInt ("Coins") - price);
				CloudSave.SetShip (mode, true);
				PlayerPrefs.SetInt ("Ship" + mode, 1);
				// Switching the button to Equip makes later presses equip instead of buy.
				buy.onClick.RemoveAllListeners ();
				buy.onClick.AddListener (Equip);
				isPurchased = true;
				shop.coinDisplay.UpdateDisplay ();
			} else {
				confirmation.GetComponent<Text> ().text = "Press again to confirm purchase";
				confirmBuy = true;
			}
		} else {
			// Integer Range(0, 5) excludes 5, so one of the five messages is picked.
			confirmation.GetComponent<Text> ().text = "<color=red>" + lowCashMsg [UnityEngine.Random.Range (0, 5)] + "</color>";
		}
		confirmation.SetActive (true);
		// Cancelling first restarts the timer, so the message and any pending confirmation last
		// the full delay after the latest press.
		CancelInvoke ("DC");
		Invoke ("DC", 2);
	}

	public void Equip(){
		// An active equipment label means the ship already holds a slot, so pressing again does
		// nothing.
		if (equipment.activeSelf)
			return;
		
		selectionMode = shop.SelectionMode (mode);

		if (selectionMode == 0) {
			PlayerPrefs.SetInt ("PrimaryShip", mode);
		} else if (selectionMode == 1) {
			PlayerPrefs.SetInt ("SecondaryShip", mode);
		} else {
			PlayerPrefs.SetInt ("ThirdShip", mode);
		}
		equipment.SetActive (true);
		if (CloudSave.IsCloudActive ? 
			CloudSave.Premium == 41253 : 
			PlayerPrefs.GetInt ("premiumStatus") == 41253)
			equipment.GetComponent<Text> ().text = "Equiped in slot " + (selectionMode + 1);
		else
			equipment.GetComponent<Text> ().text = "Equiped";
	}

	/// <summary>
	/// Marks the card owned without touching stored state or coins.
	/// </summary>
	public void SetEquip(){
		priceTxt.text = "Ready";
		buy.onClick.RemoveAllListeners ();
		buy.onClick.AddListener (Equip);
		isPurchased = true;
	}

	public void DC(){
		confirmation.SetActive (false);
		confirmBuy = false;
	}
}
