/*
 * Every frame, checks Movement.Is_dead and removes this object as soon as it is true.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class OnGameFinish : MonoBehaviour
{
    public void Update(){
        if(Movement.Is_dead == true){
            Destroy(gameObject);
        }
    }
}
