/*
 * A boss whose stats grow with EnemyManager.waves. It regenerates health, keeps a health bar
 * scaled to its remaining health, drops big mines on a timer, and escalates through stages as its
 * health falls. Update advances at most one stage per frame, and each stage needs the one before
 * it. Every stage spawns rice minions, and later stages also make the boss faster, hit harder,
 * attack more often and drop mines more often. Reaching zero in stage 5 spawns four rice at once,
 * drops coins and XP, records a kill and destroys the boss.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RickyAI : MonoBehaviour
{
    public GameObject mine, rice;
    public GameObject hp_bar;

    public Sprite big_rice_mine1, big_rice_mine2;
    public Sprite damaged_ricky, X_damaged_ricky;

    public float health;
    float init_health;

    public float speed;
    public float dmg;
    public float range;
    public float atk_cooldown;
    public float first_atk_cooldown;

    public float bomb_drop_cd;

    public int stage;
    void Start()
    {
        // A saved boss_health of exactly 0 removes the bar's parent object, while the default of 1
        // keeps it. set_hp's loop ends once the destroyed bar compares equal to null.
        if (PlayerPrefs.GetFloat("boss_health", 1) == 0)
        {
            Destroy(hp_bar.transform.parent.gameObject);
        }

        // For example, wave 20 gives 2000 health, which becomes the reference for the bar and the
        // stage thresholds.
        health = 1800 + (EnemyManager.waves * 10);
        init_health = health;
        speed = 6f + (EnemyManager.waves / 40);
        dmg = 10f + (2 * EnemyManager.waves / 20);
        range = 2f + (EnemyManager.waves / 400f);
        atk_cooldown = 1.2f;
        first_atk_cooldown = 0.4f;
        bomb_drop_cd = 1f;
        StartCoroutine(Drop_mines());
        StartCoroutine(Regen());
        StartCoroutine(set_hp());
    }

    IEnumerator Drop_mines()
    {
        while (true)
        {
            yield return new WaitForSeconds(bomb_drop_cd);
            if (Movement.Is_dead == false)
            {
                Put_mine();
            }
        }
    }

    void Put_mine()
    {
        GameObject m = Instantiate(mine);
        m.transform.position = gameObject.transform.position;
        int ch = UnityEngine.Random.Range(1, 101);
        if (ch <= 50)
        {
            m.GetComponent<SpriteRenderer>().sprite = big_rice_mine1;
        }
        else if (ch <= 100)
        {
            m.GetComponent<SpriteRenderer>().sprite = big_rice_mine2;
        }
        m.SetActive(true);

    }


    // Update is called once per frame
    void Update()
    {
        // Health starts equal to init_health, so stage 1 begins on the first frame and spawns five
        // rice over one second. With 2000 initial health, the later stages start at 1500, 1000,
        // 500 and 250, and the last at 0. Because stage only increases, regeneration never undoes
        // a stage.
        if (health <= init_health && stage == 0)
        {
            stage = 1;
            StartCoroutine(Spawn_rice(5, 1));
            
        }
        else if (health <= (init_health * 3f / 4f) && stage == 1)
        {
            stage = 2;
            StartCoroutine(Spawn_rice(3, 1));
            speed += 1f;
            bomb_drop_cd -= 0.1f;
            atk_cooldown -= 0.1f;
        }
        else if (health <= (init_health / 2f) && stage == 2)
        {
            gameObject.GetComponent<SpriteRenderer>().sprite = damaged_ricky;
            stage = 3;
            StartCoroutine(Spawn_rice(3, 1));
            speed += 1f;
            bomb_drop_cd -= 0.1f;
            dmg += 2f;
            atk_cooldown -= 0.1f;
        }
        else if (health <= (init_health / 4f) && stage == 3)
        {
            stage = 4;
            StartCoroutine(Spawn_rice(3, 1));
            speed += 1f;
            bomb_drop_cd -= 0.1f;
            dmg += 2f;
            atk_cooldown -= 0.1f;
        }
        else if (health <= (init_health / 8f) && stage == 4)
        {
            gameObject.GetComponent<SpriteRenderer>().sprite = X_damaged_ricky;
            stage = 5;
            StartCoroutine(Spawn_rice(3, 1));
            speed += 1f;
            // After all stages, bomb_drop_cd has fallen from 1 to 0.55, atk_cooldown from 1.2 to
            // 0.8, speed has risen by 4 and dmg by 6.
            bomb_drop_cd -= 0.15f;
            dmg += 2f;
            atk_cooldown -= 0.1f;
        }
        else if (health <= 0f && stage == 5)
        {
            // Setting stage 6 keeps this branch from firing again before the destroy takes effect.
            stage = 6;
            PlayerPrefs.SetInt("RickyKills", PlayerPrefs.GetInt("RickyKills") + 1);
            // time 0 skips the waits, so all four rice appear in the same frame.
            StartCoroutine(Spawn_rice(4, 0));
            StartCoroutine(Movement.SpawnCoins(20, gameObject.transform.position));
            StartCoroutine(Movement.SpawnXP(600, gameObject.transform.position));
            Destroy(gameObject);

        }
    }

    /// <summary>
    /// Every 0.1 seconds the bar's x scale is set to health / init_health. For example, 1000 of
    /// 2000 health gives half width.
    /// </summary>
    IEnumerator set_hp()
    {
        while (hp_bar != null)
        {
            Vector3 scaler;
            scaler = hp_bar.transform.localScale;
            scaler.x = health / init_health;
            hp_bar.transform.localScale = scaler;

            yield return new WaitForSeconds(0.1f);
        }
    }


    /// <summary>
    /// Each rice appears within ±6 of the boss on x and y. When time is 1, spawns are spaced
    /// 1/amount seconds apart, so a batch takes about one second.
    /// </summary>
    IEnumerator Spawn_rice(int amount, int time)
    {
        for (int i = 1; i <= amount; i++)
        {
            GameObject r = Instantiate(rice);
            Vector3 pos = r.transform.position;
            pos.x = gameObject.transform.position.x + Random.Range(-6f, 6f);
            pos.y = gameObject.transform.position.y + Random.Range(-6f, 6f);
            r.transform.position = pos;
            r.SetActive(true);
            r.GetComponent<RiceAI>().speed += 0.8f;
            var cooldown_multiplier = Random.Range(3f, 4f);
            // A multiplier between 3 and 4 turns the default 0.8 mine interval into 2.4 to 3.2
            // seconds. As RiceAI notes, this takes effect after that rice's first mine.
            r.GetComponent<RiceAI>().bomb_cooldown *= cooldown_multiplier;
            r.GetComponent<RiceAI>().health += 9;
            if (time == 1)
            {
                yield return new WaitForSeconds(1f / amount);
            }

        }
    }

    IEnumerator Regen()
    {
        while (true)
        {
            // The first heal happens as soon as Start runs. After that, health gains 5 every two
            // seconds, capped at init_health.
            health = Mathf.Min(health + 5, init_health);
            yield return new WaitForSeconds(2f);
        }
    }
}
