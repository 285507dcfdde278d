/*
 * Player contact with a mine deals damage once and then destroys the mine. A mine named
 * "mine(Clone)" deals 5, and any other name deals 15.
 */
using UnityEngine;

public class RiceMineAI : MonoBehaviour
{

    float big_mine_damage = 15f, small_mine_damage = 5f;

    private void OnCollisionEnter2D(Collision2D collision)
    {

        if (collision.gameObject.name == "player")
        {
            float dmg;
            if (gameObject.name == "mine(Clone)")
            {
                dmg = small_mine_damage;
            }
            else {
                dmg = big_mine_damage;
            }
            Movement.TakeDamage(dmg, gameObject);
            Destroy(gameObject);
        }
    }


}
