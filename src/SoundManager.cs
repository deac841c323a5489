/*
 * Provides a lazily created shared instance and a static setter for the global listener volume.
 */
using UnityEngine;

public class SoundManager {
	private static SoundManager instance = null;

	public SoundManager () {
	}

	public static SoundManager Instance() {
		if (instance == null)
			instance = new SoundManager();

		return instance;
	}

	public static void SetVolume(float vol) {
		// Unity applies this to all audio and expects 0 to 1.
		AudioListener.volume = vol;
	}
}
