/*
 * Drives a music state machine and an AudioManager through fixed stretches of play time and
 * asserts on the audio sources afterwards. The first test covers a crossfade, a pitched sound and
 * a timed switch to a state that stops the music. The second covers where a second crossfade lands
 * and a sound played when every other source is busy.
 */
using UnityEngine;
using Xunit;

public class AudioTests : Play
{
	AudioManager audio;

	[Fact]
	public void Job09_StatesCrossfadeToNewMusicPlayASoundAndStopTheMusic()
	{
		audio = Scenery.Audio();
		audio.source1.clip = Scenery.Clip("title", 100);
		GameObject machine = Scenery.Obj("Music");
		StateMachine music = machine.AddComponent<StateMachine>();
		machine.AddComponent<StateMachineRunner>().stateMachine = music;
		GameObject playing = Scenery.Obj("Playing", machine.transform), quiet = Scenery.Obj("Quiet", machine.transform);
		AudioCrossfadeAction fade = playing.AddComponent<AudioCrossfadeAction>();
		fade.manager = audio;
		fade.clip = Scenery.Clip("theme", 100);
		fade.crossfadeTime = 0.4f;
		PlaySoundAction sound = playing.AddComponent<PlaySoundAction>();
		sound.manager = audio;
		sound.sound = Scenery.Clip("chime", 0.5f);
		sound.pitchMod = 1.5f;
		TimedTransition later = playing.AddComponent<TimedTransition>();
		later.targetState = quiet;
		later.time = 1;
		quiet.AddComponent<StopMusicAction>().manager = audio;
		music.currentState = playing;
		Scenery.Wake();
		audio.source1.Play();

		// Partway into the 0.4 s crossfade, both volumes are checked against 0.5 to one decimal
		// place.
		Run(0.22f);
		Assert.Equal("theme", audio.source2.clip.name);
		Assert.Equal(0.5f, audio.source2.volume, 1);
		Assert.Equal(0.5f, audio.source1.volume, 1);
		Assert.Equal("chime", audio.otherSources[0].clip.name);
		Assert.Equal(1.5f, audio.otherSources[0].pitch);
		Assert.True(audio.otherSources[0].isPlaying);

		// By about 0.62 s the crossfade has finished, so the old source has stopped and the new
		// one is at full volume.
		Run(0.4f);
		Assert.False(audio.source1.isPlaying);
		Assert.Equal(1, audio.source2.volume);
		// Past the 1 s TimedTransition, the Quiet state's StopMusicAction has stopped the theme.
		Run(0.5f);
		Assert.False(audio.source2.isPlaying);
	}

	[Fact]
	public void TheNextCrossfadeGoesToTheOtherSourceAndASoundIsDroppedWhenEverySourceIsBusy()
	{
		audio = Scenery.Audio();
		Scenery.Wake();
		Run(0.02f);
		audio.CrossfadeToClip(Scenery.Clip("first", 100), 0.1f);
		Run(0.2f);
		// The second crossfade takes the source the first one did not use.
		audio.CrossfadeToClip(Scenery.Clip("second", 100), 0.1f);
		Assert.Equal("second", audio.source1.clip.name);
		Assert.Equal("first", audio.source2.clip.name);

		audio.PlaySound(Scenery.Clip("a", 1));
		audio.PlaySound(Scenery.Clip("b", 1));
		audio.PlaySound(Scenery.Clip("c", 1));
		// There are two otherSources, both still playing their 1 s clips, so "c" is not played.
		Assert.Equal(new[] { "a", "b" }, System.Array.ConvertAll(audio.otherSources, s => s.clip.name));
	}
}
