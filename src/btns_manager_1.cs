/*
 * Main-menu button handler that saves the sound on/off setting in PlayerPrefs and restores it when
 * the scene starts. It switches from the main menu to car selection by showing the first car
 * through the btns_manager_2 component. It opens two store pages in the browser. The pair of sound
 * buttons always shows the one that flips the current state.
 */
using UnityEngine;

public class btns_manager_1 : MonoBehaviour
{
    [Header("Panels")]
    public GameObject mainMenuPanel;
    public GameObject carSelectionPanel;

    [Header("Button GameObjects")]
    public GameObject soundOnBtn;
    public GameObject soundOffBtn;

    [Header("Sound")]
    public AudioSource btnClickSound;
    public AudioSource bgSound;

    /// <summary>
    /// Copy of the stored "sound" value; only read in Start.
    /// </summary>
    private int sounds;
    void Start()
    {
        if (!mainMenuPanel || !carSelectionPanel)
        {
            Debug.Log("main menu panel or car selection panel not given");
        }

        if (!soundOnBtn || !soundOffBtn)
        {
            Debug.Log("sound on or off btn not given");
        }
        else
        {
            // Any stored value other than 1 counts as off; with no key yet, sound starts on.
            if(PlayerPrefs.HasKey("sound"))
            {
                sounds = PlayerPrefs.GetInt("sound");

                if (sounds == 1)
                {
                    // Restoring "on" this way also plays the click sound, because SoundOnBtn plays
                    // it.
                    SoundOnBtn();
                }
                else
                {
                    SoundOffBtn();
                }
            }
            else
            {
                SoundOnBtn();
            }
        }

        if (!btnClickSound || !bgSound)
        {
            Debug.Log("btn click sound or bg sound not given");
        }
    }

    #region BUTTONS_SECTION

    public void PlayBtn()
    {
        btnClickSound.Play();

        mainMenuPanel.SetActive(false);
        carSelectionPanel.SetActive(true);

        // Looked up by exact object name, so renaming that scene object breaks this call; only
        // index 0 of cars and carSpecs is shown.
        GameObject.Find("scene_manager [car_selection]").GetComponent<btns_manager_2>().cars[0].SetActive(true);
        GameObject.Find("scene_manager [car_selection]").GetComponent<btns_manager_2>().carSpecs[0].SetActive(true);
    }

    public void RateUsBtn()
    {
        btnClickSound.Play();
        Application.OpenURL("http://play.google.com/store/apps/details?id=com.megusgames.car.crash.racing");
    }

    public void MoreGamesBtn()
    {
        btnClickSound.Play();
        Application.OpenURL("https://play.google.com/store/apps/developer?id=Lanletra+Games");
    }

    public void SoundOnBtn()
    {
        btnClickSound.Play();

        PlayerPrefs.SetInt("sound", 1);      //on

        // Hiding the "on" button and showing the "off" one leaves only the control that mutes.
        soundOnBtn.SetActive(false);
        soundOffBtn.SetActive(true);
        // AudioListener.volume is global, so this mutes or unmutes every AudioSource, background
        // music included.
        AudioListener.volume = 1f;
    }

    public void SoundOffBtn()
    {
        // Unlike SoundOnBtn, no click is played here, since the listener is about to be muted.
        PlayerPrefs.SetInt("sound", 0);

        soundOnBtn.SetActive(true);
        soundOffBtn.SetActive(false);
        AudioListener.volume = 0f;
    }

    #endregion
}
