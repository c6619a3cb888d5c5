/*
 * Effect sources are made on first request and cached by name, so repeated calls share one source
 * per sound. Music volume is reapplied from UserPrefs.isSound every frame, while effects check it
 * only when starting, so an effect already playing carries on after sound is turned off.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Kept across scene loads. Its own AudioSource is the music; each sound has an AudioSource on the
/// child "Sounds". Silent while UserPrefs.isSound is off.
/// </summary>
[RequireComponent(typeof(AudioSource))]
public class SoundManager : SingeltonBase<SoundManager>
{
	public AudioSource vehicleEngineSoundSource;

	GameObject holder;
	Dictionary<string, AudioSource> sources = new Dictionary<string, AudioSource> ();

	void Awake ()
	{
		DontDestroyOnLoad (gameObject);
		GetComponent<AudioSource> ().clip = Clip ("Music");
		GetComponent<AudioSource> ().loop = true;
		// Must come before the Source call below, which adds its AudioSource to this child.
		holder = new GameObject ("Sounds");
		holder.transform.SetParent (transform);
		if (vehicleEngineSoundSource == null) {
			vehicleEngineSoundSource = Source ("VehicleEngine");
			vehicleEngineSoundSource.loop = true;
		}
	}

	void Update ()
	{
		GetComponent<AudioSource> ().volume = UserPrefs.isSound ? 1 : 0;
	}

	AudioClip Clip (string clipName)
	{
		AudioClip clip = new AudioClip ();
		clip.name = clipName;
		return clip;
	}

	AudioSource Source (string sound)
	{
		// One source per distinct name; StopLevelCompleteSound relies on this to stop the same
		// sources that Play started.
		if (!sources.ContainsKey (sound)) {
			AudioSource source = holder.AddComponent<AudioSource> ();
			source.clip = Clip (sound);
			sources [sound] = source;
		}
		return sources [sound];
	}

	void PlaySound (AudioSource source)
	{
		if (UserPrefs.isSound)
			source.Play ();
	}

	public void Play (GameManager.SoundState sound)
	{
		// Mute values set only the music source's mute flag; any other value uses the source named
		// by its enum text, so LEVELSUCCESSSOUND gets the clip named "LEVELSUCCESSSOUND".
		if (sound == GameManager.SoundState.MUTESOUND || sound == GameManager.SoundState.UNMUTESOUND)
			GetComponent<AudioSource> ().mute = sound == GameManager.SoundState.MUTESOUND;
		else
			PlaySound (Source (sound.ToString ()));
	}

	public void StopLevelCompleteSound ()
	{
		Source (GameManager.SoundState.LEVELSUCCESSSOUND.ToString ()).Stop ();
		Source (GameManager.SoundState.APPLAUSESOUND.ToString ()).Stop ();
	}

	public void PlayVehicleSound ()
	{
		PlaySound (vehicleEngineSoundSource);
	}

	public void StopVehicleSound ()
	{
		vehicleEngineSoundSource.Stop ();
	}

	public void VehicleCrashSound ()
	{
		PlaySound (Source ("VehicleCrash"));
	}

	public void CarHorn ()
	{
		PlaySound (Source ("CarHorn"));
	}

	public void Wiper ()
	{
		PlaySound (Source ("Wiper"));
	}
}
