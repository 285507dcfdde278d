/*
 * The static animator is set by the latest Awake, so CoinsUp and CoinsDown play "CoinUp" and
 * "CoinDown" on that object without any reference being passed.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Coins : MonoBehaviour
{
    private static Animator animator;
    private void Awake(){
        animator = GetComponent<Animator>();
    }

    public static void CoinsUp(){
        animator.Play("CoinUp");
    }

    public static void CoinsDown(){
        animator.Play("CoinDown");
    }
}
