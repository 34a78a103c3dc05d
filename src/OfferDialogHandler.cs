/*
 * Keeps offer-dialog state in PlayerPrefs. OfferToBeShownName holds the offer to show, and
 * HandlerSetPrefForOfferDialogs pairs 1 with the starter pack, 2 with the special discount and 3
 * with the premium offer when it picks the next one from the Bought flags and each offer's dialog
 * count. Before changing that name, it copies the current one into CallBackFunctionNo through
 * setCallBackFunction. CheckDialogAvailability alternates ShouldShowOffer between 0 and 1 once any
 * offer has been bought.
 */
using UnityEngine;

public class OfferDialogHandler : MonoBehaviour {

	int offerDialogId,offerDialogCount;
	bool oferDialogStatus; 
	int offerDialogCallBack;
	void Start () {
		
	}

	public void ToggleOfferDialog () {
		
	}

	public void ShowOfferDialog () {
		
	}
    
    /// <summary>
    /// Kept in memory until PlayerPrefs.Save runs or the app quits.
    /// </summary>
    public void SetOfferName(int offerID)
    {
        PlayerPrefs.SetInt("OfferToBeShownName", offerID);
    }
    public int GetOfferName()
    {
       // Returns 0 when no offer name was ever stored.
       return  PlayerPrefs.GetInt("OfferToBeShownName");
    }
	public void SetInappCallBackId () {
		
	}
	public void GetInappCallBackId () {
		
	}
	public void SetCountForOfferDialog () {
		
	}
	public void GetCountForOfferDialog () {
		
	}

    private void HandlerSetPrefForOfferDialogs()
    {
        // Missing counters read as 0.
        int count_starter = PlayerPrefs.GetInt("StarterPackOfferDialogCount");
        int count_special = PlayerPrefs.GetInt("SpecialDiscountOfferDialogCount");
        int count_premium = PlayerPrefs.GetInt("PremiumOfferDialogCount");

        // The starter branch wins whenever its Bought flag is 1 and its count is 0 to 3; the other
        // two branches run only otherwise.
        if (PlayerPrefs.GetInt("StarterPackBought") == 1 && count_starter <= 3)
        {
            PlayerPrefs.SetInt("StarterPackOfferDialogCount", count_starter + 1);
            // Called before OfferToBeShownName changes below, so CallBackFunctionNo keeps the
            // offer that was showing.
            setCallBackFunction();
            // Example: count 3 is stored as 4, then the next offer is 2 if the discount flag is 1,
            // else 3 if the premium flag is 1, else all counters restart at 1 with offer 1.
            if (count_starter == 3)
            {
                if (PlayerPrefs.GetInt("SpecialDiscountBought") == 1)
                {
                    PlayerPrefs.SetInt("OfferToBeShownName", 2);
                }
                else if (PlayerPrefs.GetInt("PremiumOfferBought") == 1)
                {
                    PlayerPrefs.SetInt("OfferToBeShownName", 3);
                }
                else
                {
                    PlayerPrefs.SetInt("OfferToBeShownName", 1);
                    PlayerPrefs.SetInt("StarterPackOfferDialogCount", 1);
                    PlayerPrefs.SetInt("SpecialDiscountOfferDialogCount", 1);
                    PlayerPrefs.SetInt("PremiumOfferDialogCount", 1);
                }
            }
            PlayerPrefs.Save();
        }
        else if (PlayerPrefs.GetInt("SpecialDiscountBought") == 1 && count_special == 1)
        {
            PlayerPrefs.SetInt("SpecialDiscountOfferDialogCount", count_special + 1);
            setCallBackFunction();
            if (PlayerPrefs.GetInt("PremiumOfferBought") == 1)
            {
                PlayerPrefs.SetInt("OfferToBeShownName", 3);
                PlayerPrefs.SetInt("PremiumOfferDialogCount", 1);
            }
            else if (PlayerPrefs.GetInt("StarterPackBought") == 1)
            {
                PlayerPrefs.SetInt("OfferToBeShownName", 1);
                PlayerPrefs.SetInt("StarterPackOfferDialogCount", 1);
                PlayerPrefs.SetInt("SpecialDiscountOfferDialogCount", 1);
                PlayerPrefs.SetInt("PremiumOfferDialogCount", 1);
            }
            else
            {
                // Undoes the increment above, so this branch repeats on the next call that reaches
                // it.
                PlayerPrefs.SetInt("SpecialDiscountOfferDialogCount", 1);
                PlayerPrefs.SetInt("OfferToBeShownName", 2);
            }
            PlayerPrefs.Save();
        }
        else if (PlayerPrefs.GetInt("PremiumOfferBought") == 1 && count_premium == 1)
        {
            setCallBackFunction();
            if (PlayerPrefs.GetInt("StarterPackBought") == 1 && PlayerPrefs.GetInt("SpecialDiscountBought") == 1)
            {
                PlayerPrefs.SetInt("OfferToBeShownName", 1);
                PlayerPrefs.SetInt("StarterPackOfferDialogCount", 1);
                PlayerPrefs.SetInt("SpecialDiscountOfferDialogCount", 1);
                PlayerPrefs.SetInt("PremiumOfferDialogCount", 1);
            }
            else if (PlayerPrefs.GetInt("SpecialDiscountBought") == 1)
            {
                PlayerPrefs.SetInt("OfferToBeShownName", 2);
                PlayerPrefs.SetInt("SpecialDiscountOfferDialogCount", 1);
            }
            else if (PlayerPrefs.GetInt("StarterPackBought") == 1)
            {
                PlayerPrefs.SetInt("OfferToBeShownName", 1);
                PlayerPrefs.SetInt("StarterPackOfferDialogCount", 1);
            }
            else
            {
                PlayerPrefs.SetInt("OfferToBeShownName", 3);
                PlayerPrefs.SetInt("PremiumOfferDialogCount", 1);
            }
            PlayerPrefs.Save();
        }
    }

    private void CheckDialogAvailability()
    {
        // With no offer bought the flag is left as it is; otherwise it flips on each call, for
        // example 1, 0, 1.
        if (PlayerPrefs.GetInt("StarterPackBought") == 1 || PlayerPrefs.GetInt("SpecialDiscountBought") == 1 || PlayerPrefs.GetInt("PremiumOfferBought") == 1)
        {
            if (PlayerPrefs.GetInt("ShouldShowOffer") == 1)
            {
                PlayerPrefs.SetInt("ShouldShowOffer", 0);
                PlayerPrefs.Save();
            }
            else
            {
                PlayerPrefs.SetInt("ShouldShowOffer", 1);
                PlayerPrefs.Save();
            }
        }
    }

    private void setCallBackFunction()
    {
        PlayerPrefs.SetInt("CallBackFunctionNo", PlayerPrefs.GetInt("OfferToBeShownName"));
    }

}
