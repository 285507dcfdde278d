/*
 * Menu button handlers shared by several menu scenes. Start fades the screen in and makes the Exit
 * button clickable. Each Load handler first disables Exit, then runs the static Load coroutine,
 * which fades out, waits and loads the named scene. The wait is fade_in_time divided by
 * "animation_speed" (0.86 / 3 ≈ 0.29 s), so the switch happens as the fade-out ends. Other
 * handlers open web pages, quit the game or wipe all saved progress.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;
using TMPro;

public class BaseButtons : MonoBehaviour
{
    // Start is called before the first frame update
    void Start(){
        // Only in the scene at build index 0 does this call get_api on the SpreadsheetAPI
        // component of the object named "GSapi".
        if(SceneManager.GetActiveScene().buildIndex == 0){
            GameObject.Find("GSapi").GetComponent<SpreadsheetAPI>().get_api();
        }

        GameObject exit_button = GameObject.Find("Exit");
        if(exit_button != null && exit_button.GetComponent<Image>() != null){
            // Turns raycastTarget on for the Exit image and for its first child's text, so both
            // take clicks; DisableButtons turns them off again during a transition.
            exit_button.GetComponent<Image>().raycastTarget = true;
        }
        if(exit_button != null && exit_button.transform.childCount > 0){
            Transform child = exit_button.transform.GetChild(0);

            if(child != null && child.GetComponent<TMP_Text>() != null){
                child.GetComponent<TMP_Text>().raycastTarget = true;
            }    
        }
        Crossfade.FadeIn();
    }
    /// <summary>
    /// The coroutine is static, so other classes can run it through their own StartCoroutine, as
    /// NewGameButtons and GameButtons do. WaitForSeconds counts scaled time, so the wait stalls
    /// while Time.timeScale is 0.
    /// </summary>
    public static IEnumerator Load(string name, float time){
        Crossfade.FadeOut();
        yield return new WaitForSeconds(time);
        SceneManager.LoadScene(name);
    }

    /// <summary>
    /// Stops Exit from taking clicks while a scene transition is running.
    /// </summary>
    public void DisableButtons(){
        GameObject exit_button = GameObject.Find("Exit");
        if(exit_button != null && exit_button.GetComponent<Image>() != null){
            exit_button.GetComponent<Image>().raycastTarget = false;
            Transform child = exit_button.transform.GetChild(0);
            if(child != null){
                child.GetComponent<TMP_Text>().raycastTarget = false;
            }
        }
    }
    public void LoadMainScreen(){
        // Writes progress to playerdata.json before leaving.
        PlayerData.save_data();
        DisableButtons();
        Upgrading.Reset_Abilities();
        StartCoroutine(Load("Main Screen",Crossfade.fade_in_time / PlayerPrefs.GetFloat("animation_speed",3)));
    }

    public void LoadCustomizer(){
        DisableButtons();
        StartCoroutine(Load("Customize",Crossfade.fade_in_time / PlayerPrefs.GetFloat("animation_speed",3)));
    }

    public void LoadPatchNotes(){
        DisableButtons();
        StartCoroutine(Load("Patch_notes",Crossfade.fade_in_time / PlayerPrefs.GetFloat("animation_speed",3)));
    }

    public void LoadGameSettings(){
        DisableButtons();
        Upgrading.Reset_Abilities();
        StartCoroutine(Load("NewGame",Crossfade.fade_in_time / PlayerPrefs.GetFloat("animation_speed",3)));
    }

    public void LoadSettings(){
        DisableButtons();
        StartCoroutine(Load("Settings",Crossfade.fade_in_time / PlayerPrefs.GetFloat("animation_speed",3)));
    }

    public void LoadStats(){
        DisableButtons();
        StartCoroutine(Load("Statistics",Crossfade.fade_in_time / PlayerPrefs.GetFloat("animation_speed",3)));
    }
    /// <summary>
    /// Quitting waits the same fade length as a scene load, so the fade-out started by ExitGame can
    /// play first.
    /// </summary>
    IEnumerator exit_transition(){
        float time = Crossfade.fade_in_time / PlayerPrefs.GetFloat("animation_speed",3);
        yield return new WaitForSeconds(time);
        Application.Quit();
    }
    public void ExitGame(){
        Crossfade.FadeOut();
        StartCoroutine(exit_transition());
    }

    public void OpenWell(){
    }
    
    public void OpenInsta(){
    }
    
    public void OpenItch(){
        Application.OpenURL("https://games.example/mallow-rush-the-pixel-bandit");
    }    

    public void OpenDiscord(){
    }

    public void OpenGitHubProject(){
        Application.OpenURL("https://code.example/developer/ThePixelBanditExe");
    }
    public void OpenGitHubProfile(){
        Application.OpenURL("https://code.example/developer");
    }
    /// <summary>
    /// Deletes every PlayerPrefs key. save_data then writes a zeroed playerdata.json, and load_data
    /// reads it back, so coins, high score and all unlock flags exist again as 0. Finally the scene
    /// reloads to redraw with the cleared values.
    /// </summary>
    public void ResetALL(){
        PlayerPrefs.DeleteAll();
        Upgrading.Reset_Abilities();
        PlayerData.save_data();
        PlayerData.load_data();
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }
}
