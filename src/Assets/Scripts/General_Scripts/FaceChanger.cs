/*
 * A clickable face button. Start shows its sprite and, on first run, seeds a default face with ID
 * 1 and the name "Neutral". A press saves FaceID and FaceName, which MallowFace and TellCustom
 * read each frame.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using TMPro;
using DG.Tweening;

public class FaceChanger : MonoBehaviour, IPointerDownHandler
{
    public Sprite changeFace;
    public string FaceName;
    public int FaceID;

    public void Start(){
        // Only the name key is checked, so an existing "MallowFace" ID is left as it is.
        if(!PlayerPrefs.HasKey("MallowFaceName")){
            PlayerPrefs.SetInt("MallowFace",1);
            PlayerPrefs.SetString("MallowFaceName","Neutral");
        }

        gameObject.GetComponent<Image>().sprite = changeFace;
    }

    public void OnPointerDown(PointerEventData eventData){
        //the saving
        PlayerPrefs.SetInt("MallowFace",FaceID);
        PlayerPrefs.SetString("MallowFaceName",FaceName);
    }
}
