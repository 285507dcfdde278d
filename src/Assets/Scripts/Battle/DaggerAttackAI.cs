/*
 * Deals dagger damage. On trigger entry it subtracts DaggerDamage × Movement.crit() from the
 * health of the component that matches the hit object. It plays a sound for tagged targets and
 * starts Movement.DamageTaken on the object. Tags are checked before exact clone names, and
 * anything unmatched is ignored.
 */
using UnityEngine;

public class DaggerAttackAI : MonoBehaviour
{
    public AudioClip LootBoxDamage;
    public AudioClip BigLootBoxDamage;
    public AudioClip EnemyHurt;

    private void OnTriggerEnter2D(Collider2D collision)
    {
        // The first matching test wins and the rest are skipped, so order matters for an object
        // that would match more than one.
        if (collision.CompareTag("LootBox"))
        {
            // Volume is 3 for loot boxes, 1 for big loot boxes and 0.3 for all three enemy tags.
            // Name-matched targets are silent.
            SoundFXManager.instance.PlaySoundFXClip(LootBoxDamage, transform, 3f);
            // Throws if the object lacks BarrelAI, because GetComponent then returns null.
            collision.gameObject.GetComponent<BarrelAI>().health -= AttackController.DaggerDamage * Movement.crit();
            // As a coroutine of this component, DamageTaken stops if this object is destroyed
            // first.
            StartCoroutine(Movement.DamageTaken(collision.gameObject));
        }
        else if (collision.CompareTag("BigLootBox"))
        {
            SoundFXManager.instance.PlaySoundFXClip(BigLootBoxDamage, transform, 1f);
            collision.gameObject.GetComponent<RareBarrelAI>().health -= AttackController.DaggerDamage * Movement.crit();
            StartCoroutine(Movement.DamageTaken(collision.gameObject));
        }
        else if (collision.CompareTag("Enemy"))
        {
            SoundFXManager.instance.PlaySoundFXClip(EnemyHurt, transform, 0.3f);
            collision.gameObject.GetComponent<BroccoliAI>().health -= AttackController.DaggerDamage * Movement.crit();
            StartCoroutine(Movement.DamageTaken(collision.gameObject));
        }
        else if (collision.CompareTag("SmallEnemy"))
        {
            SoundFXManager.instance.PlaySoundFXClip(EnemyHurt, transform, 0.3f);
            collision.gameObject.GetComponent<TofuAI>().health -= AttackController.DaggerDamage * Movement.crit();
            StartCoroutine(Movement.DamageTaken(collision.gameObject));
        }
        else if (collision.CompareTag("BigEnemy"))
        {
            SoundFXManager.instance.PlaySoundFXClip(EnemyHurt, transform, 0.3f);
            collision.gameObject.GetComponent<CarrotAI>().health -= AttackController.DaggerDamage * Movement.crit();
            StartCoroutine(Movement.DamageTaken(collision.gameObject));
        }
        else if (collision.gameObject.name == "rice(Clone)")
        {
            collision.gameObject.GetComponent<RiceAI>().health -= AttackController.DaggerDamage * Movement.crit();
            StartCoroutine(Movement.DamageTaken(collision.gameObject));
        }
        else if(collision.gameObject.name == "Ricky(Clone)")
        {
            collision.gameObject.GetComponent<RickyAI>().health -= AttackController.DaggerDamage * Movement.crit();
            StartCoroutine(Movement.DamageTaken(collision.gameObject));
        }
        else if(collision.gameObject.name == "aloe(Clone)" || collision.gameObject.name == "aloe(Clone)(Clone)" || collision.gameObject.name == "aloe(Clone)(Clone)(Clone)")
        {
            collision.gameObject.GetComponent<AloeAI>().health -= AttackController.DaggerDamage * Movement.crit();
            StartCoroutine(Movement.DamageTaken(collision.gameObject));
        }
    }
}
