/*
 * Resets time scale and sets a default of sound on when the setting has never been saved.
 */
using UnityEngine;

public class scene_manager_1 : MonoBehaviour
{
    void Start()
    {
        Time.timeScale = 1;

        if(!PlayerPrefs.HasKey("sound"))
        {
            PlayerPrefs.SetInt("sound", 1);
        }
    }
}
