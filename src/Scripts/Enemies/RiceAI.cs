/*
 * A rice enemy that picks one of three sprites at random and, while the player is alive, drops a
 * mine at its position every bomb_cooldown seconds. On death it records a kill and drops 3 XP.
 * Setup happens in Awake, so the values exist before RickyAI adjusts a freshly activated copy, and
 * a later Start would not overwrite those adjustments.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RiceAI : MonoBehaviour
{

    public Sprite rice1, rice2, rice3;
    public GameObject mine;
    public Sprite rice_mine1, rice_mine2, rice_mine3, rice_mine4;

    public float health;
    public float speed;
    public float dmg;
    public float range;
    public float atk_cooldown;
    public float first_atk_cooldown;

    public float bomb_cooldown;


    void Awake()
    {
        health = 36f;
        speed = 7.8f;
        dmg = 16f;
        range = 1f;
        atk_cooldown = 0.85f;
        first_atk_cooldown = 0.6f;
        bomb_cooldown = 0.8f;
        Choose_variant();
        StartCoroutine(Drop_mines());
    }

    void Choose_variant()
    {
        // Range(int, int) excludes its upper bound, so the draw is 1 to 100 and the three sprites
        // get 33, 33 and 34 values.
        int choise = UnityEngine.Random.Range(1, 101);
        if (choise <= 33)
        {
            gameObject.GetComponent<SpriteRenderer>().sprite = rice1;
        }
        else if (choise <= 66)
        {
            gameObject.GetComponent<SpriteRenderer>().sprite = rice2;
        }
        else if (choise <= 100)
        {
            gameObject.GetComponent<SpriteRenderer>().sprite = rice3;
        }
    }

    IEnumerator Drop_mines()
    {
        while (true)
        {
            // The first wait uses the value from Awake time. Each later wait reads bomb_cooldown
            // again, so a change made after Awake takes effect from the second mine onward.
            yield return new WaitForSeconds(bomb_cooldown);
            if (Movement.Is_dead == false)
            {
                Put_mine();
            }
        }
    }

    void Put_mine()
    {
        // The copy is activated only after its position and sprite are set.
        GameObject m = Instantiate(mine);
        m.transform.position = gameObject.transform.position;
        // The same 1 to 100 draw, split into four equal quarters, one per mine sprite.
        int ch = UnityEngine.Random.Range(1, 101);
        if (ch <= 25)
        {
            m.GetComponent<SpriteRenderer>().sprite = rice_mine1;
        }
        else if (ch <= 50)
        {
            m.GetComponent<SpriteRenderer>().sprite = rice_mine2;
        }
        else if (ch <= 75)
        {
            m.GetComponent<SpriteRenderer>().sprite = rice_mine3;
        }
        else if (ch <= 100)
        {
            m.GetComponent<SpriteRenderer>().sprite = rice_mine4;
        }
        m.SetActive(true);

   }

    // Update is called once per frame
    void Update()
    {
        if (health <= 0f)
        {
            PlayerPrefs.SetInt("RiceKills", PlayerPrefs.GetInt("RiceKills") + 1);
            StartCoroutine(Movement.SpawnXP(3, gameObject.transform.position));

            Destroy(gameObject);
        }
    }
}
