/*
 * A clickable colour swatch. At Start it paints its own Image with changerColor. A press stores
 * that colour's RGB and its ColorName in PlayerPrefs, and MallowColor and TellCustom read them
 * every frame.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using TMPro;
using DG.Tweening;


public class ColorChanger : MonoBehaviour, IPointerDownHandler
{
    public Color changerColor;

    public string ColorName;
    Image img;

    public void Start(){
        GetComponent<Image>().color = changerColor;
    }

    public void OnPointerDown(PointerEventData eventData){
        //the saving
        PlayerPrefs.SetFloat("MallowColorR",changerColor.r);
        PlayerPrefs.SetFloat("MallowColorG",changerColor.g);
        PlayerPrefs.SetFloat("MallowColorB",changerColor.b);

        PlayerPrefs.SetString("MallowColor",ColorName);
    }
}
