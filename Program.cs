// Stands in for the Unity player and the main-menu scene: lays the scene out as the editor would,
// runs the scripts' Awake, Start and Update, and clicks the buttons typed on standard input.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Program
{
    /// <summary>
    /// Scene scripts and sample button reached by Click and Report; each LoadMainMenu call replaces
    /// all three, so they always point at the latest scene.
    /// </summary>
    public static btns_manager_1 menu;
    public static btns_manager_2 selection;
    public static RectTransform button;

    /// <summary>
    /// Both managers get the same main menu panel, car selection panel and click sound objects, so
    /// a panel switched by one is seen by the other. Only the main menu and car 0 start active
    /// among the panels and cars; the other cars, every specs object and the car selection, exit
    /// and loading panels start hidden.
    /// </summary>
    public static void LoadMainMenu()
    {
        SceneManager.LoadScene("1. main menu");
        var main = new GameObject("scene_manager [main_menu]");
        main.AddComponent<scene_manager_1>();
        menu = main.AddComponent<btns_manager_1>();
        selection = new GameObject("scene_manager [car_selection]").AddComponent<btns_manager_2>();

        menu.mainMenuPanel = selection.mainMenuPanel = new GameObject("main menu");
        menu.carSelectionPanel = selection.carSelectionPanel = Hidden("car selection");
        selection.exitPanel = Hidden("exit prompt");
        selection.loadingPanel = Hidden("loading");
        menu.soundOnBtn = new GameObject("sound on btn");
        menu.soundOffBtn = new GameObject("sound off btn");
        menu.btnClickSound = selection.btnClickSound = new GameObject("btn click sound").AddComponent<AudioSource>();
        menu.bgSound = new GameObject("bg sound").AddComponent<AudioSource>();
        selection.carsMain = new GameObject("cars");
        // Four cars, indices 0 to 3; a click on "car 4" therefore reaches past the array.
        selection.cars = Enumerable.Range(0, 4).Select(i => i == 0 ? new GameObject("car 0") : Hidden("car " + i)).ToArray();
        selection.carSpecs = Enumerable.Range(0, 4).Select(i => Hidden("specs " + i)).ToArray();
        button = new GameObject("btn").AddComponent<RectTransform>();
        // 480x220 is the resting size that a release is expected to bring back.
        button.sizeDelta = new Vector2(480, 220);

        // Awake goes to both objects before either gets Start, with the main object first each
        // time, matching the order of a scene load.
        foreach (var message in new[] { "Awake", "Start" })
        {
            main.SendMessage(message);
            selection.gameObject.SendMessage(message);
        }
        // The tests read this report as the last logged line to check the launch state.
        Report();
    }

    static GameObject Hidden(string name)
    {
        var go = new GameObject(name);
        go.SetActive(false);
        return go;
    }

    // Clicks the button that a line names, runs one frame and logs what is shown.
    public static void Click(string line)
    {
        // Escape calls no handler; it only sets the key so the Update sent below sees it for one
        // frame. For "car n", the text after "car " must parse as an int, but no range check is
        // done here: "car 4" yields n = 4 and is passed on.
        Action handler = line switch
        {
            "play" => menu.PlayBtn,
            "rate us" => menu.RateUsBtn,
            "more games" => menu.MoreGamesBtn,
            "sound on" => menu.SoundOnBtn,
            "sound off" => menu.SoundOffBtn,
            "go" => selection.PlayBtn,
            "back" => selection.BackBtn,
            "yes" => selection.ExitYesBtn,
            "no" => selection.ExitNoBtn,
            "press" => () => selection.BtnPress(button),
            "release" => () => selection.BtnUnPress(button),
            "escape" => () => Input.keyDown = KeyCode.Escape,
            _ when line.StartsWith("car ") && int.TryParse(line[4..], out var n) => () => selection.CarBtn(n),
            _ => null
        };
        if (handler == null)
        {
            Debug.Log("unknown button: " + line);
            return;
        }
        // A throwing handler is logged by exception type and message, and the frame and report
        // still run, so one bad click does not end the input loop.
        try
        {
            handler();
        }
        catch (Exception e)
        {
            Debug.Log(e.GetType().Name + ": " + e.Message);
        }
        // Only the selection object gets Update each click; the menu object is sent none.
        selection.gameObject.SendMessage("Update");
        // Clearing the key after the frame keeps one Escape from firing again on the next click.
        Input.keyDown = KeyCode.None;
        Report();
    }

    static void Report()
    {
        // This order fixes the order of names in the log line, which the tests compare exactly.
        var shown = new[] { menu.mainMenuPanel, menu.carSelectionPanel, selection.exitPanel, selection.loadingPanel,
            menu.soundOnBtn, menu.soundOffBtn, selection.carsMain }.Concat(selection.cars).Concat(selection.carSpecs);
        Debug.Log("shown: " + string.Join(", ", shown.Where(go => go.activeSelf).Select(go => go.name))
            + " | sound " + PlayerPrefs.GetInt("sound") + " | volume " + AudioListener.volume
            + " | car " + scene_manager_3.selectedCarNo + " | btn " + button.sizeDelta.x + "x" + button.sizeDelta.y);
    }

    static void Main()
    {
        // Ending the process on quit also ends the input loop below.
        Application.quitting += () => Environment.Exit(0);
        LoadMainMenu();
        // Each input line is trimmed and clicked until end of input, when ReadLine returns null.
        for (string line; (line = Console.ReadLine()) != null;) Click(line.Trim());
    }
}
