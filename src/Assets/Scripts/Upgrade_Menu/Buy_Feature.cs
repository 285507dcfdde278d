/*
 * A shop item. Start hides it if it was already bought, labels it FREE when a voucher names it,
 * and otherwise shows its price. A press buys it when there are enough coins: it stores 1 under
 * codename + color_number, deducts the price and saves with PlayerData.save_data.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using TMPro;
using UnityEngine.UI;

public class Buy_Feature : MonoBehaviour, IPointerDownHandler
{
    public Animator animator;
    public int color_number;
    public int price;
    public string codename;
    private Image coins;
    
    bool free;
    private string[] vouchers = {"free_item_1", "free_item_2", "free_item_3","free_item_4","free_item_5"};

    public void Start(){
        free = false;
        Transform parent = transform.Find("Image");
        coins = parent.GetComponent<Image>();

        Transform child = transform.Find("Text (TMP)");
        // The unlock key is the inspector codename followed by the number; for example, "Color"
        // and 5 give "Color5".
        codename += color_number.ToString();

        if(PlayerPrefs.GetInt(codename,0) == 1){
            // Destroy takes effect at the end of the frame, so the rest of Start still runs.
            Destroy(gameObject);
        } 
        child.GetComponent<TMP_Text>().fontSize += 1;

        for(int i = 0; i < vouchers.Length; i++){
            // Any of the five voucher keys may hold an item key, and a match makes this item cost
            // 0.
            if(PlayerPrefs.GetString(vouchers[i],"") == codename){                
                free = true;
                break;
            }
        }        
        
        if(free == true){
            child.GetComponent<TMP_Text>().SetText("FREE");
            child.GetComponent<TMP_Text>().color = Color.red;
            child.GetComponent<TMP_Text>().fontStyle = FontStyles.Bold;

            Vector3 text_pos = child.GetComponent<RectTransform>().localPosition;
            text_pos.x = 0;
            child.GetComponent<RectTransform>().localPosition = text_pos;

            price = 0;

            Color color = coins.color;
            // The coin icon is hidden by making it transparent, not by disabling it.
            color.a = 0;
            coins.color = color;

            
        }
        else{
            child.GetComponent<TMP_Text>().SetText(price.ToString());
        }
    }

    public void OnPointerDown(PointerEventData eventData){
        if(PlayerPrefs.GetInt("Coins",0) >= price){
            PlayerPrefs.SetInt(codename, 1);
            
            PlayerPrefs.SetInt("Coins",PlayerPrefs.GetInt("Coins",0) - price);
            Destroy(gameObject);
            PlayerData.save_data();
        }
        else{
            // Each failed press restarts "no_coins" from time 0 on layer 0.
            animator.Play("no_coins",0,0);
        }
    }   
}
