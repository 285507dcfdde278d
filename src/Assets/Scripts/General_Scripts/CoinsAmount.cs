/*
 * Every frame, shows the saved "Coins" count as "<n> coins", with 0 when the key is missing, so
 * coin changes appear without a separate refresh call.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using TMPro;
using DG.Tweening;

public class CoinsAmount : MonoBehaviour
{
    public TMP_Text coin_amount;

    // Update is called once per frame
    void Update()
    {
        coin_amount.SetText(PlayerPrefs.GetInt("Coins",0).ToString() + " coins");
    }
}
