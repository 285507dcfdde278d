/*
 * Removes the object after time seconds, or earlier once it is 50 or more units from the object
 * named "player", a distance checked every three seconds. Both coroutines start in Start, and
 * destroying the object also ends the other one.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;

public class Despawn : MonoBehaviour
{
    private GameObject player;
    public float time;
    // Start is called before the first frame update
    void Start()
    {
        // The player is looked up once, by exact name, when the object starts.
        player = GameObject.Find("player");
        StartCoroutine(Destroy());
        StartCoroutine(Check_Distance());
    }

    IEnumerator Destroy()
    {
        yield return new WaitForSeconds(time);

        if (gameObject != null && gameObject.activeSelf)
        {
            Destroy(gameObject);
        }
    }

    IEnumerator Check_Distance()
    {
        while (true)
        {
            yield return new WaitForSeconds(3f);
            if (Vector3.Distance(player.transform.position, gameObject.transform.position) >= 50f)
            {
                Destroy(gameObject);

            }
        }
    }
}
