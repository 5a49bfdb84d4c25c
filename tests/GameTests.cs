/*
 * Tests the game end to end through its command runner: each test restarts the game with
 * Commands.Start and feeds it text commands such as waits, key holds, clicks, hovers, slider moves
 * and pointer moves. It then finds objects by name in Engine.Objects and checks their components,
 * the active scene, mixer values and PlayerPrefs. Saved scores are cleared before every start, so
 * a test sees only the PlayerPrefs it writes itself. Some tests call game methods directly to
 * isolate a case, such as AddImpulso, TakeCoins, NewScore, or Bubble with a hand-made input
 * context.
 */
using System;
using System.IO;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The stand-in keeps its scene in static state.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts the game as the program does and drives it with the program's commands.
public class GameTests
{
    /// <summary>
    /// Error output is silenced so messages such as the stub's one for an unregistered scene stay
    /// out of the test log. PlayerPrefs are cleared before Commands.Start, so the game starts with
    /// no scores left by an earlier test.
    /// </summary>
    public GameTests()
    {
        Console.SetError(TextWriter.Null);
        PlayerPrefs.DeleteAll();
        Commands.Start();
    }

    static void Run(params string[] commands) => Array.ForEach(commands, c => Commands.Run(c));
    /// <summary>
    /// Gives null when no object has that name, which tests use to check that a coin or a shot has
    /// gone; with duplicate names the first one in Engine.Objects is returned.
    /// </summary>
    static GameObject Find(string name) => Engine.Objects.FirstOrDefault(g => g.name == name);
    static T Get<T>(string name) => Find(name).GetComponent<T>();
    static Vector3 At(string name) => Find(name).transform.position;
    /// <summary>
    /// Reads the engine's active scene, which LoadScene leaves unchanged until the pending scene is
    /// built at the end of the frame, so tests wait at least 1 after a click that loads a scene
    /// before checking it.
    /// </summary>
    static string Scene => SceneManager.GetActiveScene().name;
    /// <summary>
    /// Timings come from the first test: the prompt shows after 186 of waiting and the menu within
    /// 120 after Return, so 200 and then 125 clear both.
    /// </summary>
    static void OpenMenu() => Run("wait 200", "hold Return 1", "wait 125");

    /// <summary>
    /// The closing wait 1 lets the pending load of level 1 take effect, so callers find its objects
    /// at once.
    /// </summary>
    static void EnterLevel1()
    {
        OpenMenu();
        Run("click level 1", "click play", "wait 1");
    }

    [Fact]
    public void FirstSceneLeavesForTheIntroWherePromptMusicAndMenuFollow()
    {
        Assert.Equal("start", Scene);
        // After 116 in all, the first scene has given way to the intro, but MenuTrack only starts
        // once 10 more have passed.
        Run("wait 1", "wait 115");
        Assert.Equal("intro", Scene);
        Assert.False(Get<AudioSource>("MenuTrack").isPlaying);
        Run("wait 10");
        Assert.True(Get<AudioSource>("MenuTrack").isPlaying);
        Assert.False(Find("Press").activeSelf);
        Run("wait 60");
        Assert.True(Find("Press").activeSelf);
        Run("hold Return 1", "wait 110");
        // 110 after Return, the Intro animator is already in "entrarmenu" while Menu is still
        // hidden, so the menu appears between 110 and 120 after the press.
        Assert.Equal("entrarmenu", Get<Animator>("Intro").state);
        Assert.False(Find("Menu").activeSelf);
        Run("wait 10");
        Assert.True(Find("Menu").activeSelf);
    }

    [Fact]
    public void CAndVSwitchTracksFadingTheOldOneOut()
    {
        // C picks GameTrack, and 105 later the fade is over: the new track is at full volume and
        // the old one has stopped at 0. V then switches back the same way.
        Run("wait 200", "hold C 1", "wait 105");
        AudioSource menu = Get<AudioSource>("MenuTrack"), game = Get<AudioSource>("GameTrack");
        Assert.True(game.isPlaying && game.volume == 1);
        Assert.False(menu.isPlaying || menu.volume > 0);
        Run("hold V 1", "wait 105");
        Assert.True(menu.isPlaying && menu.volume == 1);
        Assert.False(game.isPlaying || game.volume > 0);
    }

