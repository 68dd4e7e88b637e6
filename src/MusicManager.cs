/*
 * Plays menu or game music on one source and effects as one-shots on another. It checks the mute
 * flag through LTUIInterface.instance at each call.
 */
using UnityEngine;

// Background music and sounds. Nothing plays while LTUIInterface.IsMute is set.
public class MusicManager : MonoBehaviour {
	public static MusicManager instance;
	public AudioSource bgmSource;
	public AudioSource soundSource;
	public AudioClip menuBGM;
	public AudioClip gameBGM;
	public AudioClip hurtClip;
	public AudioClip coinClip;
	public AudioClip upgradeClip;
	public AudioClip upgradeMaxClip;
	// One voice for each role, by role id.
	public AudioClip[] roleSounds;

	void Awake() {
		// The last instance to wake becomes the one that callers reach through instance.
		instance = this;
	}

	public void PlayMenuBGM() {
		PlayMusic(menuBGM);
	}

	public void PlayBGM() {
		PlayMusic(gameBGM);
	}

	public void PauseBGM() {
		bgmSource.Pause();
	}

	public void StopBGM() {
		bgmSource.Stop();
	}

	public void PlayHurt() {
		PlaySound(hurtClip);
	}

	public void PlayCoin() {
		PlaySound(coinClip);
	}

	public void PlayerRoleSound(int roleId) {
		// roleId indexes roleSounds directly, so an id outside the array throws.
		PlaySound(roleSounds[roleId]);
	}

	public void PlayerSound(MusicType type) {
		// Any value other than Upgrade plays the max-upgrade clip.
		PlaySound(type == MusicType.Upgrade ? upgradeClip : upgradeMaxClip);
	}

	private void PlayMusic(AudioClip clip) {
		bgmSource.clip = clip;
		// The clip is assigned even when muted, and Stop then silences any track already playing.
		if (LTUIInterface.instance.IsMute) {
			bgmSource.Stop();
		} else {
			bgmSource.Play();
		}
	}

	private void PlaySound(AudioClip clip) {
		if (!LTUIInterface.instance.IsMute) {
			soundSource.PlayOneShot(clip);
		}
	}
}
