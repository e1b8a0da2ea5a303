using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine;

public class StoreManager : MonoBehaviour
{
    public string mainMenu;
    public int doubleXpPrice, freezeTimePrice, addTimePrice, extraLifePrice;
    public Text coinTotalText, doubleXpText, freezeTimeText, addTimeText, extraLifeText;
    public ConfirmPurchase theConfirmPurchase;

    // Update is called once per frame
    void Update()
    {
        coinTotalText.text = "" + PlayerPrefs.GetInt("CoinTotal");
        doubleXpText.text = "" + PlayerPrefs.GetInt("DoubleXPCount");
        freezeTimeText.text = "" + PlayerPrefs.GetInt("FreezeTimeCount");
        addTimeText.text = "" + PlayerPrefs.GetInt("AddTimeCount");
        extraLifeText.text = "" + PlayerPrefs.GetInt("ExtraLifeCount");
    }

    public void DoubleXP(bool purchase)
    {
        Purchase(purchase, "DoubleXPCount", doubleXpPrice);
    }

    public void FreezeTime(bool purchase)
    {
        Purchase(purchase, "FreezeTimeCount", freezeTimePrice);
    }

    public void AddTime(bool purchase)
    {
        Purchase(purchase, "AddTimeCount", addTimePrice);
    }

    public void ExtraLife(bool purchase)
    {
        Purchase(purchase, "ExtraLifeCount", extraLifePrice);
    }

    /// <summary>
    /// When CoinTotal covers the price, the price is taken off and the boost's count goes up by one,
    /// both saved at once; otherwise nothing is taken and the insufficient-funds box shows.
    /// </summary>
    void Purchase(bool purchase, string countKey, int price)
    {
        if (purchase)
        {
            int coinTotal = PlayerPrefs.GetInt("CoinTotal");
            if (coinTotal >= price)
            {
                PlayerPrefs.SetInt("CoinTotal", coinTotal - price);
                PlayerPrefs.SetInt(countKey, PlayerPrefs.GetInt(countKey) + 1);
                PlayerPrefs.Save();
            }
            else
            {
                theConfirmPurchase.insufficientFundsObject.SetActive(true);
            }
        }
    }

    public void QuitToMain()
    {
        SceneManager.LoadScene(mainMenu);
    }
}