    [Fact]
    public void ChoosingThePlayingTrackAgainFadesNothing()
    {
        // V while MenuTrack already plays: 30 later it is still at volume 1 and
        // apagando_musica_loop is still -1, the value this test takes as no fade under way.
        Run("wait 200", "hold V 1", "wait 30");
        Assert.True(Get<AudioSource>("MenuTrack").isPlaying && Get<AudioSource>("MenuTrack").volume == 1);
        Assert.Equal(-1, Get<PlayMusic>("Music").apagando_musica_loop);
    }

    [Fact]
    public void HoverPlaysTheButtonsAnimationLeavePlaysNoneAndEachShowsItsIcon()
    {
        OpenMenu();
        // Each button is paired with its own state name, which doesn't always follow the button's
        // name (Sonido plays "Sonic_Boton", Tutorial plays "Tutorial"). After leaving, the Image's
        // sprite is the one named "icon " plus the button's name.
        foreach (var (button, state) in new[] { ("Play", "Play_Boton"), ("Sonido", "Sonic_Boton"), ("Tutorial", "Tutorial"), ("Creditos", "Creditos_Boton") })
        {
            Run("hover " + button);
            Assert.Equal(state, Get<Animator>(button).state);
            Run("leave " + button);
            Assert.Equal("none", Get<Animator>(button).state);
            Assert.Equal("icon " + button, Get<Image>(button).sprite.name);
        }
    }

    [Fact]
    public void SlidersSetTheMixersInDecibels()
    {
        // The expected values are 20·log10 of the slider value: 0.5 gives 20 × -0.30103 = -6.02
        // and 0.1 gives -20. A slider at 0, where log10 has no finite value, gives -80 for either
        // mixer.
        Run("wait 1", "slider music 0.5", "slider sfx 0");
        // Read back through the stub mixer, which hands out what SetFloat stored under MusicV and
        // SFXV.
        Scenes.Music.GetFloat("MusicV", out float music);
        Scenes.Sfx.GetFloat("SFXV", out float sfx);
        Assert.Equal(-6.02f, music, 2);
        Assert.Equal(-80, sfx);
        Run("slider music 0", "slider sfx 0.1");
        Scenes.Music.GetFloat("MusicV", out music);
        Scenes.Sfx.GetFloat("SFXV", out sfx);
        Assert.Equal(-80, music);
        Assert.Equal(-20, sfx, 3);
    }

    [Fact]
    public void ScorePanelShowsTheLevelsBestThreeAndItsButtonLoadsTheLevel()
    {
        // Stores 40, 30, 20 and 10 under Nivel2Score0 to Nivel2Score3. The panel should list only
        // the first three, ranked "1: 40" to "3: 20", and leave 10 out.
        for (int i = 0; i < 4; i++)
        {
            PlayerPrefs.SetInt("Nivel2Score" + i, 40 - 10 * i);
        }
        OpenMenu();
        Run("click level 2");
        Assert.Equal(new[] { "1: 40", "2: 30", "3: 20" }, new[] { 1, 2, 3 }.Select(i => Get<TextMeshProUGUI>("Score " + i).text));
        Run("click play", "wait 1");
        Assert.Equal("Level 2", Scene);
    }

