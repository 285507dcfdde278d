using UnityEngine;

public class CoinAI : MonoBehaviour
{
    public int value;

    private GameObject player;

    void Start()
    {
        player = GameObject.Find("player");
    }

    void Update()
    {
        if (Vector3.Distance(player.transform.position, gameObject.transform.position) <= Movement.xprange)
        {
            transform.position = Vector3.MoveTowards(transform.position, player.transform.position, XpAI.xpspeed * Time.deltaTime);

            if (Vector3.Distance(player.transform.position, gameObject.transform.position) < 0.05f)
            {
                // the popup outlives the coin, so it comes back up after its 2 seconds
                CoinCollect.popup.StartCoroutine(CoinCollect.Collect_Coins(value));
                Destroy(gameObject);
            }
        }
    }
}
