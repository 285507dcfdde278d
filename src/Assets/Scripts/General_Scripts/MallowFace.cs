/*
 * Every frame, reads the saved "MallowFace" ID and shows the matching sprite on this object's
 * SpriteRenderer and on its Image, so a pick made through FaceChanger appears at once wherever the
 * mallow is drawn. IDs 1 to 9 map in order to the nine sprite fields, from ClassicFace to
 * RaisedEyebrowFace; for example, 6 gives WinkFace.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using TMPro;
using DG.Tweening;


public class MallowFace : MonoBehaviour
{
    public Sprite ClassicFace;
    public Sprite HappyFace;
    public Sprite SadFace;
    public Sprite FreakyFace;
    public Sprite BlankFace;
    public Sprite WinkFace;
    public Sprite GayFace;
    public Sprite UwUFace;
    public Sprite RaisedEyebrowFace;
    
    // Update is called once per frame
    void Update()
    {
        SetFace();
    }

    void SetFace(){
        
        // GetInt without a default returns 0 for a missing key. 0, like any value outside 1 to 9,
        // matches no branch and leaves the current sprite unchanged.
        int faceID = PlayerPrefs.GetInt("MallowFace");
        
        // This block does not return, so an object with both a SpriteRenderer and an Image gets
        // the sprite on each.
        if (gameObject.GetComponent<SpriteRenderer>() != null){
            if(faceID == 1){
                gameObject.GetComponent<SpriteRenderer>().sprite = ClassicFace;
            }
            if(faceID == 2){
                gameObject.GetComponent<SpriteRenderer>().sprite = HappyFace;
            }
            if(faceID == 3){
                gameObject.GetComponent<SpriteRenderer>().sprite = SadFace;
            }
            if(faceID == 4){
                gameObject.GetComponent<SpriteRenderer>().sprite = FreakyFace;
            }
            if(faceID == 5){
                gameObject.GetComponent<SpriteRenderer>().sprite = BlankFace;
            }
            if(faceID == 6){
                gameObject.GetComponent<SpriteRenderer>().sprite = WinkFace;
            }
            if(faceID == 7){
                gameObject.GetComponent<SpriteRenderer>().sprite = GayFace;
            }
            if(faceID == 8){
                gameObject.GetComponent<SpriteRenderer>().sprite = UwUFace;
            }
            if(faceID == 9){
                gameObject.GetComponent<SpriteRenderer>().sprite = RaisedEyebrowFace;
            }
        }

        // The returns here only skip the remaining checks, since at most one ID can match.
        if (gameObject.GetComponent<Image>() != null){
            if(faceID == 1){
                gameObject.GetComponent<Image>().sprite = ClassicFace;
                return;
            }
            if(faceID == 2){
                gameObject.GetComponent<Image>().sprite = HappyFace;
                return;
            }
            if(faceID == 3){
                gameObject.GetComponent<Image>().sprite = SadFace;
                return;
            }
            if(faceID == 4){
                gameObject.GetComponent<Image>().sprite = FreakyFace;
                return;
            }
            if(faceID == 5){
                gameObject.GetComponent<Image>().sprite = BlankFace;
                return;
            }
            if(faceID == 6){
                gameObject.GetComponent<Image>().sprite = WinkFace;
                return;
            }
            if(faceID == 7){
                gameObject.GetComponent<Image>().sprite = GayFace;
                return;
            }
            if(faceID == 8){
                gameObject.GetComponent<Image>().sprite = UwUFace;
                return;
            }
            if(faceID == 9){
                gameObject.GetComponent<Image>().sprite = RaisedEyebrowFace;
                return;
            }
        }
    }
}
