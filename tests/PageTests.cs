/*
 * Checks the menu and page scripts frame by frame: pausing with Escape, changing and quitting
 * levels, the title and death-page slides, the background colour cycle, the sensors and the
 * self-removing dust. Each test builds bare objects with Scenes, sets the script's public fields,
 * advances frames with Run and asserts positions, active flags, Time values or Host.Scene, which
 * stays -1 while no level has been loaded.
 */
using System;
using UnityEngine;
using Xunit;

public class PageTests : Stage
{
    [Fact]
    public void EscapePausesAndEscapeAgainGoesOn()
    {
        Pause2quit pause = Scenes.Add<Pause2quit>("Pause");
        pause.Tip = Scenes.Make("Tip", 0, 0);
        pause.button = Scenes.Make("Quit", 0, 0);
        Run(1);
        Assert.False(pause.Tip.activeSelf);
        Run(1, KeyCode.Escape);
        float paused = Time.time;
        // Escape stays held across both calls, four frames in all, yet the pause stays on, so only
        // a fresh press toggles; Time.time does not move while timeScale is 0.
        Run(3, KeyCode.Escape);
        Assert.True(pause.Tip.activeSelf);
        Assert.True(pause.button.activeSelf);
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(paused, Time.time);
        // This frame with no key releases Escape, so the next one counts as a new press and
        // resumes.
        Run(1);
        Run(1, KeyCode.Escape);
        Assert.False(pause.Tip.activeSelf);
        Assert.False(pause.button.activeSelf);
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void PlayerEnteringTheTriggerOrTheButtonsChangeLevelAndQuitQuits()
    {
        GameObject player = Player();
        LevelTrigger exit = Scenes.Body("Exit", 3, 0, 0.5f, true).AddComponent<LevelTrigger>();
        exit.nextLevel = 2;
        // The crate overlaps the exit trigger from the first frame but loads nothing, so only the
        // player's entry sets Host.Scene to nextLevel.
        Scenes.Body("Crate", 3, 0.2f, 0.3f);
        Run(1);
        Assert.Equal(-1, Host.Scene);
        player.transform.position = new Vector3(3, 0);
        Run(1);
        Assert.Equal(2, Host.Scene);
        LevelTrigger menu = Scenes.Add<LevelTrigger>("Menu");
        menu.nextLevel = 1;
        menu.BeginGame();
        Run(1);
        Assert.Equal(1, Host.Scene);
        bool quit = false;
        Action quitting = () => quit = true;
        Application.quitting += quitting;
        menu.QuitGame();
        // The quitting event is static, so the handler is removed before it can outlive this test.
        Application.quitting -= quitting;
        Assert.True(quit);
        Assert.Contains("Quit啦", log.ToString());
    }

    [Fact]
    public void TitleSlidesItsBannerAndBeginButtonInOneSecond()
    {
        Headline headline = Scenes.Add<Headline>("Headline");
        headline.Banner = Scenes.Make("Banner", -400, 800).transform;
        headline.BeginButton = Scenes.Make("Begin", 2400, 400).transform;
        Run(26);
        // 165 is halfway from -400 to 730, so the banner is expected to move at an even rate and
        // end exactly on 730 by frame 51, as the button does from 2400 to 1500.
        Assert.Equal(165, headline.Banner.position.x, 0);
        Run(25);
        Assert.Equal(730, headline.Banner.position.x);
        Assert.Equal(1500, headline.BeginButton.position.x);
    }

    [Fact]
    public void DeathPageShakesItsTellerAndSlidesItsButtons()
    {
        DeathPage page = Scenes.Add<DeathPage>("Death Page");
        page.DeathTeller = Scenes.Make("Death Teller", 960, 700).transform;
        page.AgainButton = Scenes.Make("Again", -200, 400).transform;
        page.QuitButton = Scenes.Make("Quit", -200, 250).transform;
        float farthest = 0;
        for (int i = 0; i < 101; i++)
        {
            Run(1);
            farthest = Math.Max(farthest, Vector2.Distance(page.DeathTeller.position, new Vector2(960, 700)));
        }
        // The teller must stray between 10 and 100 units during the first 101 frames and be back
        // exactly on its start by frame 152.
        Assert.InRange(farthest, 10, 100);
        Assert.Equal(500, page.AgainButton.position.x);
        Assert.Equal(600, page.QuitButton.position.x);
        Run(51);
        Assert.Equal(new Vector3(960, 700, 0), page.DeathTeller.position);
    }

    [Fact]
    public void BackgroundEasesThroughTheColoursInALoop()
    {
        Camera camera = Scenes.Camera();
        ColorCycle4BackGround cycle = camera.gameObject.AddComponent<ColorCycle4BackGround>();
        cycle.color = new[] { Color.red, Color.blue };
        cycle.ColorChangingSpeed = 5;
        Run(1);
        // One frame takes the colour a tenth of the way from red to blue. The later checks need
        // exact equality, and the order blue, red, blue shows the cycle wraps to the first colour.
        Assert.Equal(0.9f, camera.backgroundColor.r, 3);
        Assert.Equal(0.1f, camera.backgroundColor.b, 3);
        Assert.True(RunUntil(() => camera.backgroundColor == Color.blue, 300));
        Assert.True(RunUntil(() => camera.backgroundColor == Color.red, 300));
        Assert.True(RunUntil(() => camera.backgroundColor == Color.blue, 300));
    }

    [Fact]
    public void SensorsTellWhetherSomethingIsInsideUnlessDisabled()
    {
        Sensor_Bandit bandit = Scenes.Body("Bandit Sensor", 0, 0, 0.5f, true).AddComponent<Sensor_Bandit>();
        Sensor_Prototype prototype = Scenes.Body("Prototype Sensor", 10, 0, 0.5f, true).AddComponent<Sensor_Prototype>();
        GameObject rock = Scenes.Body("Rock", 5, 0, 0.5f);
        // Both sensor types run the same steps through their State and Disable delegates.
        foreach ((Transform place, Func<bool> state, Action<float> disable) in new (Transform, Func<bool>, Action<float>)[] { (bandit.transform, bandit.State, bandit.Disable), (prototype.transform, prototype.State, prototype.Disable) })
        {
            Run(1);
            Assert.False(state());
            rock.transform.position = place.position;
            Run(1);
            Assert.True(state());
            // Disable(0.1) makes State false for the next frame even with the rock still inside;
            // within five more frames it reports the rock again.
            disable(0.1f);
            Run(1);
            Assert.False(state());
            Run(5);
            Assert.True(state());
            rock.transform.position = new Vector3(5, 0);
            Run(1);
            Assert.False(state());
        }
    }

    [Fact]
    public void DustRemovesItsObjectOnTheAnimationEvent()
    {
        GameObject dust = Scenes.Make("Dust", 0, 0);
        dust.AddComponent<Dust_DestroyEvent>().destroyEvent();
        Run(1);
        Assert.False(dust);
    }
}
