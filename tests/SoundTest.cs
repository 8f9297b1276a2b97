/*
 * Tests the SoundManager singleton: one-shot effects looked up by name, the music track chosen by
 * the loaded level's board, enabled flags and volumes that persist through PlayerPrefs across a
 * restart, silence on focus loss, and collision sounds. Music is taken to be the first looping
 * AudioSource on the manager's object. A null from Music means no such source exists.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class SoundTest : GameTest
{
	static SoundManager Sound() => SoundManager.GetInstance();
	static AudioSource Music() => Sound().gameObject.GetComponents<AudioSource>().FirstOrDefault(a => a.loop);

	[Fact]
	public void EffectsPlayFromTheSoundTableAndEndWithTheirClip()
	{
		Sound();
		Host.Frame();
		Assert.EndsWith("Sounds 20   Samples 20", Sound().name);

		// PlayAudio returns the playing AudioSource, which is destroyed once its clip ends, here
		// within 0.2 s. An unknown name returns null.
		AudioSource click = SoundManager.PlayAudio("menu_click");
		Assert.True(click.isPlaying);
		Assert.Equal("menu_click", click.clip.name);
		Host.Run(0.2f);
		Assert.True(click == null);
		Assert.Null(SoundManager.PlayAudio("no_such_sound"));
	}

	[Fact]
	public void TheTrackFollowsTheBoardOfTheLoadedLevel()
	{
		Sound();
		Host.Frame();
		Assert.Equal("Fairy_Menu", Music().clip.name);

		// The hook adds Board2 on every load, so Scene7 switches the track, and no logged
		// exception is allowed. Scene8 has the same board, so the very same source keeps playing.
		Host.LevelLoaded = level => new GameObject("Board2");
		Application.LoadLevel("Scene7");
		Host.Run(2 / 60f);
		AudioSource bolero = Music();
		Assert.Equal("Ravel_Bolero", bolero.clip.name);
		Assert.True(bolero.isPlaying);
		Assert.DoesNotContain(Host.Log, l => l.StartsWith("Exception"));

		Application.LoadLevel("Scene8");
		Host.Frame();
		Assert.Same(bolero, Music());
		Assert.True(bolero.isPlaying);
	}

	[Fact]
	public void SettingsAreStoredAndReadAtTheNextStart()
	{
		var soundButton = Make("buttonSound", default, typeof(MeshRenderer), typeof(buttonSound));
		var musicButton = Make("buttonMusic", default, typeof(MeshRenderer), typeof(buttonMusic));
		soundButton.SetActive(true);
		musicButton.SetActive(true);
		Host.Frame();
		Assert.False(soundButton.renderer.enabled);

		// Pressing both buttons turns sound and music off and shows both renderers. SoundEnabled
		// is stored as 0, and the music source is removed.
		soundButton.SendMessage("OnButtonPressed");
		musicButton.SendMessage("OnButtonPressed");
		Host.Frame();
		Assert.True(soundButton.renderer.enabled && musicButton.renderer.enabled);
		Assert.Equal(0, PlayerPrefs.GetInt("SoundEnabled", 1));
		Assert.Null(Music());
		Sound().SetMusicVolume(0.3f);
		Sound().SetSoundVolume(0.6f);

		// After Restart the stored settings are read back. Samples return null while sound is off,
		// the listener volume is the saved 0.6, and music that is enabled again uses the saved
		// 0.3.
		Restart();
		Sound();
		Host.Frame();
		Assert.False(Sound().soundEnabled);
		Assert.False(Sound().musicEnabled);
		Assert.Null(Sound().PlaySample("menu_click", 1));
		Assert.Equal(0.6f, AudioListener.volume);

		Sound().MusicEnable(true);
		Assert.Equal(0.3f, Music().volume);
		Assert.Equal(0.3f, PlayerPrefs.GetFloat("MusicVolume"));
	}

	[Fact]
	public void LosingFocusSilencesUntilItComesBack()
	{
		Sound();
		Host.Frame();
		// Losing focus pauses the music and sets the listener volume to 0. Regaining focus
		// restores both.
		Host.Focus(false);
		Assert.False(Music().isPlaying);
		Assert.Equal(0f, AudioListener.volume);
		Host.Focus(true);
		Assert.True(Music().isPlaying);
		Assert.Equal(1f, AudioListener.volume);
	}

	[Fact]
	public void ABallHittingPlaysOneOfTheObjectsClips()
	{
		Sound();
		Host.Frame();
		var wall = Make("Wall", default, typeof(hisSound));
		var clip = (AudioClip)Resources.Load("Sounds/BallHitWood");
		wall.GetComponent<hisSound>().clips = new[] { clip };
		wall.SetActive(true);
		var ball = Make("Ball(Clone)", default, typeof(SphereCollider));
		// A collision from an object named Ball(Clone) makes the manager play a clip from the hit
		// object's clips array.
		wall.SendMessage("OnCollisionEnter", new Collision(ball.collider));
		Assert.Contains(Sound().gameObject.GetComponents<AudioSource>(), a => a.clip == clip && a.isPlaying);
	}
}
