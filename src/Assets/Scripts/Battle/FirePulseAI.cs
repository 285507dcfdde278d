/*
 * Deals fire pulse damage. On trigger entry it subtracts FirePulseDamage × Movement.crit() from
 * the health of the matching component and starts Movement.DamageTaken on the hit object,
 * silently. Tags are tested first, then exact clone names, and anything else is ignored.
 */
using UnityEngine;

public class FirePulseAI : MonoBehaviour
{
    private void OnTriggerEnter2D(Collider2D collision)
    {
        // Damage is applied once for each entry into the trigger; staying inside does not repeat
        // it.
        if (collision.CompareTag("LootBox"))
        {
            // Throws if the tagged object lacks BarrelAI, because GetComponent then returns null.
            collision.gameObject.GetComponent<BarrelAI>().health -= AttackController.FirePulseDamage * Movement.crit();
            // The coroutine belongs to this component and stops if this object is destroyed before
            // it finishes.
            StartCoroutine(Movement.DamageTaken(collision.gameObject));
        }
        else if (collision.CompareTag("BigLootBox"))
        {
            collision.gameObject.GetComponent<RareBarrelAI>().health -= AttackController.FirePulseDamage * Movement.crit();
            StartCoroutine(Movement.DamageTaken(collision.gameObject));
        }
        else if (collision.CompareTag("Enemy"))
        {
            collision.gameObject.GetComponent<BroccoliAI>().health -= AttackController.FirePulseDamage * Movement.crit();
            StartCoroutine(Movement.DamageTaken(collision.gameObject));
        }
        else if (collision.CompareTag("SmallEnemy"))
        {
            collision.gameObject.GetComponent<TofuAI>().health -= AttackController.FirePulseDamage * Movement.crit();
            StartCoroutine(Movement.DamageTaken(collision.gameObject));
        }
        else if (collision.CompareTag("BigEnemy"))
        {
            collision.gameObject.GetComponent<CarrotAI>().health -= AttackController.FirePulseDamage * Movement.crit();
            StartCoroutine(Movement.DamageTaken(collision.gameObject));
        }
        else if (collision.gameObject.name == "rice(Clone)")
        {
            collision.gameObject.GetComponent<RiceAI>().health -= AttackController.FirePulseDamage * Movement.crit();
            StartCoroutine(Movement.DamageTaken(collision.gameObject));
        }
        else if (collision.gameObject.name == "Ricky(Clone)")
        {
            collision.gameObject.GetComponent<RickyAI>().health -= AttackController.FirePulseDamage * Movement.crit();
            StartCoroutine(Movement.DamageTaken(collision.gameObject));
        }
        else if (collision.gameObject.name == "aloe(Clone)" || collision.gameObject.name == "aloe(Clone)(Clone)" || collision.gameObject.name == "aloe(Clone)(Clone)(Clone)")
        {
            collision.gameObject.GetComponent<AloeAI>().health -= AttackController.FirePulseDamage * Movement.crit();
            StartCoroutine(Movement.DamageTaken(collision.gameObject));
        }
    }
}
