/*
 * Every 0.3 seconds the object's x scale is made negative when the player is to its right and
 * positive when the player is to its left. Only the sign changes, so the size is kept, and equal x
 * positions leave it as it is.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Rotation : MonoBehaviour
{

    public GameObject player;
    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(Check_rotation());
    }

    IEnumerator Check_rotation()
    {
        while (true)
        {
            Vector3 scaler;
            scaler = gameObject.transform.localScale;
            if (player.transform.position.x > gameObject.transform.position.x && gameObject.transform.localScale.x > 0f)
            {
                scaler.x *= -1;
            }
            else if (player.transform.position.x < gameObject.transform.position.x && gameObject.transform.localScale.x < 0f)
            {
                scaler.x *= -1;
            }

            gameObject.transform.localScale = scaler;

            yield return new WaitForSeconds(0.3f);
        }
    }
}