    [Fact]
    public void ShipSpeedsTowardThePointerWithinItsLimitAndFrictionStopsIt()
    {
        Run("wait 1", "mouse 1900 540", "hold Mouse0 30");
        var touch = Get<tocar_pantalla>("Touch");
        // The pointer at (1900, 540) gives a purely horizontal speed, held at 300, the same cap
        // that limite applies in the next test.
        Assert.Equal(new Vector2(300, 0), touch.Velocidad);
        Run("wait 40");
        float x = At("Ship").x;
        Run("wait 2");
        // The comparisons are exact: friction must bring the speed to exactly 0, and the ship must
        // not move at all over the last 2, after getting beyond x 100.
        Assert.True(touch.Velocidad.x == 0 && touch.Velocidad.y == 0 && At("Ship").x == x && x > 100);
    }

    [Fact]
    public void AddImpulsoSplitsEachSideOf0And90And180AndLimiteCaps()
    {
        Run("wait 1");
        var touch = Get<tocar_pantalla>("Touch");
        // An angle of 45 gives (0.5, 0.5), not (0.707, 0.707), so the split is linear between the
        // axes rather than a sine and cosine. 225 gives the same as -135, so angles past 180 wrap
        // round. Assert.Equal goes through the stub's Vector2.Equals, which counts a squared
        // distance under 1e-10 as equal.
        Assert.Equal(new Vector2(1, 0), touch.AddImpulso(1, 0));
        Assert.Equal(new Vector2(0.5f, -0.5f), touch.AddImpulso(1, -45));
        Assert.Equal(new Vector2(0.5f, 0.5f), touch.AddImpulso(1, 45));
        Assert.Equal(new Vector2(0, -1), touch.AddImpulso(1, -90));
        Assert.Equal(new Vector2(-0.5f, -0.5f), touch.AddImpulso(1, -135));
        Assert.Equal(new Vector2(-1, 0), touch.AddImpulso(1, 180));
        Assert.Equal(new Vector2(-0.5f, -0.5f), touch.AddImpulso(1, 225));
        // limite clamps to plus or minus its second argument: 350 becomes 300, -350 becomes -300
        // and 5 is left alone.
        Assert.Equal(new[] { 300f, -300f, 5f }, new[] { 350f, -350f, 5f }.Select(v => touch.limite(v, 300)));
    }

    [Fact]
    public void BubbleMovesRisesAndSinksWhileCameraAndBackgroundFollowUnderTheLimit()
    {
        EnterLevel1();
        Run("hold RightArrow 12", "wait 1");
        Transform bubble = Find("Bubble").transform, layer = Find("Layer 2").transform;
        var body = Get<Rigidbody2D>("Bubble");
        // Once the arrow is released the horizontal speed is exactly 0, while the vertical speed
        // is below 0, so the bubble is falling.
        Assert.True(bubble.position.x > 0.9f && body.linearVelocityX == 0 && body.linearVelocityY < 0);
        float low = layer.localPosition.y;
        Run("hold Space 1");
        // Space makes the vertical speed positive and the bubble grow beyond scale 0.33.
        Assert.True(body.linearVelocityY > 0 && bubble.localScale.x > 0.33f);
        Run("wait 1", "hold Space 1", "wait 1", "hold Space 1", "wait 30");
        Assert.True(bubble.position.y > 1.5f);
        Vector3 camera = At("Main Camera");
        // With the bubble above 1.5, the camera's y stays exactly 1 and its x trails the bubble's
        // x.
        Assert.True(camera.y == 1 && camera.x > 0.8f && camera.x < bubble.position.x);
        // The background layer now sits lower than it did before the Space presses.
        Assert.True(layer.localPosition.y < low);
        Run("wait 90");
        // 90 later the bubble has shrunk back to scale 0.32 with no press in between.
        Assert.Equal(0.32f, bubble.localScale.x, 4);
    }

