/*
 * Every frame, labels the mallow "<face name> <colour name> Mallow" and tints the label with the
 * saved colour.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using TMPro;
using DG.Tweening;


public class TellCustom : MonoBehaviour
{
        public TMP_Text SText;
        Color col;

    void Update(){
        SText.SetText(PlayerPrefs.GetString("MallowFaceName") + " " + PlayerPrefs.GetString("MallowColor","Classic") + " Mallow");
        col.r = PlayerPrefs.GetFloat("MallowColorR", 1);
        col.g = PlayerPrefs.GetFloat("MallowColorG", 0);
        col.b = PlayerPrefs.GetFloat("MallowColorB", 0);
        // Alpha is forced to 1 so the label is always opaque; col otherwise starts as a zeroed
        // struct.
        col.a = 1;

        // These two colour names force white text whatever RGB is saved. For example, "Raw" always
        // gives white.
        if(PlayerPrefs.GetString("MallowColor","Classic") == "Burned" || PlayerPrefs.GetString("MallowColor","Classic") == "Raw"){
            SText.color = Color.white;
        } else {
            SText.color = col;
        }
    }
}
