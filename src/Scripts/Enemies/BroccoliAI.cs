using UnityEngine;

public class BroccoliAI : MonoBehaviour
{
    public float speed;
    public float dmg;
    public float range;
    public float atk_cooldown;
    public float first_atk_cooldown;

    public float health;
    // Start is called before the first frame update
    void Start()
    {
        health = 56f;
        speed = 6.8f;
        dmg = 15f;
        range = 1.2f;
        atk_cooldown = 0.96f;
        first_atk_cooldown = 0.4f;
    }

    // Update is called once per frame
    void Update()
    {
        // Checked every frame. GetInt returns 0 for a missing key, so the first kill stores 1.
        if (health <= 0f)
        {
            PlayerPrefs.SetInt("BrocKills", PlayerPrefs.GetInt("BrocKills") + 1);
            StartCoroutine(Movement.SpawnXP(5, gameObject.transform.position));
            Destroy(gameObject);
        }
    }
}
