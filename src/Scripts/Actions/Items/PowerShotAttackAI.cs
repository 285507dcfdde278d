/*
 * When a shot's trigger touches a barrel or enemy, it subtracts AttackController.ShotDamage
 * multiplied by Movement.crit() from the target's health and starts Movement.DamageTaken on the
 * target. Branches are tested in order, tags first and then exact instance names, and the first
 * match wins. Barrels and the three tagged enemy kinds also play a hit clip. Rice, Ricky and aloe
 * hits play no sound here.
 */
using UnityEngine;

public class PowerShotAttackAI : MonoBehaviour
{

    /// <summary>
    /// Inspector-assigned clips. Each is passed to PlaySoundFXClip with its own third argument: 3.0
    /// for barrels, 1.0 for big barrels and 0.3 for enemies.
    /// </summary>
    public AudioClip LootBoxDamage;
    public AudioClip BigLootBoxDamage;
    public AudioClip EnemyHurt;


    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("LootBox"))
        {
            SoundFXManager.instance.PlaySoundFXClip(LootBoxDamage, transform, 3.0f);
            BarrelAI ba = collision.gameObject.GetComponent<BarrelAI>();
            // crit() is called once per hit, so its factor scales only this hit. For example, if
            // ShotDamage is 10 and crit() returns 2, the barrel loses 20 health.
            ba.health -= AttackController.ShotDamage * Movement.crit();
            // Logs the barrel's remaining health after the hit.
            Debug.Log(ba.health);
            StartCoroutine(Movement.DamageTaken(collision.gameObject));
        }
        else if (collision.CompareTag("BigLootBox"))
        {
            SoundFXManager.instance.PlaySoundFXClip(BigLootBoxDamage, transform, 1.0f);
            RareBarrelAI rba = collision.gameObject.GetComponent<RareBarrelAI>();
            rba.health -= AttackController.ShotDamage * Movement.crit();
            Debug.Log(rba.health);
            StartCoroutine(Movement.DamageTaken(collision.gameObject));
        }
        else if (collision.CompareTag("Enemy"))
        {
            SoundFXManager.instance.PlaySoundFXClip(EnemyHurt, transform, 0.3f);
            // Death is handled by BroccoliAI.Update, which checks health every frame.
            collision.gameObject.GetComponent<BroccoliAI>().health -= AttackController.ShotDamage * Movement.crit();
            StartCoroutine(Movement.DamageTaken(collision.gameObject));
        }
        else if (collision.CompareTag("SmallEnemy"))
        {
            SoundFXManager.instance.PlaySoundFXClip(EnemyHurt, transform, 0.3f);
            collision.gameObject.GetComponent<TofuAI>().health -= AttackController.ShotDamage * Movement.crit();
            StartCoroutine(Movement.DamageTaken(collision.gameObject));
        }
        else if (collision.CompareTag("BigEnemy"))
        {
            SoundFXManager.instance.PlaySoundFXClip(EnemyHurt, transform, 0.3f);
            collision.gameObject.GetComponent<CarrotAI>().health -= AttackController.ShotDamage * Movement.crit();
            StartCoroutine(Movement.DamageTaken(collision.gameObject));
        }
        else if (collision.gameObject.name == "rice(Clone)")
        {
            // Untagged targets are identified only by exact instance names, so a renamed copy
            // would take no damage from this shot.
            collision.gameObject.GetComponent<RiceAI>().health -= AttackController.ShotDamage * Movement.crit();
            StartCoroutine(Movement.DamageTaken(collision.gameObject));
        }
        else if (collision.gameObject.name == "Ricky(Clone)")
        {
            collision.gameObject.GetComponent<RickyAI>().health -= AttackController.ShotDamage * Movement.crit();
            StartCoroutine(Movement.DamageTaken(collision.gameObject));
        }
        else if (collision.gameObject.name == "aloe(Clone)" || collision.gameObject.name == "aloe(Clone)(Clone)" || collision.gameObject.name == "aloe(Clone)(Clone)(Clone)")
        {
            collision.gameObject.GetComponent<AloeAI>().health -= AttackController.ShotDamage * Movement.crit();
            StartCoroutine(Movement.DamageTaken(collision.gameObject));
        }
    }
}
