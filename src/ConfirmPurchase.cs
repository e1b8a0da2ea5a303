/*
 * Runs a two-step purchase dialog for the four boosts. confirmPurchase opens the prompt for boost
 * index 0 to 3 and stores that index in checkType. yes closes the prompt and calls StoreManager's
 * matching buy method with true. no only closes the prompt, and ok only hides the
 * insufficient-funds panel.
 */
using UnityEngine.UI;
using UnityEngine;

public class ConfirmPurchase : MonoBehaviour
{
    public GameObject confirmPurchaseObject, insufficientFundsObject;
    public Text confirmPurchaseText;
    public StoreManager theStoreManager;
    public int checkType;
    /// <summary>
    /// The order matches the checkType branches in yes. An index outside 0 to 3 throws
    /// IndexOutOfRangeException here.
    /// </summary>
    private string[] boostType = new string[] { "DOUBLE XP", "FREEZE TIME", "ADD TIME", "EXTRA LIFE" };

    public void confirmPurchase(int type)
    {
        confirmPurchaseObject.SetActive(true);
        confirmPurchaseText.text = "WOULD YOU LIKE TO PURCHASE: \n" + boostType[type] + " BOOST?";
        // Kept so that yes, called later from a separate button, knows which boost to buy.
        checkType = type;
    }

    public void yes()
    {
        confirmPurchaseObject.SetActive(false);
        if (checkType == 0)
        {
            theStoreManager.DoubleXP(true);
        }

        else if (checkType == 1)
        {
            theStoreManager.FreezeTime(true);
        }

        else if (checkType == 2)
        {
            theStoreManager.AddTime(true);
        }

        else if (checkType == 3)
        {
            theStoreManager.ExtraLife(true);
        }
    }

    public void no()
    {
        confirmPurchaseObject.SetActive(false);
    }

    public void ok()
    {
        insufficientFundsObject.SetActive(false);
    }
}
