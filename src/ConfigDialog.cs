/*
 * Sound and music settings box. The two scrollbars start from the current volumes, and each scroll
 * applies its volume at once and dims its icon at zero. Closing the box writes only the changed
 * values to PlayerPrefs.
 */
using UnityEngine;

public class ConfigDialog : Dialog {
	public tk2dSprite music;
	public tk2dSprite sound;
	public tk2dUIScrollbar musicBar;
	public tk2dUIScrollbar soundBar;
	private float lastSoundValue;
	private float lastMusicValue;
	private bool isChangedSound;
	private bool isChangedMusic;

	public void Start() {
		soundBar.Value = AudioListener.volume;
		musicBar.Value = AudioManager.instance.music.volume;
	}

	protected void onScrollMusic(tk2dUIScrollbar scrollBar) {
		lastMusicValue = scrollBar.Value;

		// Zero or below draws the icon at half alpha to show it is muted.
		if(lastMusicValue <= 0) {
			music.color = new Color(1, 1, 1, 0.5f);
		}
		else {
			music.color = new Color(1, 1, 1, 1);
		}
		isChangedMusic = true;

		AudioManager.MusicVolume(lastMusicValue);
	}

	protected void onScrollSound(tk2dUIScrollbar scrollBar) {
		lastSoundValue = scrollBar.Value;
		
		if(lastSoundValue <= 0) {
			sound.color = new Color(1, 1, 1, 0.5f);
		}
		else {
			sound.color = new Color(1, 1, 1, 1);
		}

		isChangedSound = true;
		AudioManager.SoundVolume(lastSoundValue);
	}
	
	public virtual void onClose() {
		gameObject.SetActive(false);

		if(isChangedSound) {
			AudioManager.SoundVolume(lastSoundValue);
			PlayerPrefs.SetFloat("sound", lastSoundValue);
		}

		if(isChangedMusic) {
			AudioManager.MusicVolume(lastMusicValue);
			PlayerPrefs.SetFloat("music", lastMusicValue);
		}

		// Save runs only when at least one bar has moved.
		if(isChangedMusic || isChangedSound) {
			PlayerPrefs.Save();
		}

		AudioManager.instance.button.Play();
		UI.IsShownConfigUI = false;
	}
}
