/*
 * Drives the car-selection screen and the exit dialog. Picking a car shows only that car's model
 * and specs and records its index in the static scene_manager_3.selectedCarNo. The play button
 * then logs an analytics event, requests an ad and loads the gameplay scene. Escape opens the exit
 * dialog, but only while the main menu panel is active. Confirming exit quits after a one-second
 * delay.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using GameAnalyticsSDK;

public class btns_manager_2 : MonoBehaviour
{
    [Header("Panels")]
    public GameObject mainMenuPanel;
    public GameObject carSelectionPanel;
    public GameObject exitPanel;
    public GameObject loadingPanel;

    [Header("Cars To Select")]
    public GameObject[] cars;

    [Header("Cars Specifications Containing GameObjects")]
    public GameObject[] carSpecs;

    [Header("Parent GameObject Of Cars")]
    public GameObject carsMain;

    [Header ("Sound")]
    public AudioSource btnClickSound;

    /// <summary>
    /// Rewritten every frame in Update, so the value set in Start only lasts until the first frame.
    /// </summary>
    private bool canExitGame;

    void Awake()
    {
        if (!btnClickSound)
        {
            Debug.Log("btn click sound not given");
        }
    }

    void Start()
    {
        if (!mainMenuPanel || !carSelectionPanel || !exitPanel || !loadingPanel)
        {
            Debug.Log("main menu panel, car selection panel, exit panel or loading panel not given");
        }

        if (cars.Length == 0)
        {
            Debug.Log("no cars given for selection");
        }

        if (carSpecs.Length == 0)
        {
            Debug.Log("no car specs given");
        }

        if (cars.Length != carSpecs.Length)
        {
            Debug.Log("number of cars and specs not equal");
        }

        if (!carsMain)
        {
            Debug.Log("cars main parent not found");
        }

        canExitGame = true;

        // Resets the selection each time this scene starts, matching the first car that
        // btns_manager_1 shows.
        scene_manager_3.selectedCarNo = 0;
    }

    //---------------------MAIN UPDATE METHOD---------------------

    void Update()
    {
        if(mainMenuPanel.activeSelf)
        {
            canExitGame = true;
        }
        else
        {
            canExitGame = false;
        }

        // Because canExitGame follows mainMenuPanel, Escape does nothing on the car selection,
        // exit or loading panels.
        if (Input.GetKeyDown(KeyCode.Escape) && canExitGame)
        {
            ShowExitPanel();
        }
    }

    #region MY_METHODS
    /// <summary>
    /// Every entry in both arrays must be assigned, or this throws partway through.
    /// </summary>
    void DisableAllCarsAndSpecs()
    {
        foreach (GameObject go in cars)
        {
            go.SetActive(false);
        }

        foreach (GameObject go in carSpecs)
        {
            go.SetActive(false);
        }
    }

    public void ShowExitPanel()
    {
        mainMenuPanel.SetActive(false);
        exitPanel.SetActive(true);

        // carsMain is optional; the cars are hidden so they don't show behind the exit dialog.
        if (carsMain)
        {
            carsMain.SetActive(false);
        }
    }

    #endregion

    #region BUTTONS_SECTION

    public void PlayBtn()
    {
        btnClickSound.Play();

        //hide all cars and specs
        DisableAllCarsAndSpecs();

        //show loading panel
        loadingPanel.SetActive(true);

        GameAnalytics.NewDesignEvent("Main Menu");

        _Ads_Manager.Instance.ShowAds(0);


        //load level
        SceneManager.LoadScene("2. gameplay");
    }

    public void BackBtn()
    {
        btnClickSound.Play();

        DisableAllCarsAndSpecs();
        // Only the first car model is shown again, without specs, and it is the selected car.
        cars[0].SetActive(true);
        scene_manager_3.selectedCarNo = 0;

        carSelectionPanel.SetActive(false);
        mainMenuPanel.SetActive(true);
    }

    public void CarBtn(int carIndex)
    {
        btnClickSound.Play();

        DisableAllCarsAndSpecs();
        cars[carIndex].SetActive(true);
        carSpecs[carIndex].SetActive(true);

        // Indexes 0–2 map to themselves and every other index maps to 3. For example, with six
        // cars, CarBtn(5) shows car 5 but records 3. An index outside the cars array throws
        // earlier, at cars[carIndex].
        if(carIndex == 0)
        {
            scene_manager_3.selectedCarNo = 0;
        }
        else if(carIndex == 1)
        {
            scene_manager_3.selectedCarNo = 1;
        }
        else if (carIndex == 2)
        {
            scene_manager_3.selectedCarNo = 2;
        }
        else
        {
            scene_manager_3.selectedCarNo = 3;
        }
    }

    public void ExitYesBtn()
    {
        btnClickSound.Play();

        //show fs ad at exit
        _Ads_Manager.Instance.ShowAds(3);               //ad_type = 3 => exit ad
        // Invoke runs on scaled time, so Quit fires after one second of game time and never while
        // Time.timeScale is 0.
        Invoke("Quit", 1f);
    }

    public void ExitNoBtn()
    {
        btnClickSound.Play();

        mainMenuPanel.SetActive(true);
        exitPanel.SetActive(false);

        if (carsMain)
        {
            carsMain.SetActive(true);
        }
    }

    #endregion

    #region BUTTON_PRESS_HANDLE
    /// <summary>
    /// Shrinks the button while pressed; BtnUnPress sets a fixed 480×220, so buttons using it must
    /// have that as their normal size.
    /// </summary>
    public void BtnPress(RectTransform rect)
    {
        rect.sizeDelta = new Vector2(450, 200);
    }

    public void BtnUnPress(RectTransform rect)
    {
        rect.sizeDelta = new Vector2(480, 220);
    }
    #endregion

    #region QUIT
    void Quit()
    {
        Application.Quit();
    }
    #endregion
}
