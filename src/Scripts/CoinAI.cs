using UnityEngine;

// Drawn in like xp; its value goes to the coins.
public class CoinAI : XpAI
{
    protected override void Collect()
    {
        // the popup outlives the coin, so it comes back up after its 2 seconds
        CoinCollect.popup.StartCoroutine(CoinCollect.Collect_Coins(value));
    }
}
