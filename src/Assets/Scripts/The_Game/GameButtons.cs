/*
 * In-game pause and stats UI. P toggles pause unless the chat object is shown or
 * Movement.IsUpgrading is set. Pausing sets Time.timeScale to 0, shows the overlays, plays a sound
 * and refreshes the current score text. CloseGame records the high score, saves and returns to the
 * main screen.
 */
using System.Linq;


using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using TMPro;

public class GameButtons : MonoBehaviour
{
    public GameObject FullStats;
    public GameObject PauseAura;
    public GameObject BackroundBlack;
    public GameObject chat_manager;

    public TMP_Text survived;

    bool IsPaused;

    public AudioClip Select;
    public AudioClip Unpause;

    public void Start(){
        FullStats.SetActive(false);
        PauseAura.SetActive(false);
    }

    public void Update(){
        if(Input.GetKeyDown(KeyCode.P) && chat_manager.activeSelf == false && Movement.IsUpgrading == false){
            PauseGame();
        }
    }

    public void Get_current_stats(){
        string mtype = string.Empty, stype = string.Empty;
        // The displayed count is waves - 1, so waves 2 is the singular case. For example, waves 3
        // and 12 s give "Current Score: 12 seconds and 2 waves".
        if(EnemyManager.waves != 2){
            stype = "waves";
        }
        else{
            stype = "wave";
        }

        if(TimeManager.ActualTime != 1){
            mtype = "seconds";
        }
        else{
            mtype = "second";
        }

        survived.SetText("Current Score: " + TimeManager.ActualTime.ToString() + " " + mtype + " and " + Mathf.Max(0,EnemyManager.waves - 1).ToString() + " " + stype);
    }
    public void ToggleInfo(){
        if(FullStats.activeSelf == false){
            FullStats.SetActive(true);
        }
        else{
            FullStats.SetActive(false);
        }
    }
    public void CloseGame(){
        Movement.SetHighScore();
        PlayerData.save_data();
        // Time has to run again before Load starts, because its WaitForSeconds would never finish
        // at timeScale 0.
        Time.timeScale = 1;
        StartCoroutine(BaseButtons.Load("Main Screen",Crossfade.fade_in_time / PlayerPrefs.GetFloat("animation_speed",3)));
    }

    public void PauseGame(){
        
        // The score text is refreshed on every toggle, not only when pausing.
        Get_current_stats();
        if(IsPaused == false){
            SoundFXManager.instance.PlaySoundFXClip(Select,transform,0.5f);

            Time.timeScale = 0;
            IsPaused = true;
            PauseAura.SetActive(true);
            BackroundBlack.SetActive(true);            
        }
        else{
            SoundFXManager.instance.PlaySoundFXClip(Unpause,transform,0.5f);

            Time.timeScale = 1;
            IsPaused = false;
            PauseAura.SetActive(false);
            BackroundBlack.SetActive(false);
        }
    }    
}
