using UnityEngine;

public class TofuAI : MonoBehaviour
{
    public float health;
    public float speed;
    public float dmg;
    public float range;
    public float atk_cooldown;
    public float first_atk_cooldown;

    // Start is called before the first frame update
    void Start()
    {
        health = 32f;
        speed = 6f;
        dmg = 10f;
        range = 1f;
        atk_cooldown = 1.2f;
        first_atk_cooldown = 0.6f;
    }

    // Update is called once per frame
    void Update()
    {
        // Checked every frame. On death the kill counter goes up, 1 XP spawns and the object is
        // destroyed.
        if (health <= 0f)
        {
            PlayerPrefs.SetInt("TofuKills", PlayerPrefs.GetInt("TofuKills") + 1);
            StartCoroutine(Movement.SpawnXP(1, gameObject.transform.position));
            Destroy(gameObject);
        }
    }
}
