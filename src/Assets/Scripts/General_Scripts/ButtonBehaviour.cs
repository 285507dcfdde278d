/*
 * Grows a UI element by multiplier over Time seconds when the pointer enters it, and shrinks it
 * back when the pointer leaves, using DOTween scale tweens.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using TMPro;
using DG.Tweening;

public class ButtonBehaviour : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    float InitSize;
    public float multiplier;
    public float Time;

    public void Start(){
        // Only the x scale is recorded and is reused for both axes, so the element should start
        // with uniform scale.
        InitSize = gameObject.transform.localScale.x;
    }

    public void OnPointerEnter(PointerEventData eventData){
        // SetUpdate(true) runs the tween independently of Time.timeScale, so hovering still
        // animates while the game is paused at timeScale 0.
        gameObject.transform.DOScaleX(InitSize * multiplier,Time).SetUpdate(true);
        gameObject.transform.DOScaleY(InitSize * multiplier,Time).SetUpdate(true);
    }

        public void OnPointerExit(PointerEventData eventData){
        gameObject.transform.DOScaleX(InitSize,Time).SetUpdate(true);
        gameObject.transform.DOScaleY(InitSize,Time).SetUpdate(true);
    }    
}
