/*
 * A barrel with 80 health; at zero or below it spawns 10 xp and 5 coins, then destroys itself.
 */
using UnityEngine;

public class RareBarrelAI : MonoBehaviour
{
    public float health;

    void Start()
    {
        health = 80f;
    }

    void Update()
    {
        if (health <= 0f)
        {
            StartCoroutine(Movement.SpawnXP(10, gameObject.transform.position));
            StartCoroutine(Movement.SpawnCoins(5, gameObject.transform.position));
            Destroy(gameObject);
        }
    }
}
