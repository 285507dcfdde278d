/*
 * Every frame, copies the saved mallow RGB onto this object's SpriteRenderer, or onto its Image
 * when it has no SpriteRenderer. The component keeps its own alpha. Channels that were never saved
 * default to red (1, 0, 0).
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using TMPro;
using DG.Tweening;


public class MallowColor : MonoBehaviour
{
    // Update is called once per frame
    void Update()
    {
        SetColor();
    }

    void SetColor(){
        
        // The Image path returns early, so the SpriteRenderer code below runs only when one
        // exists.
        if (gameObject.GetComponent<SpriteRenderer>() == null){
            Color col = gameObject.GetComponent<Image>().color;
            col.r = PlayerPrefs.GetFloat("MallowColorR",1);
            col.g = PlayerPrefs.GetFloat("MallowColorG",0);
            col.b = PlayerPrefs.GetFloat("MallowColorB",0);
            gameObject.GetComponent<Image>().color = col;
            return;
        }

        Color col2 = gameObject.GetComponent<SpriteRenderer>().color;

        col2.r = PlayerPrefs.GetFloat("MallowColorR",1);
        col2.g = PlayerPrefs.GetFloat("MallowColorG",0);
        col2.b = PlayerPrefs.GetFloat("MallowColorB",0);
        gameObject.GetComponent<SpriteRenderer>().color = col2;
    }
}
