/*
 * Plays music through two sources that swap roles on each crossfade, and one-shot sounds through a
 * pool of extra sources. CrossfadeToClip starts the new clip silent on the source that is not
 * main. Update then ramps both volumes from the shared timer, and on completion stops the old
 * source and flips source1IsMain.
 */
using UnityEngine;

public class AudioManager : MonoBehaviour {

	public AudioSource source1;
	public AudioSource source2;

	public AudioSource[] otherSources;

	UTimer timer;
	bool crossfading = false;
	bool source1IsMain = true;

	// Use this for initialization
	void Start () {
		timer = new UTimer();


	}

	public void CrossfadeToClip(AudioClip clip, float crossfadeTime)
	{
		Debug.Log("crossfade");

		if(source1IsMain)
		{
			source2.clip = clip;
			source2.volume = 0;
			source2.Play();
		}
		else
		{
			source1.clip = clip;
			source1.volume = 0;
			source1.Play();
		}

		timer.ResetWithDuration(crossfadeTime);
		crossfading = true;
	}



	// Update is called once per frame
	void Update () {

		if(crossfading)
		{
			timer.Update(Time.deltaTime);

			if(source1IsMain)
			{
				// The two volumes always sum to 1, so overall loudness holds through the fade.
				source2.volume = timer.u_clamped;
				source1.volume =  1.0f - timer.u_clamped;
			}
			else
			{
				source1.volume = timer.u_clamped;
				source2.volume =  1.0f - timer.u_clamped;
			}

			if(timer.complete)
			{
				crossfading = false;
				if(source1IsMain)
				{
					source1IsMain = false;
					source1.Stop();
				}
				else
				{
					source1IsMain = true;
					source2.Stop();
				}
			}

		}



	}

	public void StopMusic()
	{
		source1.Stop();
		source2.Stop();
	}

	public void PlaySound(AudioClip sound)
	{
		PlaySound(sound,1.0f);
	}

	public void PlaySound(AudioClip sound, float pitchMod)
	{
		Debug.Log("PlaySound: " + sound.name);

		// Takes the first idle source in array order; if every source is playing, the sound is
		// dropped.
		for(int i = 0; i < otherSources.Length; i++)
		{
			if(!otherSources[i].isPlaying)
			{
				otherSources[i].pitch = pitchMod;
				otherSources[i].clip = sound;
				otherSources[i].Play();
				Debug.Log(i);
				break;
			}
		}
	}
}
