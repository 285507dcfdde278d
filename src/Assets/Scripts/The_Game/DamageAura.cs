/*
 * Fades the aura sprite according to Movement.Damage_aura. A coroutine lowers the value by 1 every
 * 0.08 s and never lets it drop below 0. Update sets the sprite's alpha to the value divided by
 * 100, so a value of 100 is opaque and fades to clear in 8 s.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DamageAura : MonoBehaviour
{
    public GameObject Aura;
    // Start is called before the first frame update
    void Start(){
        StartCoroutine(Aura_decay());
    }

    IEnumerator Aura_decay(){
        while(true){
            Movement.Damage_aura = Mathf.Max(0,Movement.Damage_aura - 1);
            // WaitForSeconds uses scaled time, so the decay stops while the game is paused.
            yield return new WaitForSeconds(0.08f);
        }
    }

    void Update(){
        if(Aura == null) return;
        Color aura_color = Aura.GetComponent<SpriteRenderer>().color;
        aura_color.a = Movement.Damage_aura / 100.0f;
        Aura.GetComponent<SpriteRenderer>().color = aura_color;
    }
}
