/*
 * Moves an enemy toward the player and deals timed melee hits. The Start coroutine copies speed,
 * damage, range and cooldowns from the enemy script chosen by the object's name, then polls about
 * once a frame. When the player is in range and no attack is pending, it starts DoDamage, using
 * first_atk_cooldown for the opening hit of an engagement. Update chases a jittered point near the
 * player while not attacking, resets the hit count when the player moves well away, and clears
 * IsAttacking at five times the range. For Ricky and rice, whose stats change at runtime, the
 * values are instead read from their scripts every two seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MeleeFollow : MonoBehaviour
{

    public GameObject player;
    private float timer;
    public bool IsAttacking;
    private float speed;
    private float dmg;
    private float range;
    private float atk_cooldown;
    private float first_atk_cooldown;
    /// <summary>
    /// Seconds between stat refreshes for Ricky and rice.
    /// </summary>
    private float rate = 2f;

    GameObject entity;
    /// <summary>
    /// 0 means no refresh, 1 means Ricky and 2 means rice. It is set in Start before the first
    /// Update.
    /// </summary>
    int special_entity = 0;

    private Vector3 pos, curpos;

    /// <summary>
    /// Counts the attacks started in the current engagement. While it is zero, the next attack uses
    /// first_atk_cooldown.
    /// </summary>
    public float DidDamage;



    void Update()
    {
        // timer starts at zero, so Ricky and rice get their stats on the first Update.
        timer -= Time.deltaTime;

        if (timer <= 0f)
        {
            timer = rate;

            if (special_entity == 1)
            {
                RickyAI e = entity.GetComponent<RickyAI>();
                speed = e.speed;
                dmg = e.dmg;
                range = e.range;
                atk_cooldown = e.atk_cooldown;
                first_atk_cooldown = e.first_atk_cooldown;
            }
            else if (special_entity == 2)
            {
                RiceAI e = entity.GetComponent<RiceAI>();
                speed = e.speed;
                dmg = e.dmg;
                range = e.range;
                atk_cooldown = e.atk_cooldown;
                first_atk_cooldown = e.first_atk_cooldown;
            }


        }

        // Each frame picks a new target within ±0.5 of the player, giving a slight wander.
        // Movement stops inside range, while an attack is pending, or when the player is dead.
        if (Vector3.Distance(player.transform.position, gameObject.transform.position) > range && IsAttacking == false && Movement.Is_dead == false)
        {
            pos.x = player.transform.position.x + Random.Range(-0.5f, 0.5f);
            pos.y = player.transform.position.y + Random.Range(-0.5f, 0.5f);
            
            transform.position = Vector3.MoveTowards(transform.position, pos, speed * Time.deltaTime);
        }


        // Beyond 2.5 × range the engagement counts as over. For example, range 1.2 gives 3 units.
        if (Vector3.Distance(player.transform.position, gameObject.transform.position) > range * 2.5f && IsAttacking == false && Movement.Is_dead == false)
        {
            DidDamage = 0f;
        }

        // At 5 × range the pending-attack flag is cleared, whether or not DoDamage has finished
        // and even if the player is dead.
        if (Vector3.Distance(player.transform.position, gameObject.transform.position) >= range * 5f )
        {
            IsAttacking = false;
        }
    }

    IEnumerator Start()
    {
        DidDamage = 0f;
        
        IsAttacking = false;

        
        // z is fixed to the enemy's own z, so MoveTowards only changes x and y.
        pos.z = gameObject.transform.position.z;

        entity = gameObject;

        float rand;

        // These names must exactly match the spawned copies' names. Ricky and rice are not read
        // here and get their stats from the Update refresh instead.
        if (entity.name == "tofu(Clone)")
        {
            TofuAI e = entity.GetComponent<TofuAI>();
            speed = e.speed;
            dmg = e.dmg;
            range = e.range;
            atk_cooldown = e.atk_cooldown;
            first_atk_cooldown = e.first_atk_cooldown;
        }
        else if (entity.name == "bocolui(Clone)")
        {
            BroccoliAI e = entity.GetComponent<BroccoliAI>();
            speed = e.speed;
            dmg = e.dmg;
            range = e.range;
            atk_cooldown = e.atk_cooldown;
            first_atk_cooldown = e.first_atk_cooldown;
        }
        else if (entity.name == "carrot(Clone)")
        {
            CarrotAI e = entity.GetComponent<CarrotAI>();
            speed = e.speed;
            dmg = e.dmg;
            range = e.range;
            atk_cooldown = e.atk_cooldown;
            first_atk_cooldown = e.first_atk_cooldown;
        }
        else if (entity.name == "aloe(Clone)" || entity.name == "aloe(Clone)(Clone)" || entity.name == "aloe(Clone)(Clone)(Clone)")
        {
            AloeAI e = entity.GetComponent<AloeAI>();
            speed = e.speed;
            dmg = e.dmg;
            range = e.range;
            atk_cooldown = e.atk_cooldown;
            first_atk_cooldown = e.first_atk_cooldown;
        }


        if (entity.name == "Ricky(Clone)")
        {
            special_entity = 1;
        }
        else if (entity.name == "rice(Clone)")
        {
            special_entity = 2;
        }

        // Each enemy gets a slightly different speed. For example, 6.8 becomes something between
        // 6.68 and 6.92.
        rand = Random.Range(-0.12f, 0.12f);
        speed += rand;

        while (true)
        {


            // The player's position is sampled before the wait, so the range check below uses
            // where the player was one frame earlier.
            curpos = player.transform.position;

            yield return new WaitForSeconds(Time.deltaTime);

            if (IsAttacking == false)
            {
                if (Vector3.Distance(curpos, gameObject.transform.position) < range)
                {
                    IsAttacking = true;

                    // An opening hit waits first_atk_cooldown, for example 0.4 seconds for
                    // broccoli. Later hits wait atk_cooldown, for example 0.96 seconds.
                    if (DidDamage == 0f)
                    {
                        StartCoroutine(DoDamage(first_atk_cooldown));
                    }
                    else
                    {
                        StartCoroutine(DoDamage(atk_cooldown));
                    }

                    DidDamage++;
                    
                }
            }
        }

    }

    public IEnumerator DoDamage(float cooldown)
    {
        yield return new WaitForSeconds(cooldown);
        

        // The hit lands only if, after the cooldown, the player is still within 3 × range.
        // First-generation aloes add a 60% chance of 3.4 s slowness, second-generation aloes 30%
        // of 2.4 s, and Ricky 20% of a 0.6 s stun. Other enemies add no effect.
        if (Vector3.Distance(player.transform.position, gameObject.transform.position) <= range * 3f)
        {
            if (gameObject.name == "aloe(Clone)")
            {
                if (UnityEngine.Random.Range(1, 101) <= 60)
                {
                    EffectManager.Slowness_time = 3.4f;
                }
            }
            else if (gameObject.name == "aloe(Clone)(Clone)")
            {
                if (UnityEngine.Random.Range(1, 101) <= 30)
                {
                    EffectManager.Slowness_time = 2.4f;
                }
            }
            else if (gameObject.name == "Ricky(Clone)")
            {
                if (UnityEngine.Random.Range(1, 101) <= 20)
                {
                    EffectManager.Stun_time = 0.6f;
                }
            }
            Movement.TakeDamage(dmg, gameObject); 
        }

        // The flag is cleared whether or not the hit landed, which lets Start's loop begin the
        // next attack.
        IsAttacking = false;
    }

    
}
