using UnityEngine;
using UnityEngine.UI;

public class VolumeScreen : MonoBehaviour
{
	#region Private Fields

	[SerializeField]
	private Slider m_MusicSlider;

	[SerializeField]
	private Slider m_SoundSlider;

	/// <summary>
	/// Audio source playing the scene's music
	/// </summary>
	[SerializeField]
	private AudioSource m_MusicAudioSource;

	#endregion

	#region Public Methods

	/// <summary>
	/// Show the saved music and sound volumes on the sliders and apply them
	/// </summary>
	public void SetVolume()
	{
		PlayerData _playerData = PlayerManager.Instance.playerData;

		m_MusicSlider.value = _playerData.musicVolume;
		m_SoundSlider.value = _playerData.soundVolume;

		m_MusicAudioSource.volume = _playerData.musicVolume;
		AudioListener.volume = _playerData.soundVolume;
	}

	#endregion

	#region Slider Methods

	public void MusicVolumeChanged(float volume)
	{
		PlayerManager.Instance.playerData.musicVolume = volume;
		SetVolume();
		PlayerManager.Instance.SaveData();
	}

	public void SoundVolumeChanged(float volume)
	{
		PlayerManager.Instance.playerData.soundVolume = volume;
		SetVolume();
		PlayerManager.Instance.SaveData();
	}

	#endregion
}
