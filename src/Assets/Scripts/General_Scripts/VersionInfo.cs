/*
 * Shows the build's Application.version once at Start, as "V<version> Beta".
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using TMPro;
using System;

public class VersionInfo : MonoBehaviour
{
    public TMP_Text Version;
    void Start()
    {
        Version.SetText("V" + Application.version + " Beta");
    }
}
