/*
 * Drives the whole game through Game, covering the launch screen, starting a run, the menu
 * buttons, restarting after game over with the recurring interstitial ad, and quitting with
 * Escape. Each test builds a fresh Game in a using block, so it gets a new PlayerPrefs file that
 * is deleted afterwards. Results are read from the scene, from PlayerPrefs and from the captured
 * console output.
 */
using UnityEngine;
using Xunit;

public class MenuTests
{
    [Fact]
    public void LaunchMovesALegacyHiscoreAndShowsTheTitleAdsAndBoards()
    {
        // The old integer hiscore is written under the legacy key before Host.Start, so the launch
        // finds it.
        using (var game = new Game(legacyHiscore: 57))
        {
            Assert.Equal("HISCORE: 57\nWARRIOR\n(3 more)", game.Get<GUIText>("Hiscore").text);
            // GetInt gives 0 for a missing key, so this shows that the launch removed the legacy
            // entry while keeping the score under GOAWAY through PlayerPrefManager.
            Assert.Equal(0, PlayerPrefs.GetInt("DONTTOUCHTHIS"));
            Assert.NotEqual("57", PlayerPrefs.GetString("GOAWAY"));
            Assert.Equal("57", Camera.main.GetComponent<PlayerPrefManager>().GetString("GOAWAY"));
            Assert.True(game.Get<GUITexture>("Title").enabled);
            // Until steps up to 60 frames for one second.
            Assert.True(game.Until(() => game.Get<GUITexture>("TapToBegin").enabled, 1f));
            Assert.True(game.Shown("InstructionJump") && game.Shown("Rate") && !game.Shown("Facebook"));
            Assert.Contains("Ad: banner YOUR_BANNER_AD_UNIT_ID (728x90, Bottom) loaded", game.Output.ToString());
            Assert.Contains("Ad: interstitial YOUR_INTERSTITIAL_AD_UNIT_ID loaded", game.Output.ToString());

            game.Tap("Leaderboard");
            game.Tap("Achievement");
            // The boards show the moved hiscore of 57, so the launch must have signed in and
            // reported it.
            Assert.Contains("Leaderboards: lb_hiscores 57", game.Output.ToString());
            Assert.Contains("Achievements: achievement_warrior 100%", game.Output.ToString());
        }
    }

    [Fact]
    public void ATapOnEmptySpaceStartsTheRun()
    {
        using (var game = new Game())
        {
            game.Run("tap 360 700");
            // A tap away from every button starts the run at once.
            Assert.Equal(GameControllerScript.STARTED, game.Gc.GetGameState());
            Assert.False(game.Get<GUITexture>("Title").enabled);
            Assert.False(game.Get<GUITexture>("TapToBegin").enabled);
            Assert.False(game.Shown("InstructionJump") || game.Shown("InstructionRoll") || game.Shown("Rate"));
            Assert.True(game.Get<GUIText>("Score").enabled);
            game.Run("swipe up", "wait 0.1");
            // An upward swipe makes the hero jump, so after 0.1 seconds it stands above y = -1.
            Assert.True(game.Hero.transform.position.y > -1f);
            Assert.True(game.Until(() => game.Shown("FlyingBike"), 3f));
        }
    }

    [Fact]
    public void ButtonsDipAndOpenBoardsAndAddresses()
    {
        using (var game = new Game())
        {
            Transform rate = game.Find("Rate").transform;
            float y = rate.localPosition.y;
            game.Tap("Rate");
            // The tap dips the button by 0.05 and fades it to 0.8 alpha, and the check allows 4
            // decimal places.
            Assert.Equal(y - 0.05f, rate.localPosition.y, 4);
            Assert.Equal(0.8f, rate.renderer.material.color.a);
            game.Run("wait 0.1");
            Assert.Equal(y, rate.localPosition.y, 4);
            Assert.Equal(1f, rate.renderer.material.color.a);
            Assert.Contains("OpenURL http://itunes.apple.com/app/idYOUR_APP_ID", game.Output.ToString());
            // Tapping a button does not start the run.
            Assert.Equal(GameControllerScript.NOTSTARTED, game.Gc.GetGameState());

            game.Run("tap 360 700");
            Assert.True(game.Until(() => game.Get<GUIText>("Score").text == "1", 5f));
            game.Gc.GameOver();
            game.Run("wait 0.4");
            // Tap finds only active objects, so Facebook and Twitter must be shown by the end of
            // the wait, or Find throws.
            game.Tap("Facebook");
            game.Tap("Twitter");
            // The expected fragments are URL-encoded, with spaces written as +.
            Assert.Contains("&caption=I+just+scored+1+on+Save+The+Princess!&", game.Output.ToString());
            Assert.Contains("share?text=OMG!+This+game+is+ridiculous!+I+scored+1+on+SaveThePrincess.+Get+it+here%3A&url=&hashtags=", game.Output.ToString());
            Assert.Equal(GameControllerScript.GAMEOVER, game.Gc.GetGameState());
        }
    }

    [Fact]
    public void ATapAfterTheGameOverPauseRestartsAndEverySixthGameShowsTheAd()
    {
        using (var game = new Game())
        {
            // Games played goes up by one with each restart, so some restart within six has played
            // % 6 == 0, and the loop returns there.
            for (int restarts = 0; restarts < 6; restarts++)
            {
                GameControllerScript gc = game.Gc;
                int played = gc.GetGamesPlayed();
                game.Run("tap 360 700");
                gc.GameOver();
                // A tap right after game over does not restart the game, so the same controller is
                // still in the scene.
                game.Run("tap 360 700");
                Assert.Same(gc, game.Gc);
                game.Run("wait 0.3", "tap 360 700", "wait 0.1");
                // After the 0.3 second pause a tap reloads the level, so a new controller replaces
                // the old one.
                Assert.NotSame(gc, game.Gc);
                Assert.Equal(GameControllerScript.NOTSTARTED, game.Gc.GetGameState());
                Assert.Equal(played + 1, game.Gc.GetGamesPlayed());
                // Split(...).Length - 1 counts the occurrences in the whole output. For example,
                // when played is 0 the ad must have been shown exactly once, and earlier restarts
                // must show none.
                Assert.Equal(played % 6 == 0 ? 1 : 0, game.Output.ToString().Split("shown and closed").Length - 1);
                // Each reload destroys the old banner and loads a new one, so there is one more
                // load than destroy. For example, after the first restart there are 2 loads and 1
                // destroy.
                Assert.Equal(game.Output.ToString().Split("Bottom) loaded").Length - 2, game.Output.ToString().Split("Bottom) destroyed").Length - 1);
                if (played % 6 == 0)
                    return;
            }
            Assert.Fail("no sixth game");
        }
    }

    [Fact]
    public void EscapeQuits()
    {
        using (var game = new Game())
        {
            game.Run("key Escape");
            // The Escape key sets Engine.Quitting through Application.Quit.
            Assert.True(Engine.Quitting);
        }
    }
}
