/*
 * New-game setup screen. Button handlers store the speed, quality and map choices in static
 * fields, and Update moves each highlight RectTransform under the chosen option every frame. The
 * statics outlive this scene, so later scenes can read them, as OnLowQuality reads LowQuality.
 * StartGame counts a play and moves to the "Loading" scene.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using TMPro;
using DG.Tweening;

public class NewGameButtons : MonoBehaviour
{
    public RectTransform Select_Speed;
    public RectTransform Select_Quality;
    public RectTransform Select_Map;
    public static bool LowQuality = false;
    public static int map_type = 0;

    public static float speed = 3;
    // Update is called once per frame
    void Update()
    {
        // speed 2 (fast) puts the highlight at x 160. Speed 3 (medium) puts it at x 60, stretched
        // to 1.4 width. Any other value, such as 4 (slow), puts it at x -40.
        if(speed == 2){
            Select_Speed.anchoredPosition = new Vector3(160,-50,0);
            Select_Speed.localScale = new Vector3(1,1,1);    
        }
        else if(speed == 3){
            Select_Speed.anchoredPosition = new Vector3(60,-50,0);
            Select_Speed.localScale = new Vector3(1.4f,1,1);
        }
        else{
            Select_Speed.anchoredPosition = new Vector3(-40,-50,0);
            Select_Speed.localScale = new Vector3(1,1,1);
        }

        if(LowQuality == false){
            Select_Quality.anchoredPosition = new Vector3(60,-50,0);
        }
        else{
            Select_Quality.anchoredPosition = new Vector3(-40,-50,0);
        }

        // Map 1 (snow) puts the highlight at x 60; 0 (grass) or any other value puts it at x -40.
        if(map_type == 1){
            Select_Map.anchoredPosition = new Vector3(60,-50,0);
        }
        else{
            Select_Map.anchoredPosition = new Vector3(-40,-50,0);
        }
        
    }
    void Start()
    {
    }

    public void StartGame(){
        // Raising "plays" above 0 is what lets highscore show its text.
        PlayerPrefs.SetInt("plays",PlayerPrefs.GetInt("plays",0) + 1);
        Upgrading.Reset_Abilities();
        StartCoroutine(BaseButtons.Load("Loading",Crossfade.fade_in_time / PlayerPrefs.GetFloat("animation_speed",3)));
    }

    public void SelectMap_Grass(){
        map_type = 0;
    }

    public void SelectMap_Snow(){
        map_type = 1;
    }

    public void SelectQuality_high(){
        LowQuality = false;
    }

    public void SelectQuality_low(){
        LowQuality = true;
    }

    public void SelectSpeed_fast(){
        // Each speed also sets EnemyManager.wavetimes: 20 for fast, 30 for medium and 40 for slow.
        EnemyManager.wavetimes = 20;
        speed = 2;
    }
    public void SelectSpeed_medium(){
        EnemyManager.wavetimes = 30;
        speed = 3;
    }
    public void SelectSpeed_slow(){
        EnemyManager.wavetimes = 40;
        speed = 4;
    }


}
