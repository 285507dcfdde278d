using UnityEngine;
using UnityEngine.UI;

public class IconManager : MonoBehaviour
{
    public static int AttackNumber = 1;                     // the orb is attack 1
    public static int[] AttacksList = new int[6];           // category of each unlocked attack
    public static int[] Attack_idx = {3, 4, 5, 7, 8};       // categories of the attacks that can be unlocked

    public Image[] Icons;                                   // the HUD's icon row, the orb first
    public Sprite dagger_icon;
    public Sprite shot_icon;
    public Sprite rain_icon;
    public Sprite ring_icon;
    public Sprite candy_icon;

    void Update()
    {
        if (AttackNumber < AttacksList.Length && AttacksList[AttackNumber] != 0)
        {
            Icons[AttackNumber].sprite = Icon(AttacksList[AttackNumber]);
            Icons[AttackNumber].gameObject.SetActive(true);
            AttackNumber++;
        }
    }

    Sprite Icon(int category)
    {
        if (category == 3) return dagger_icon;
        if (category == 4) return shot_icon;
        if (category == 5) return rain_icon;
        if (category == 7) return ring_icon;
        return candy_icon;
    }
}
