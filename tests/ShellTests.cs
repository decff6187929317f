/*
 * Tests for the game's shell: the main menu, the clock, soul and game over, pausing, and sound.
 * The game is driven with host commands, and results are checked in displayed texts,
 * `Time.timeScale`, cursor state and logged sound lines.
 */
using StarterAssets;
using UnityEngine;
using Xunit;
using static Game;

public class ShellTests
{
    [Fact]
    public void PlayLocksTheCursorAndLoadsTheGameAndQuitEndsIt()
    {
        // The menu is loaded directly without `Start`, so the seed, time scale and log are not
        // reset here.
        Engine.Load("Main Menu");
        Do("button Play");
        Assert.Equal((CursorLockMode.Locked, false), (Cursor.lockState, Cursor.visible));
        Assert.NotNull(FrontDeskManager.Instance);
        Assert.False(Shown("Play"));

        Engine.Load("Main Menu");
        Do("button Quit");
        // Quit only raises the engine's request flag.
        Assert.True(Engine.QuitRequested);
    }

    [Fact]
    public void TheClockRunsAMinuteASecondAndNSkipsADay()
    {
        Start();
        Assert.Equal(("Monday, Day 1", "09:00 AM", "Desk: OPEN"), (Text("Day"), Text("Time"), Text("Desk Status")));
        // A game minute passes per real second, so 1.5 s shows 09:01.
        Do("wait 1.5");
        Assert.Equal("09:01 AM", Text("Time"));

        Do("key N");
        Assert.Equal(("Tuesday, Day 2", "09:00 AM"), (Text("Day"), Text("Time")));
        Assert.Equal(2, FrontDeskManager.Instance.currentDay);
    }

    [Fact]
    public void TheShiftClosesAtTenRollsTheWeekAndShowsTwelveAsTwelve()
    {
        Start();
        DayTimeManager clock = DayTimeManager.Instance;
        (clock.currentHour, clock.currentMinute, clock.currentDayOfWeek) = (21f, 59.5f, 6);
        // From 21:59.5, one second crosses 22:00. The shift closes and the week rolls from day
        // index 6 to Monday.
        Do("wait 1");
        Assert.Equal(("Monday, Day 2", "09:00 AM"), (Text("Day"), Text("Time")));
        Assert.True(Logged("Shift ended at 10:00 PM!"));

        // Noon reads as 12 PM, and hour 0 reads as 12 AM.
        clock.currentHour = 12f;
        Do("wait 0.1");
        Assert.Equal("12:00 PM", Text("Time"));
        clock.currentHour = 0f;
        Do("wait 0.1");
        Assert.Equal("12:00 AM", Text("Time"));
    }

    [Fact]
    public void SoulAtZeroShowsGameOverAndStopsTime()
    {
        Start();
        Assert.False(Shown("Game Over Panel"));
        SoulManager.Instance.DeductSoul(60f);
        Assert.Equal("SOUL: 40 / 100", Text("Soul"));
        Assert.Equal(40f, GameObject.Find("Soul Bar").GetComponent<UnityEngine.UI.Slider>().value);

        // A second 60 brings soul from 40 to zero. The clock then stands still even through 120
        // seconds.
        SoulManager.Instance.DeductSoul(60f);
        Assert.True(Shown("Game Over Panel"));
        Assert.Equal(0f, Time.timeScale);
        string time = Text("Time");
        Do("wait 120");
        Assert.Equal(time, Text("Time"));
    }

    [Fact]
    public void EscapePausesAndResumesAndMainMenuLeaves()
    {
        Start();
        Do("key Escape");
        Assert.True(Shown("Pause Panel"));
        Assert.Equal((0f, true, CursorLockMode.None, true), (Time.timeScale, PauseState.IsPaused, Cursor.lockState, Cursor.visible));
        Vector3 at = GameObject.Find("Player").transform.position;
        // While paused, the walker ignores its destination and stays put.
        Object.FindObjectsOfType<FirstPersonController>()[0].destination = Scenes.Places["PC"];
        Do("wait 1");
        Assert.Equal(at, GameObject.Find("Player").transform.position);

        Do("key Escape");
        Assert.False(Shown("Pause Panel"));
        Assert.Equal((1f, false, CursorLockMode.Locked), (Time.timeScale, PauseState.IsPaused, Cursor.lockState));

        Do("key Escape", "button Resume");
        Assert.Equal((1f, false), (Time.timeScale, PauseState.IsPaused));

        SoulManager.Instance.DeductSoul(100f);
        // After game over, pausing and unpausing leaves time stopped.
        Do("key Escape", "key Escape");
        Assert.Equal(0f, Time.timeScale);

        // The Main Menu button resets the time scale and clears the pause.
        Do("key Escape", "button Main Menu");
        Assert.True(Shown("Play"));
        Assert.Equal((1f, false), (Time.timeScale, PauseState.IsPaused));
    }

    [Fact]
    public void EffectsPlayOverEachOtherWhileTheMusicLoops()
    {
        Start();
        Assert.True(Logged("[sound] Lobby Music, looping, volume 0.5"));
        CheckIn();
        int handover = Engine.Log.FindIndex(line => line.StartsWith("[sound] Key Handover"));
        // Exactly one log line lies between the key handover sound and the cash register sound.
        Assert.StartsWith("[sound] Cash Register", Engine.Log[handover + 2]);
        AudioSource music = GameObject.Find("Background Music").GetComponent<AudioSource>();
        Assert.True(music.isPlaying && music.loop);

        BackgroundMusicPlayer player = music.GetComponent<BackgroundMusicPlayer>();
        // `SetVolume` clamps to the range 0 to 1.
        player.SetVolume(2f);
        Assert.Equal(1f, music.volume);
        player.SetVolume(-1f);
        Assert.Equal(0f, music.volume);
    }
}
