/*
 * Checks scene and world handling: the menu starting scene 1 or quitting, switching between hell
 * and heaven and keeping it over a reload, keys and an exit that load scenes, the camera and
 * hearts, and music that fades between the worlds.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class WorldTests : GameTest
{
    static int Scene => SceneManager.GetActiveScene().buildIndex;

    [Fact]
    public void MenuPlaysTheNextSceneAndQuits()
    {
        Program.Start(0);
        Step("Menu.PlayGame");
        Assert.Equal(1, Scene);
        Assert.NotNull(GameObject.Find("PlayerChar"));
        Program.Start(0);
        Step("Menu.QuitGame");
        Assert.True(Application.hasQuit);
    }

    [Fact]
    public void SwitchesWorldAndKeepsItOverAReload()
    {
        Step("e");
        Assert.False(GameManager.hellState);
        // e switches to heaven and right shift back to hell; only the current world's object
        // exists at a time.
        Assert.Null(GameObject.Find("Hell"));
        Assert.NotNull(GameObject.Find("Heaven"));
        Step("rightshift");
        Assert.True(GameManager.hellState);
        Assert.NotNull(GameObject.Find("Hell"));
        Assert.Null(GameObject.Find("Heaven"));
        Step("e");
        // Key 1 reloads scene 1; one frame later heaven is still shown and the GM object holds the
        // GameManager instance.
        Step("1");
        Step();
        Assert.Null(GameObject.Find("Hell"));
        Assert.NotNull(GameObject.Find("Heaven"));
        Assert.Same(GameObject.Find("GM").GetComponent<GameManager>(), GameManager.Instance);
    }

    [Fact]
    public void KeysAndExitsLoadScenes()
    {
        // Escape returns to the menu, scene 0, and number keys 1 to 7 each load the scene with
        // that build index.
        Step("escape");
        Assert.Equal(0, Scene);
        Program.Start(1);
        for (int i = 1; i <= 7; i++)
        {
            Step(i.ToString());
            Assert.Equal(i, Scene);
        }
        Place("PlayerChar", 25);
        Step();
        Step();
        Assert.Equal(2, Scene);
    }

    [Fact]
    public void CameraFollowsThePlayerAndDarkensHearts()
    {
        Step("d", 5);
        var player = Of("PlayerChar").position;
        Assert.Equal(new Vector3(player.x, player.y, -10).ToString(), Of("Camera").position.ToString());
        Place("PlayerChar", -19);
        // At the spikes the player drops to 5 hp, so only the sixth heart is dark.
        Step("", 2);
        var dark = Get<Camera>("Camera").hearts.Select(h => h.GetComponent<Animator>().GetBool("dark"));
        Assert.Equal(new[] { false, false, false, false, false, true }, dark);
    }

    [Fact]
    public void MusicFollowsTheWorld()
    {
        var music = Get<AudioManager>("Audio");
        Assert.All(music.melody.Concat(music.bass).Concat(music.chords), s => Assert.True(s.isPlaying));
        Assert.Contains(music.chainSfx, s => s.isPlaying);
        Step("", 9);
        // In hell, index 0, the melody fades to 0.001 after 9 frames while its bass and chords
        // play, and every heaven track at index 1 stays silent.
        Assert.Equal(0.001f, music.melody[0].volume, 4);
        Assert.True(music.bass[0].volume > 0 && music.chords[0].volume > 0);
        Assert.True(music.melody[1].volume == 0 && music.bass[1].volume == 0 && music.chords[1].volume == 0);
        Step("e");
        Step();
        Assert.True(music.melody[1].volume > 0 && music.bass[1].volume > 0 && music.chords[1].volume > 0);
        Assert.True(music.melody[0].volume == 0 && music.bass[0].volume == 0);
        Step("", 8000);
        Assert.Equal(0.8f, music.melody[1].volume);
        Assert.False(music.melodyRising);

        Step("Audio.SetVolume(-20)");
        Assert.Equal("melody MasterVolume -20", music.melodyMix.ToString());

        Program.Start(1);
        Step("", 20);
        Assert.DoesNotContain(Get<AudioManager>("Audio").chainSfx, s => s.isPlaying);
    }
}
