    using UnityEngine;
using System.Runtime.InteropServices;

public class AudioManager : MonoBehaviour {
	
	[SerializeField]
	private AudioSource backgroundMusic;
	
	[SerializeField]
	private AudioSource buttonTapSound;
	
	[SerializeField]
	private GameObject turboSoundPrefab;
	
	[SerializeField]
	private AudioSource unlockPlaneSound;
	
	[SerializeField]
	private AudioSource gameplayCoinSound;
	
	[SerializeField]
	private AudioSource gameplayFuelSound;
	
	[SerializeField]
	private AudioSource gameplayItemSound;
	
	[SerializeField]
	private AudioSource gameplaySaveMeSound;
	
	[SerializeField]
	private AudioSource gameplayComboSound;

	[SerializeField]
	private AudioSource gameplayChangeBackSound;
	
	private bool muteBackgroundMusic;
	
	private static AudioManager myInstance;
	

	[DllImport("__Internal")]
	private static extern bool _isMusicPlay();
	
	public static AudioManager Instance
	{
		get
		{
			if(myInstance == null)
			{
				myInstance = FindObjectOfType(typeof(AudioManager)) as AudioManager;
			}
			return myInstance;
		}
	}
	 
	void Awake() 
	{
		DontDestroyOnLoad(this);
		
		if(myInstance != null && myInstance != this)
			Destroy(gameObject);
		else
			myInstance = this;
	}
	
	void Start () 
	{
		bool iPodMusicPlayed = false;

		
#if UNITY_IOS && !UNITY_EDITOR
		iPodMusicPlayed = _isMusicPlay ();
#endif
		if(iPodMusicPlayed)
		{
			MuteBackgroundMusic();
			PlayerPrefs.SetInt("Sound", 0);
		}
		if(PlayerPrefs.GetInt("Sound", 1)==0) {
			MuteBackgroundMusic();
		}
	}
	
	public void ChangeMuteState() 
	{
		if(PlayerPrefs.GetInt("Sound", 1) == 0) 
		{
			MuteBackgroundMusic();
		}
		else
		{
			UnmuteBackgroundMusic();
		}
	}
	
	public void MuteBackgroundMusic () 
	{
		muteBackgroundMusic = true;
		backgroundMusic.Stop();
	}

	public void UnmuteBackgroundMusic() 
	{
		muteBackgroundMusic = false;
		backgroundMusic.Play();
	}
	
	public void PlayBackgroundMusic () 
	{
		if(!muteBackgroundMusic)
			backgroundMusic.Play();
	}
	
	public void StopBackgroundMusic() 
	{
	}

	public void PlayUnlockPlaneSound()
	{
		if(!muteBackgroundMusic)
			unlockPlaneSound.Play();
	}
	
	public void PlaySaveMeSound ()
	{
		if(!muteBackgroundMusic)
		{
		}
	}
	
	public void StopSaveMeSound() 
	{
	}
	
	public void PlayButtonTap() 
	{
		if(!muteBackgroundMusic && !buttonTapSound.isPlaying)
			buttonTapSound.Play();
	}
	
	public void PlayTurboSound() 
	{
		if(!muteBackgroundMusic)
			Instantiate(turboSoundPrefab);
	}

	public void PlayGameplayCoinSound() 
	{
		if(!muteBackgroundMusic)
			gameplayCoinSound.Play();
	}

	public void PlayGameplayComboSound()
	{
		if(!muteBackgroundMusic)
			gameplayComboSound.Play();
	}

	public void PlayGameplayItemSound()
	{
		if(!muteBackgroundMusic)
			gameplayItemSound.Play();
	}
	
	public void PlayGameplayFuelSound()
	{
		if(!muteBackgroundMusic)
			gameplayFuelSound.Play();
	}

	public void PlayGameplayChangeBackSound()
	{
		if(!muteBackgroundMusic)
			gameplayChangeBackSound.Play();
	}
}
