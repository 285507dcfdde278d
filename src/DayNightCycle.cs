/*
 * Drives a repeating day and night cycle on two 2D lights. Start copies each light's current
 * values into fields, both coroutines tween those fields with DOTween, and Update writes them back
 * onto the lights every frame. ChangeSun flips the static time flag and ChangeLight reads it, so
 * the map light follows the sun's phase.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using DG.Tweening.Core;
using UnityEngine;
using UnityEngine.Rendering.Universal;

public class DayNightCycleManager : MonoBehaviour
{
    public Light2D Sun;
    public Light2D map;
    public GameObject sun;
    public GameObject  player;
    public float cg;
    public float cb;
    public float ca;
    public float ci;
    /// <summary>
    /// True while the sun is in its day phase; ChangeSun toggles it at each switch.
    /// </summary>
    public static bool time = true;
    
    public float truei;
    public float trueg;

    void Update()
    {
        // Red stays at 1, so as green and blue fall toward 0 the sun shifts toward red.
        Sun.color = new Color(1, cg, cb, ca);
        Sun.intensity = ci;
        
        map.color = new Color(map.color.r, trueg, map.color.b, map.color.a);
        map.intensity = truei;
    }

    void Start()
    {
        cg = Sun.color.g;
        cb = Sun.color.b;
        ca = Sun.color.a;
        ci = Sun.intensity;

        truei = map.intensity;
        trueg = map.color.g;
        
        StartCoroutine(ChangeSun());
        StartCoroutine(ChangeLight());
    }

    public IEnumerator ChangeSun()
    {
        while (true)
        {
            // With the wait at the end, each loop lasts 10 × wavetimes; with wavetimes 3, the
            // first switch comes at 24 s and the next at 54 s.
            yield return new WaitForSeconds(EnemyManager.wavetimes * 8);
            if (time)
            {
                time = false;
                DOTween.To(() => cg, x => cg = x, 0, EnemyManager.wavetimes * 1.3f);
                DOTween.To(() => cb, x => cb = x, 0, EnemyManager.wavetimes * 1.3f);
                DOTween.To(() => ca, x => ca = x, 0, EnemyManager.wavetimes * 3.2f);
                
                DOTween.To(() => ci, x => ci = x, 3, EnemyManager.wavetimes * 1.5f);
            } else if (!time)
            {
                time = true;
                DOTween.To(() => cg, x => cg = x, 1, EnemyManager.wavetimes * 3.5f);
                DOTween.To(() => cb, x => cb = x, 1, EnemyManager.wavetimes * 3.5f);
                DOTween.To(() => ca, x => ca = x, 1, EnemyManager.wavetimes * 4.5f);
                
                DOTween.To(() => ci, x => ci = x, 0.65f, EnemyManager.wavetimes * 4f);
            }
            yield return new WaitForSeconds(EnemyManager.wavetimes * 2);
        }
    }
    
    
    public IEnumerator ChangeLight()
    {
        while (true)
        {
            // Waiting 9 × wavetimes against the sun's 8 makes the map light change one wavetimes
            // unit after each sun switch, reading the flag ChangeSun has just set.
            yield return new WaitForSeconds(EnemyManager.wavetimes * 9);
            if (!time)
            {
                DOTween.To(() => truei, x => truei = x, 0.2f, EnemyManager.wavetimes * 2);
                DOTween.To(() => trueg, x => trueg = x, 0.5f, EnemyManager.wavetimes * 2);
            }
            else
            {
                DOTween.To(() => truei, x => truei = x, 0.5f, EnemyManager.wavetimes * 6);
                DOTween.To(() => trueg, x => trueg = x, 1f, EnemyManager.wavetimes * 2);
            }

            yield return new WaitForSeconds(EnemyManager.wavetimes);
        }
    }
}
