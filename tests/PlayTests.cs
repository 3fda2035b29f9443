/*
 * End-to-end tests drive the running game through a Game harness and check what the player would
 * see and what gets stored. Each test builds one Game inside a using block, so it is disposed when
 * the test ends. Input is fed to Run as script strings: waits in seconds, taps at screen
 * coordinates, swipes and key presses. Until takes a condition and a time limit in seconds, and
 * its result is asserted, so outcomes that depend on timing are not pinned to fixed waits.
 * Engine.Scene, Camera.main and PlayerPrefs are read directly, alongside the harness accessors.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class PlayTests
{
    [Fact]
    public void TheHeroRunsOnGroundThatIsLaidAndRecycledForALongRun()
    {
        using (var game = new Game())
        {
            Transform princess = game.Find("Princess").transform;
            game.Run("wait 1");
            Assert.InRange(game.Hero.transform.position.x, 5f, 9f);
            // The camera must stay 2 units ahead of the hero, compared to 3 decimal places.
            Assert.Equal(game.Hero.transform.position.x + 2f, Camera.main.transform.position.x, 3);
            Assert.NotEqual(0f, game.Get<Renderer>("Background").material.mainTextureOffset.x);
            Assert.True(game.Anim.GetBool("Ground"));
            // Every active object on the ground layer must be named Ground.
            Assert.All(Engine.Scene.Where(o => o.activeInHierarchy && o.layer == Level.GroundLayer), o => Assert.Equal("Ground", o.name));

            float walkedFrom = princess.localPosition.x;
            // Every test starts play with a tap at screen point 360,700.
            game.Run("tap 360 700");
            Assert.True(game.Until(() => game.Shown("FlyingBike"), 2f));
            float bob = game.Find("FlyingBike").transform.position.y;
            game.Run("wait 0.3");
            // The flying bike's height must change within 0.3 s, so it is moving up and down
            // rather than standing still.
            Assert.NotEqual(bob, game.Find("FlyingBike").transform.position.y);

            // After 45 s of jumping play the run must still be going, and the score must be at
            // least 25. The failure message shows the actual score.
            game.PlayJumping(45f);
            Assert.Equal(GameControllerScript.STARTED, game.Gc.GetGameState());
            Assert.True(game.Hud.GetScore() >= 25, "score " + game.Hud.GetScore());
            Assert.Equal(walkedFrom + 6f, princess.localPosition.x, 1);
        }
    }

    [Fact]
    public void JumpsGoFromTheGroundOnlyAndARollAskedInTheAirComesOnLanding()
    {
        using (var game = new Game())
        {
            Rigidbody2D body = game.Hero.GetComponent<Rigidbody2D>();
            game.Run("tap 360 700", "swipe up", "wait 0.2");
            float rising = body.velocity.y;
            Assert.True(rising > 0f);
            // A second Jump in mid-air must not add lift: vertical speed must be lower than it was
            // before the key press.
            game.Run("key Jump");
            Assert.True(body.velocity.y < rising);

            // Down arrow in the air must not ground the hero. Roll and Ground must both be on
            // within 1 s, so the roll takes effect on landing.
            game.Run("key DownArrow");
            Assert.False(game.Anim.GetBool("Ground"));
            Assert.True(game.Until(() => game.Anim.GetBool("Roll") && game.Anim.GetBool("Ground"), 1f));

            game.Run("wait 0.1", "key Jump", "wait 0.1");
            Assert.True(body.velocity.y > 0f);
            game.Until(() => game.Anim.GetBool("Ground"), 1f);
            // On the ground, a swipe down must start a roll within 0.1 s.
            game.Run("wait 0.1", "swipe down");
            Assert.True(game.Until(() => game.Anim.GetBool("Roll"), 0.1f));
        }
    }

    [Fact]
    public void EachObstaclePassedScoresAndTheHiscoreFollowsOnceBeaten()
    {
        // A stored hiscore of 2 is seeded, so a score of 3 is the first that beats it.
        using (var game = new Game(legacyHiscore: 2))
        {
            game.Run("tap 360 700");
            Assert.True(game.Until(() => game.Get<GUIText>("Score").text == "1", 4f));
            // Exactly two GUIText objects in the scene must show 1 at this moment.
            Assert.Equal(2, Engine.Scene.Count(o => o.GetComponent<GUIText>() != null && o.GetComponent<GUIText>().text == "1"));
            Assert.StartsWith("HISCORE: 2\n", game.Get<GUIText>("Hiscore").text);
            game.PlayJumping(10f, () => game.Hud.GetScore() == 3);
            // Once 3 beats the old 2, the hiscore text updates. 3 + 7 = 10, the score at which the
            // next test expects a level rise.
            Assert.Equal("HISCORE: 3\nNOOB\n(7 more)", game.Get<GUIText>("Hiscore").text);
        }
    }

    [Fact]
    public void EveryTenPointsTheLevelRises()
    {
        using (var game = new Game())
        {
            game.Run("tap 360 700");
            // Nine points are added directly. Score 10 is then expected within 4 s.
            game.Hud.IncreaseScore(9);
            Assert.True(game.Until(() => game.Get<GUIText>("Score").text == "10", 4f));
            Assert.Equal(1.02f, game.Get<AudioSource>("Music").pitch, 4);
            Assert.True(game.Shown("SpeechBubble"));
            Assert.True(game.Get<GUITexture>("LevelUp").enabled);
            game.Run("wait 0.1");
            // At the new level the hero's horizontal speed is 9.9, the music pitch is 1.02 and the
            // animator controller is named apprentice.
            Assert.Equal(9.9f, game.Hero.GetComponent<Rigidbody2D>().velocity.x, 3);
            Assert.Equal("apprentice", game.Anim.runtimeAnimatorController.name);
            Assert.True(game.Get<GUITexture>("LevelUp").color.a < 1f);
            game.Run("wait 2");
            Assert.False(game.Shown("SpeechBubble"));
            Assert.True(game.Until(() => !game.Get<GUITexture>("LevelUp").enabled, 6f));
        }
    }

    [Fact]
    public void HittingAnObstacleEndsTheRunWithTheScoreAndANewRecord()
    {
        using (var game = new Game())
        {
            game.Run("tap 360 700");
            // No input follows the start tap, so the hero is expected to hit an obstacle within 60
            // s.
            Assert.True(game.Until(() => game.Gc.GetGameState() == GameControllerScript.GAMEOVER, 60f));
            Assert.True(game.Anim.GetBool("Dead"));
            Assert.True(game.Get<GUITexture>("WhiteFlash").enabled);
            Assert.False(game.Get<AudioSource>("Music").isPlaying);
            Assert.True(game.Shown("Facebook") && game.Shown("Twitter"));
            int score = game.Hud.GetScore();
            Assert.True(score > 0);
            Assert.Equal("YOUR SCORE: " + score, game.Get<GUIText>("FinalScore").text);
            // The raw PlayerPrefs entry under this key must differ from the score, while the
            // camera's PlayerPrefManager must return the score itself.
            Assert.NotEqual("" + score, PlayerPrefs.GetString("GOAWAY"));
            Assert.Equal("" + score, Camera.main.GetComponent<PlayerPrefManager>().GetString("GOAWAY"));

            float offset = game.Get<Renderer>("Background").material.mainTextureOffset.x;
            float heroX = game.Hero.transform.position.x;
            // For 1.9 s after game over, neither the background offset nor the hero's x may
            // change.
            game.Run("wait 1.9");
            Assert.Equal(offset, game.Get<Renderer>("Background").material.mainTextureOffset.x);
            Assert.Equal(heroX, game.Hero.transform.position.x, 3);
            Assert.False(game.Get<GUITexture>("NewBest").enabled);
            // TapToRestart must be showing by about 2.5 s after game over. NewBest must appear 0.2
            // s after that.
            Assert.True(game.Get<GUITexture>("TapToRestart").enabled || game.Until(() => game.Get<GUITexture>("TapToRestart").enabled, 0.6f));
            game.Run("wait 0.2");
            Assert.True(game.Get<GUITexture>("NewBest").enabled);
            Assert.True(game.Get<GUIText>("FinalScore").transform.position.y >= 0.3f);
        }

        using (var game = new Game())
        {
            // A jump into a flying obstacle: the hero dies in the air and falls straight down.
            game.Run("tap 360 700");
            // The test waits until the bike is less than 2 units ahead of the hero, then jumps
            // into it.
            Assert.True(game.Until(() => game.Shown("FlyingBike") && game.Find("FlyingBike").transform.position.x - game.Hero.transform.position.x < 2f, 3f));
            game.Run("swipe up");
            Assert.True(game.Until(() => game.Gc.GetGameState() == GameControllerScript.GAMEOVER, 1f));
            float heroX = game.Hero.transform.position.x;
            // A y above -1.5 means the hero died in the air.
            Assert.True(game.Hero.transform.position.y > -1.5f);
            game.Run("wait 1");
            Assert.Equal(heroX, game.Hero.transform.position.x, 3);
        }
    }

    [Fact]
    public void AFallIntoTheDestroyerEndsTheRunOnce()
    {
        using (var game = new Game())
        {
            Transform princess = game.Find("Princess").transform;
            game.Run("tap 360 700", "wait 0.5");
            // Moving the hero down 4 units drops it into the destroyer.
            game.Hero.transform.position += Vector3.down * 4f;
            Assert.True(game.Until(() => game.Gc.GetGameState() == GameControllerScript.GAMEOVER, 0.5f));
            Assert.True(game.Anim.GetBool("Dead"));
            Assert.True(game.Hero.GetComponent<Rigidbody2D>().isKinematic);
            Quaternion turned = princess.rotation;
            // A second GameOver call must leave the princess's rotation unchanged.
            game.Gc.GameOver();
            Assert.Equal(turned, princess.rotation);
        }
    }
}
