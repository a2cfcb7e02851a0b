/*
 * Drives the main-menu scene through Program's LoadMainMenu and Click and checks what lands in the
 * captured console output. Most tests compare the report line written after the last launch or
 * click; others search the whole log for analytics, ad, scene and error messages or check objects
 * directly.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using UnityEngine;
using Xunit;
using static Program;

public class JobsTests
{
    readonly StringWriter log = new StringWriter();

    /// <summary>
    /// xUnit builds a new instance per test, so this runs before every test: the preferences file
    /// is removed and console output goes to a fresh writer holding only this test's log.
    /// </summary>
    public JobsTests()
    {
        File.Delete("playerprefs.txt");
        Console.SetOut(log);
    }

    // The line that Program logs after a launch or a click: the objects shown, the stored sound, volume, car, button size.
    void Shows(string state) => Assert.Equal("shown: " + state, log.ToString().Split('\n')[^2]);

    [Fact]
    public void Launch_stores_sound_on_runs_time_and_starts_from_the_first_car()
    {
        // Non-default values set first, so the asserts show the launch itself reset time scale to
        // 1, volume to 1 and car to 0.
        Time.timeScale = 0;
        AudioListener.volume = 0;
        scene_manager_3.selectedCarNo = 2;
        LoadMainMenu();
        Shows("main menu, sound off btn, cars, car 0 | sound 1 | volume 1 | car 0 | btn 480x220");
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void Sound_choice_switches_the_button_and_volume_and_lasts_to_the_next_launch()
    {
        LoadMainMenu();
        // Turning sound off stores 0; the relaunch then reads it back as volume 0 and shows the
        // sound on button instead.
        Click("sound off");
        LoadMainMenu();
        Shows("main menu, sound on btn, cars, car 0 | sound 0 | volume 0 | car 0 | btn 480x220");
        Click("sound on");
        LoadMainMenu();
        Shows("main menu, sound off btn, cars, car 0 | sound 1 | volume 1 | car 0 | btn 480x220");
    }

    [Fact]
    public void Any_stored_sound_but_1_counts_as_off()
    {
        // 7 is neither 0 nor 1, and it still gives volume 0.
        PlayerPrefs.SetInt("sound", 7);
        LoadMainMenu();
        Assert.Equal(0f, AudioListener.volume);
    }

    [Fact]
    public void Play_shows_car_selection_with_the_first_car_and_its_specs()
    {
        LoadMainMenu();
        Click("play");
        Shows("car selection, sound off btn, cars, car 0, specs 0 | sound 1 | volume 1 | car 0 | btn 480x220");
    }

    [Theory]
    [InlineData("rate us", "store/apps/details?id=")]
    [InlineData("more games", "store/apps/developer?id=")]
    public void Store_buttons_click_then_open_their_page(string button, string page)
    {
        LoadMainMenu();
        // Cleared first so the assertion proves the click itself started the sound.
        menu.btnClickSound.isPlaying = false;
        Click(button);
        Assert.True(menu.btnClickSound.isPlaying);
        Assert.Contains(page, log.ToString());
    }

    [Fact]
    public void Car_pick_shows_only_that_car_stores_3_above_2_and_throws_outside_the_cars()
    {
        LoadMainMenu();
        Click("play");
        Click("car 2");
        Shows("car selection, sound off btn, cars, car 2, specs 2 | sound 1 | volume 1 | car 2 | btn 480x220");
        Click("car 3");
        Assert.Equal(3, scene_manager_3.selectedCarNo);
        // Index 4 is past the four cars; Click catches the exception and logs its type name, which
        // is checked below.
        Click("car 4");
        Assert.Contains("IndexOutOfRangeException", log.ToString());
    }

    [Fact]
    public void Back_shows_the_menu_with_only_the_first_car()
    {
        LoadMainMenu();
        Click("play");
        Click("car 1");
        Click("back");
        Shows("main menu, sound off btn, cars, car 0 | sound 1 | volume 1 | car 0 | btn 480x220");
    }

    [Fact]
    public void Go_shows_loading_sends_the_event_and_ad_and_loads_gameplay()
    {
        LoadMainMenu();
        Click("play");
        Click("go");
        Shows("car selection, loading, sound off btn, cars | sound 1 | volume 1 | car 0 | btn 480x220");
        // The three messages must be consecutive lines in this order: event, ad type 0, then the
        // gameplay scene load.
        Assert.Contains("design event Main Menu\nshow ad type 0\nload scene 2. gameplay", log.ToString());
    }

    [Fact]
    public void Escape_opens_the_exit_prompt_only_on_the_main_menu()
    {
        LoadMainMenu();
        Click("play");
        // On car selection, escape leaves the exit prompt hidden.
        Click("escape");
        Assert.False(selection.exitPanel.activeSelf);
        Click("back");
        Click("escape");
        // Back returns to the menu, where escape shows the prompt and hides the menu panel and
        // cars parent, though car 0 itself stays active.
        Shows("exit prompt, sound off btn, car 0 | sound 1 | volume 1 | car 0 | btn 480x220");
    }

    [Fact]
    public void Exit_prompt_no_shows_the_menu_and_cars_again()
    {
        LoadMainMenu();
        Click("escape");
        Click("no");
        Shows("main menu, sound off btn, cars, car 0 | sound 1 | volume 1 | car 0 | btn 480x220");
    }

    [Fact]
    public void Exit_prompt_yes_shows_the_exit_ad_and_quits_a_second_later()
    {
        // Set from the quitting event; Main is not run here, so the process is not ended by it.
        var quit = new ManualResetEventSlim();
        Application.quitting += quit.Set;
        LoadMainMenu();
        var watch = Stopwatch.StartNew();
        Click("escape");
        Click("yes");
        Assert.Contains("show ad type 3", log.ToString());
        Assert.True(quit.Wait(3000));
        // At least 950 ms must pass between the escape click and quitting, about one second,
        // within the 3 s wait.
        Assert.InRange(watch.ElapsedMilliseconds, 950, 3000);
    }

    [Fact]
    public void Pressed_button_shrinks_and_grows_back_on_release()
    {
        LoadMainMenu();
        Click("press");
        // Pressing takes 30 off the width and 20 off the height: 480x220 to 450x200.
        Assert.Equal(new Vector2(450, 200), button.sizeDelta);
        Click("release");
        Assert.Equal(new Vector2(480, 220), button.sizeDelta);
    }

    [Fact]
    public void Start_logs_what_the_scene_does_not_give()
    {
        LoadMainMenu();
        // Fields are cleared after the normal launch and Start is sent again, so each check logs
        // its message. The empty cars array against four specs trips both the no-cars and the
        // unequal-count checks.
        menu.carSelectionPanel = menu.soundOffBtn = selection.exitPanel = selection.carsMain = null;
        menu.bgSound = null;
        selection.cars = new GameObject[0];
        menu.gameObject.SendMessage("Start");
        selection.gameObject.SendMessage("Start");
        Assert.All(new[] { "main menu panel or car selection panel not given", "sound on or off btn not given",
            "btn click sound or bg sound not given", "main menu panel, car selection panel, exit panel or loading panel not given",
            "no cars given for selection", "number of cars and specs not equal", "cars main parent not found" },
            message => Assert.Contains(message, log.ToString()));
    }
}
