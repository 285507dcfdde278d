/*
 * Keeps one persistent animated fade overlay. Its static FadeIn and FadeOut play at the speed
 * saved as "animation_speed", which defaults to 3. BaseButtons.Load fades out, waits fade_in_time
 * divided by that speed, and loads a scene. That scene's BaseButtons.Start then fades back in.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

public class Crossfade : MonoBehaviour
{
    private static Crossfade instance;
    
    private Animator animator;
    /// <summary>
    /// This is the fade length at speed 1, and callers divide it by the speed: 0.86 / 3 ≈ 0.29 s.
    /// </summary>
    public const float fade_in_time = 0.86f;
    // make sure there is only one
    private void Awake(){
        if(instance == null){
            instance = this;
            // The parent canvas survives scene loads, not just this object. sortingOrder 100 draws
            // it above canvases with a lower order.
            DontDestroyOnLoad(gameObject.transform.parent);
            gameObject.transform.parent.GetComponent<Canvas>().sortingOrder = 100;
            animator = GetComponent<Animator>();
        }
        else{
            // A copy arriving with a newly loaded scene destroys its whole canvas, so the first
            // instance stays the only overlay.
            Destroy(gameObject.transform.parent.gameObject);
        }
    }

    public static void FadeIn(){
        // Both statics do nothing until some instance has run Awake.
        if(instance != null && instance.animator != null){
            instance.animator.speed = PlayerPrefs.GetFloat("animation_speed",3);    
        }
        
        if(instance != null && instance.animator != null){
            instance.animator.Play("FadeIn");    
        }
    }

    public static void FadeOut(){
        if(instance != null && instance.animator != null){
            instance.animator.speed = PlayerPrefs.GetFloat("animation_speed",3);    
        }

        if(instance != null && instance.animator != null){
            instance.animator.Play("FadeOut");    
        }
    }
}
