/*
 * A carrot enemy whose shield absorbs damage once. When health falls to 60 minus shield or below,
 * health resets to 60 and the shield-fall animation plays. Reaching zero after that records a
 * kill, drops 10 XP and destroys the carrot.
 */
using UnityEngine;

public class CarrotAI : MonoBehaviour
{
    public GameObject carrot_shield;

    public float speed;
    public float dmg;
    public float range;
    public float atk_cooldown;
    public float first_atk_cooldown;

    public float health;
    bool has_shield = true;
    public float shield;

    // Start is called before the first frame update
    void Start()
    {
        health = 76f;
        shield = 30f;
        speed = 7.6f;
        dmg = 20f;
        range = 1.2f;
        atk_cooldown = 0.9f;
        first_atk_cooldown = 0.4f;
    }

    // Update is called once per frame
    void Update()
    {
        // With the starting values the threshold is 60 - 30 = 30, so the carrot loses 46 of its 76
        // health before the reset. This check runs before the death check, so a blow that would
        // take a shielded carrot to zero also ends at 60.
        if (has_shield && health <= 60 - shield)
        {
            health = 60f;
            has_shield = false;
            carrot_shield.GetComponent<Animator>().Play("shield_fall");
        }
        if (health <= 0f)
        {
            PlayerPrefs.SetInt("CarrotKills", PlayerPrefs.GetInt("CarrotKills") + 1);
            StartCoroutine(Movement.SpawnXP(10, gameObject.transform.position));
           Destroy(gameObject);
        }
    }
}
