using System.Collections;
using UnityEngine;
using UnityEngine.Networking;

public class SpreadsheetAPI : MonoBehaviour
{
    // the CSV address of the vouchers sheet: one free item's codename a line, after a header
    public string url;

    public void get_api(){
        StartCoroutine(get_vouchers());
    }

    IEnumerator get_vouchers(){
        using(UnityWebRequest request = UnityWebRequest.Get(url)){
            yield return request.SendWebRequest();

            if(request.result != UnityWebRequest.Result.Success){
                Debug.Log(request.error);
            }
            else{
                string[] lines = request.downloadHandler.text.Split('\n');
                for(int i = 1; i <= 5; i++){
                    PlayerPrefs.SetString("free_item_" + i.ToString(), i < lines.Length ? lines[i].Trim() : "");
                }
            }
        }
    }
}
