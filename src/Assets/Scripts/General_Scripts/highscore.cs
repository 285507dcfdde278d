/*
 * Every frame, once at least one game has been started ("plays" above 0), shows the saved best
 * time and wave count with singular or plural units. Before that, the label keeps its scene text.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using TMPro;
using DG.Tweening;
using System.Linq;

public class highscore : MonoBehaviour
{
    public TMP_Text hiscore;

    // Update is called once per frame
    void Update()
    {
        int Score = PlayerPrefs.GetInt("highscore");
        int Time  = PlayerPrefs.GetInt("hightime");
        if(PlayerPrefs.GetInt("plays",0) > 0){
            string mtype = string.Empty, stype = string.Empty;
            if(Score != 1){
                stype = "waves";
            }
            else{
                stype = "wave";
            }

            if(Time != 1){
                mtype = "seconds";
            }
            else{
                mtype = "second";
            }
            // For example, Time 45 and Score 1 give "High Score:  45 seconds and 1 wave". A
            // negative Score prints as 0.
            hiscore.SetText("High Score:  " + Time.ToString() + " " + mtype + " and " + Mathf.Max(0,Score).ToString() + " " + stype);
        }
    }
}
