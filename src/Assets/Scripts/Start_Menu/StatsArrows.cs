/*
 * Two buttons jump a scroll area between two fixed vertical positions, keeping its x.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class StatsArrows : MonoBehaviour
{
    public GameObject scroll_area;
    public void DownArrow(){
        RectTransform rect = scroll_area.GetComponent<RectTransform>();
        Vector2 press = rect.anchoredPosition;
        // DownArrow sets y to 645 and UpArrow sets it back to 0, with no animation.
        press.y = 645;
        rect.anchoredPosition = press;
    }

    public void UpArrow(){
        RectTransform rect = scroll_area.GetComponent<RectTransform>();
        Vector2 press = rect.anchoredPosition;
        press.y = 0;
        rect.anchoredPosition = press;
    }
}