    [Fact]
    public void BubblePressIsCappedAtBforceMaxAndReleaseClearsUnspentForce()
    {
        EnterLevel1();
        Run("wait 1");
        var bb = Get<BubbleMovement>("Bubble");
        var body = Get<Rigidbody2D>("Bubble");
        var press = new InputAction.CallbackContext(InputActionPhase.Started, 1f);
        // Bubble is called directly with a hand-made Started context, bypassing PlayerInput. Two
        // presses before any step add only 3 to the vertical speed in the step that follows, the
        // cap the test name ties to BforceMax.
        bb.Bubble(press);
        bb.Bubble(press);
        float vy = body.linearVelocityY;
        Run("wait 1");
        Assert.Equal(vy + 3, body.linearVelocityY, 4);
        bb.Bubble(press);
        // A press followed at once by a cancel leaves no upward push, so the next step lowers the
        // vertical speed.
        bb.Bubble(new InputAction.CallbackContext(InputActionPhase.Canceled, 0f));
        vy = body.linearVelocityY;
        Run("wait 1");
        Assert.True(body.linearVelocityY < vy);
    }

    [Fact]
    public void TakingACoinAddsItsValueShownWithLeadingZeros()
    {
        EnterLevel1();
        // Holding LeftArrow for 20 carries the bubble onto the coin, which is destroyed and adds 1
        // point.
        Run("hold LeftArrow 20");
        Assert.Null(Find("Coin"));
        Assert.Equal(1, Get<GameManager>("Main Camera").Points);
        Assert.Equal("0001", Get<Text>("Score").text);
    }

    [Theory]
    [InlineData(42f, "0042")]
    [InlineData(512f, "0512")]
    [InlineData(2048f, "2048")]
    public void ScoreTextPadsEachBand(float points, string text)
    {
        EnterLevel1();
        Get<GameManager>("Main Camera").TakeCoins(points);
        // The text is read after one step has run and always shows four digits: 42 as "0042", 512
        // as "0512", and 2048 unchanged.
        Run("wait 1");
        Assert.Equal(text, Get<Text>("Score").text);
    }

    [Fact]
    public void SpikesAndShotsEndTheRunAndReloadTheLevelASecondLaterAndRReloadsIt()
    {
        EnterLevel1();
        // The bubble is still active 150 after taking the coin and has been deactivated by 160,
        // when it meets the spikes.
        Run("hold LeftArrow 20", "wait 150");
        var bubble = Find("Bubble");
        Assert.True(bubble.activeSelf);
        Run("wait 10");
        Assert.False(bubble.activeSelf);
        Run("wait 50");
        Assert.Equal("0001", Get<Text>("Score").text);
        // The score still shows "0001" 50 after the death and is back to "0000" 10 later, once the
        // level has reloaded.
        Run("wait 10");
        Assert.Equal("0000", Get<Text>("Score").text);
        // The reload builds new objects, so the bubble is looked up again; the old reference would
        // stay inactive.
        bubble = Find("Bubble");
        Run("wait 100");
        // This second run is ended by a shot, which is itself gone from the scene by then.
        Assert.False(bubble.activeSelf);
        Assert.Null(Find("Shot(Clone)"));
        Run("wait 62");
        bubble = Find("Bubble");
        // After R, Find returns a different Bubble object, so the level was rebuilt.
        Run("hold R 1");
        Assert.NotSame(bubble, Find("Bubble"));
    }

    [Fact]
    public void EnemyPatrolsWithWaitsAndTurnsAndTheShotEndsOnTheFloor()
    {
        EnterLevel1();
        var enemy = Find("Enemy").transform;
        Run("hold RightArrow 30");
        // After 30 the enemy stands between 0.85 and 1.15 with localScale.x at 1. 50 later it is
        // still there, the Shooter plays "Shoot", and the shot is in the air between y -2 and 1.9.
        Assert.InRange(enemy.position.x, 0.85f, 1.15f);
        Assert.Equal(1, enemy.localScale.x);
        Run("wait 50");
        Assert.InRange(enemy.position.x, 0.85f, 1.15f);
        Assert.Equal("Shoot", Get<Animator>("Shooter").state);
        Assert.InRange(At("Shot(Clone)").y, -2, 1.9f);
        Run("wait 40");
        // 40 more and the enemy has moved beyond 1.2 with its x scale flipped to -1, and the shot
        // is gone. 110 after that its scale is 1 again and x is below 3.8.
        Assert.True(enemy.position.x > 1.2f && enemy.localScale.x == -1);
        Assert.Null(Find("Shot(Clone)"));
        Run("wait 110");
        Assert.True(enemy.position.x < 3.8f && enemy.localScale.x == 1);
    }

