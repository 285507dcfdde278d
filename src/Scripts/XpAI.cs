/*
 * A pickup that finds the player by name, moves toward it at xpspeed units a second once within
 * Movement.xprange, and within 0.05 units is collected and destroyed. Collect adds value to
 * Movement.xpcount unless a subclass overrides it.
 */
using UnityEngine;

public class XpAI : MonoBehaviour
{
    public static float xpspeed = 10f;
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
            transform.position = Vector3.MoveTowards(transform.position, player.transform.position, xpspeed * Time.deltaTime);

            if (Vector3.Distance(player.transform.position, gameObject.transform.position) < 0.05f)
            {
                Collect();
                Destroy(gameObject);
            }
        }
    }

    protected virtual void Collect()
    {
        Movement.xpcount += value;
    }
}
