/*
 * Mirrors progress between PlayerPrefs and playerdata.json in Application.persistentDataPath.
 * load_data runs from Start and copies coins, high score and the unlock flags of 29 colours and 10
 * faces from the file into PlayerPrefs. save_data rebuilds the same structure from PlayerPrefs and
 * overwrites the file. PlayerPrefs is the live store the rest of the game reads; the file is
 * updated only when save_data is called, such as after a purchase or when leaving a game.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using System;
using System.Linq;
using UnityEngine.Networking;
using System.IO;
using UnityEngine.UI;
using TMPro;

public class PlayerData : MonoBehaviour
{
    [System.Serializable]
    public class PData{
        public int money;
        public int high_score;
        public Colors[] col;
        public Faces[] fac;
    }

    [System.Serializable]
    public class Colors{
        /// <summary>
        /// An int flag: Buy_Feature writes 1 when an item is bought, and new or missing entries are
        /// 0.
        /// </summary>
        public int unlocked;
    }

    [System.Serializable]
    public class Faces{
        public int unlocked;
    }

    /// <summary>
    /// PlayerPrefs keys for the colour unlock flags. The array index is the position in PData.col,
    /// so reordering these keys moves saved unlocks onto other colours.
    /// </summary>
    static string[] colors = new string[]{  "Color0", "Color1","Color2","Color3","Color4","Color5","Color6",
        "Color7","Color8","Color9","Color10","Color11","Color12","Color13","Color14","Color15","Color16","Color17","Color18",
        "Color19","Color20","Color21","Color22","Color23","Color24","Color25","Color26","Color27","Color28"};

    static string[] faces = new string[]{
        "Face0","Face1","Face2","Face3","Face4","Face5","Face6","Face7","Face8","Face9"
    };

    //load from the json file
    public void Start()
    {
        load_data();
    }

    //setting the player prefs
    public static void load_data(){
        string path = Path.Combine(Application.persistentDataPath,"playerdata.json");
        // Without a file nothing changes, and PlayerPrefs keeps whatever it already holds.
        if (File.Exists(path)){
            string json = File.ReadAllText(path);
            PData data = JsonUtility.FromJson<PData>(json);
            Debug.Log("Loaded Data from json");
            PlayerPrefs.SetInt("Coins",data.money);
            PlayerPrefs.SetInt("highscore",data.high_score);

            // A missing array, or one whose length differs from the key list, is replaced by a
            // fresh one, which locks every entry. For example, a file with 28 colours loads as 29
            // locked colours.
            if(data.col == null || data.col.Length != colors.Length){
                data.col = new Colors[colors.Length];
            }
            if(data.fac == null || data.fac.Length != faces.Length){
                data.fac = new Faces[faces.Length];
            }

            for (int i = 0; i < colors.Length; i++) {
                // A null entry is filled with a new object whose flag is 0 (locked).
                if (data.col[i] == null) {
                    data.col[i] = new Colors();
                }
                PlayerPrefs.SetInt(colors[i], data.col[i].unlocked);
            }

            for (int i = 0; i < faces.Length; i++) {
                if (data.fac[i] == null) {
                    data.fac[i] = new Faces();
                }
                PlayerPrefs.SetInt(faces[i], data.fac[i].unlocked);
            }
        }
    }

    /// <summary>
    /// These arrays are reused across save_data calls and refilled from PlayerPrefs each time.
    /// </summary>
    static Colors[] color_values = new Colors[colors.Length];
    static Faces[] face_values = new Faces[faces.Length];

    //writing the json file
    public static void save_data(){
        if(color_values == null || color_values.Length != colors.Length){
            color_values = new Colors[colors.Length];
        }
        if(face_values == null || face_values.Length != faces.Length){
            face_values = new Faces[faces.Length];
        }

        for (int i = 0; i < colors.Length; i++) {
            if (color_values[i] == null) {
                color_values[i] = new Colors();
            }
            // A missing key is written to the file as 0 (locked).
            color_values[i].unlocked = PlayerPrefs.GetInt(colors[i], 0);
        }

        for (int i = 0; i < faces.Length; i++) {
            if (face_values[i] == null) {
                face_values[i] = new Faces();
            }
            face_values[i].unlocked = PlayerPrefs.GetInt(faces[i], 0);
        }

        PData data = new PData();
        data.money = PlayerPrefs.GetInt("Coins",0);
        data.high_score = PlayerPrefs.GetInt("highscore",0);
        data.col     = color_values;
        data.fac     = face_values;

        // The true argument pretty-prints the JSON.
        string json = JsonUtility.ToJson(data,true);
        Debug.Log("Saved Data to json");
        File.WriteAllText(Path.Combine(Application.persistentDataPath,"playerdata.json"),json);
    }
}
