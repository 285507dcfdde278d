/*
 * A barrel with 24 health; once it is at zero or below, it spawns 3 xp and destroys itself.
 */
using UnityEngine;

public class BarrelAI : MonoBehaviour
{
    public float health;

    void Start()
    {
        health = 24f;
    }

    void Update()
    {
        if (health <= 0f)
        {
            StartCoroutine(Movement.SpawnXP(3, gameObject.transform.position));
            Destroy(gameObject);
        }
    }
}
