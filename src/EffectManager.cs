/*
 * Counts two shared effect timers down by each frame's time, holding them at zero once they run
 * out.
 */
using UnityEngine;

public class EffectManager : MonoBehaviour
{
    public static float Slowness_time = 0f;
    public static float Stun_time = 0f;

    void Update()
    {
        Slowness_time = Mathf.Max(0f, Slowness_time - Time.deltaTime);
        Stun_time = Mathf.Max(0f, Stun_time - Time.deltaTime);
    }
}
