/*
 * Holds three static settings with defaults: LowQuality false, difficulty 2 and speed 3.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using TMPro;
using DG.Tweening;

public class SettingsInit : MonoBehaviour
{
    public static bool LowQuality = false;
    public static float difficulty = 2;
    public static float speed = 3;
}
