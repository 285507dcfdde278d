/*
 * Deals candy bomb damage. On trigger entry it subtracts CandyBombDamage × Movement.crit() from
 * the health of the matching component and starts Movement.DamageTaken on the hit object, with no
 * sound. Targets are chosen by tag first, then by exact clone name, and anything else is ignored.
 */
using UnityEngine;

public class CandyBombAI : MonoBehaviour
{
    private void OnTriggerEnter2D(Collider2D collision)
    {

        // This script only subtracts health; it does not check whether health reaches zero. A
        // missing component makes GetComponent return null, and the subtraction throws.
        if (collision.CompareTag("LootBox"))
        {
            BarrelAI barrel = collision.gameObject.GetComponent<BarrelAI>();
            barrel.health -= AttackController.CandyBombDamage * Movement.crit();
            // Writes the barrel's remaining health to the console on every hit.
            Debug.Log(barrel.health);
            // DamageTaken runs as a coroutine of this component, so it stops if this object is
            // destroyed before it finishes.
            StartCoroutine(Movement.DamageTaken(collision.gameObject));
        }
        else if (collision.CompareTag("BigLootBox"))
        {
            RareBarrelAI barrel = collision.gameObject.GetComponent<RareBarrelAI>();
            barrel.health -= AttackController.CandyBombDamage * Movement.crit();
            Debug.Log(barrel.health);
            StartCoroutine(Movement.DamageTaken(collision.gameObject));
        }
        else if (collision.CompareTag("Enemy"))
        {
            collision.gameObject.GetComponent<BroccoliAI>().health -= AttackController.CandyBombDamage * Movement.crit();
            StartCoroutine(Movement.DamageTaken(collision.gameObject));
        }
        else if (collision.CompareTag("SmallEnemy"))
        {
            collision.gameObject.GetComponent<TofuAI>().health -= AttackController.CandyBombDamage * Movement.crit();
            StartCoroutine(Movement.DamageTaken(collision.gameObject));
        }
        else if (collision.CompareTag("BigEnemy"))
        {
            collision.gameObject.GetComponent<CarrotAI>().health -= AttackController.CandyBombDamage * Movement.crit();
            StartCoroutine(Movement.DamageTaken(collision.gameObject));
        }
        else if (collision.gameObject.name == "rice(Clone)")
        {
            collision.gameObject.GetComponent<RiceAI>().health -= AttackController.CandyBombDamage * Movement.crit();
            StartCoroutine(Movement.DamageTaken(collision.gameObject));
        }
        else if (collision.gameObject.name == "Ricky(Clone)")
        {
            collision.gameObject.GetComponent<RickyAI>().health -= AttackController.CandyBombDamage * Movement.crit();
            StartCoroutine(Movement.DamageTaken(collision.gameObject));
        }
        else if (collision.gameObject.name == "aloe(Clone)" || collision.gameObject.name == "aloe(Clone)(Clone)" || collision.gameObject.name == "aloe(Clone)(Clone)(Clone)")
        {
            collision.gameObject.GetComponent<AloeAI>().health -= AttackController.CandyBombDamage * Movement.crit();
            StartCoroutine(Movement.DamageTaken(collision.gameObject));
        }
    }
}
