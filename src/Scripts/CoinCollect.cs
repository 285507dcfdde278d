/*
 * Shows a "+ N coins" popup, adds N to the saved "Coins" total and saves, then calls
 * Coins.CoinsDown, waits two seconds and calls Coins.CoinsUp.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;

public class CoinCollect : MonoBehaviour
{

    public static TMP_Text popup;

    // Start is called before the first frame update
    void Start()
    {
        // The static coroutine reads this reference, so Start must run before Collect_Coins. If
        // several instances exist, the last one to start wins.
        popup = gameObject.GetComponent<TMP_Text>();
    }

    public static IEnumerator Collect_Coins(int value)
    {
        Debug.Log("!");

        popup.SetText("+ " + value.ToString() + " coins");
        PlayerPrefs.SetInt("Coins", PlayerPrefs.GetInt("Coins", 0) + value);
        PlayerData.save_data();
        Coins.CoinsDown();

        yield return new WaitForSeconds(2);

        Coins.CoinsUp();
    }
}
