/*
 * Decides each frame which buttons a character slot shows. While the PlayerPrefs key "P" plus the
 * object's name is 0, it shows a buy button if coins reach price and a lock otherwise; once owned,
 * only the select button shows. Buying marks the key as 1 and lowers "cash", and selecting records
 * playerIndex and swaps menu panels.
 */
using UnityEngine;

public class PlayerIndex : MonoBehaviour
{
		public int playerIndex;
		public int bikeIndex;
		public int price;
		public GameObject BuyBtn;
		public GameObject Locked;
		public GameObject Select;
		public GameObject PriceText;
	void Start()
    {
    }

    void Update()
    {
		 // An unset key reads as 0, so every character starts unowned.
		 if (PlayerPrefs.GetInt("P" + gameObject.name) == 0)
        {
			if (gameData.GetCoins () >= price) {
				BuyBtn.SetActive (true);
				Locked.SetActive (false);
				Select.SetActive (false);

			} else {
				Locked.SetActive (true);
				BuyBtn.SetActive (false);
				Select.SetActive (false);
			}
			}
		 else
		 {
			BuyBtn.SetActive (false);
			Locked.SetActive (false);
			Select.SetActive (true);
				PriceText.SetActive (false);

		 }
		
	}
		public void SelectPlayer()
		{

			Constants.selectedCharacter = playerIndex;
			FindObjectOfType<menus> ().missionSelection.SetActive (true);
			FindObjectOfType<menus> ().playerSelection.SetActive (false);

		}
		public void BuyBtnPressed()
		{
		PlayerPrefs.SetInt("P" + gameObject.name, 1); 

		PlayerPrefs.SetInt("cash", (gameData.GetCoins() - price));
				BuyBtn.SetActive (false);
			Locked.SetActive (false);
			Select.SetActive (true);
				PriceText.SetActive (false);

	}
}
