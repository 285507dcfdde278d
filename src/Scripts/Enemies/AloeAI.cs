/*
 * Sets an aloe's stats from its vertical scale and handles its death. A large aloe splits into two
 * smaller copies of itself, while a small one records a kill, drops 1 XP and is destroyed. Each
 * copy carries this script, so it runs Start again and derives weaker stats from its reduced
 * scale, and splitting repeats until the scale is 2.5 or less. did_spawn stops Update from
 * starting the split again while the coroutine is waiting.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AloeAI : MonoBehaviour
{
    public float speed;
    public float dmg;
    public float range;
    public float atk_cooldown;
    public float first_atk_cooldown;

    public float health;
    bool did_spawn;
    // Start is called before the first frame update
    void Start()
    {
        // Worked example with scale 3: health 36, dmg Round(7.2) = 7, range 0.6 + 0.3 = 0.9 and
        // atk_cooldown 1.3.
        health = Mathf.Round(gameObject.transform.localScale.y * 12f);
        did_spawn = false;
        speed = 6.8f;
        dmg = Mathf.Round(gameObject.transform.localScale.y * 2.4f);
        range = 0.6f + (Mathf.Round(gameObject.transform.localScale.y) / 10f);
        atk_cooldown = 1f + (Mathf.Round(gameObject.transform.localScale.y) / 10f);
        first_atk_cooldown = 0.4f;
    }

    // Update is called once per frame
    void Update()
    {
        if (health <= 0f && did_spawn == false)
        {
            Debug.Log(gameObject.transform.localScale.x);
            // A scale 3 aloe splits into two aloes of scale 2, which then just die. A scale 4 aloe
            // gives children of about 2.67, which split once more into aloes of about 1.78.
            if (gameObject.transform.localScale.y > 2.5f)
            {
                did_spawn = true;
                StartCoroutine(spawn_kids());
            }
            else
            {
                // GetInt without a default returns 0 for a missing key, so the first kill stores
                // 1.
                PlayerPrefs.SetInt("AloeKills", PlayerPrefs.GetInt("AloeKills") + 1);
                StartCoroutine(Movement.SpawnXP(1, gameObject.transform.position));
                Destroy(gameObject);
            }
        }

    }

    IEnumerator spawn_kids()
    {

        // The parent is hidden first because it stays in the scene until the second child has been
        // placed.
        Color c = gameObject.GetComponent<SpriteRenderer>().color;
        c.a = 0f;
        gameObject.GetComponent<SpriteRenderer>().color = c;

        float offset_1, offset_2, offset_y1, offset_y2;
        offset_1 = Random.Range(-2f, -1f);
        offset_2 = Random.Range(1f, 2f);
        offset_y1 = Random.Range(-0.5f, 0.5f);
        offset_y2 = Random.Range(-0.5f, 0.5f);

        yield return new WaitForSeconds(0.05f);

        // The copy inherits the parent's zero alpha, which is restored below. Its Start runs after
        // this setup, so its stats come from the new scale.
        GameObject a1 = Instantiate(gameObject);
        // Both x and y become two thirds of the parent's y scale, and z is kept.
        Vector3 sc1 = new Vector3(gameObject.transform.localScale.y * 2f / 3f, gameObject.transform.localScale.y * 2f / 3f, gameObject.transform.localScale.z);
        Vector3 pos1 = new Vector3(gameObject.transform.position.x + offset_1, gameObject.transform.position.y + offset_y1, gameObject.transform.position.z);
        a1.transform.localScale = sc1;
        a1.transform.position = pos1;
        Color c1 = a1.GetComponent<SpriteRenderer>().color;
        c1.a = 1f;
        a1.GetComponent<SpriteRenderer>().color = c1;

        yield return new WaitForSeconds(0.1f);

        GameObject a2 = Instantiate(gameObject);
        Vector3 sc2 = new Vector3(gameObject.transform.localScale.y * 2f / 3f, gameObject.transform.localScale.y * 2f / 3f, gameObject.transform.localScale.z);
        Vector3 pos2 = new Vector3(gameObject.transform.position.x + offset_2, gameObject.transform.position.y + offset_y2, gameObject.transform.position.z);
        a2.transform.localScale = sc2;
        a2.transform.position = pos2;
        Color c2 = a2.GetComponent<SpriteRenderer>().color;
        c2.a = 1f;
        a2.GetComponent<SpriteRenderer>().color = c2;
        // The parent is destroyed only after both children exist, because each child is copied
        // from it.
        Destroy(gameObject);
    }
}
