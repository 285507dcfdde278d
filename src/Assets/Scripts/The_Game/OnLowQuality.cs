/*
 * Deactivates this object at Start when low quality was chosen on the new-game screen.
 */
using UnityEngine;

public class OnLowQuality : MonoBehaviour
{
    void Start(){
        if(NewGameButtons.LowQuality == true){
            gameObject.SetActive(false);
        }
    }
}