    [Fact]
    public void GoalsStoreTheScoreAndLeadToLevel2ThenToTheIntroWhereThePanelShowsIt()
    {
        EnterLevel1();
        // Holding LeftArrow 45 and waiting 60 ends each level: level 1 leads to Level 2, and Level
        // 2 leads to the intro.
        Run("hold LeftArrow 45", "wait 60");
        Assert.Equal("Level 2", Scene);
        Run("hold LeftArrow 45", "wait 60");
        Assert.Equal("intro", Scene);
        OpenMenu();
        Run("click level 1");
        // Both levels store 1 as their best score.
        Assert.Equal("1: 1", Get<TextMeshProUGUI>("Score 1").text);
        Run("click level 2");
        Assert.Equal("1: 1", Get<TextMeshProUGUI>("Score 1").text);
        // Commands.Start runs again without PlayerPrefs.DeleteAll, so the "1: 1" seen after the
        // restart can only come from the saved prefs.
        Commands.Start();
        OpenMenu();
        Run("click level 1");
        Assert.Equal("1: 1", Get<TextMeshProUGUI>("Score 1").text);
    }

    [Fact]
    public void ScoreManagerKeepsTenBestFirstIgnoresNoBetterAndKeepsOtherLevels()
    {
        EnterLevel1();
        for (int i = 0; i < 10; i++)
        {
            PlayerPrefs.SetInt("Nivel1Score" + i, 100 - 10 * i);
        }
        PlayerPrefs.SetInt("Nivel2Score0", 9);
        Run("wait 1");
        var scores = Get<ScoreManager>("Bubble");
        // The prefs are deleted after the manager has loaded them, so what follows can only come
        // from the scores it holds. A score of 10, no better than the tenth, writes nothing. A
        // score of 55 enters sixth, pushes 10 out and rewrites all ten keys. Nivel2Score0 comes
        // back as 9 although it was deleted, so level 2's scores are written back too.
        PlayerPrefs.DeleteAll();
        scores.NewScore(10, 1);
        Assert.Equal(0, PlayerPrefs.GetInt("Nivel1Score0", 0));
        scores.NewScore(55, 1);
        Assert.Equal(new[] { 100, 90, 80, 70, 60, 55, 50, 40, 30, 20 }, Enumerable.Range(0, 10).Select(i => PlayerPrefs.GetInt("Nivel1Score" + i, 0)));
        Assert.Equal(9, PlayerPrefs.GetInt("Nivel2Score0", 0));
    }

    [Fact]
    public void RotatorOrbitsDhasScrollsAndColBoxAndOlasTakeTheSpritesSize()
    {
        EnterLevel1();
        // After 60 the Moon sits at x 5 with z at 1 on either side, hence the absolute value.
        // Strip's texture offset has scrolled to -0.3.
        Run("wait 60");
        Vector3 moon = At("Moon");
        Assert.Equal(5, moon.x, 3);
        Assert.Equal(1, Math.Abs(moon.z), 3);
        Assert.Equal(-0.3f, Get<SpriteRenderer>("Strip").material.mainTextureOffset.x, 4);
        // Floor's box collider matches the 2 by 0.5 size from the sprite and its sorting order is
        // 3, while Waves' collider is 40 by 1.
        Assert.Equal(new Vector2(2, 0.5f), Get<BoxCollider2D>("Floor").size);
        Assert.Equal(3, Get<SpriteRenderer>("Floor").sortingOrder);
        Assert.Equal(new Vector2(40, 1), Get<BoxCollider2D>("Waves").size);
    }
}
