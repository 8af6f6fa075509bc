/*
 * Plays the game's music and sound effects from one object that persists across scenes. Awake
 * keeps the first instance across scene loads and destroys any later copy, so instance_ stays on
 * the first one. Music methods swap the clip on the looping audioLoop and start it only when
 * Constant.IsMusicOn() is true. Effect methods play a clip once on audioPlayOneShoot only when
 * Constant.IsSoundOn() is true. Turning a setting off therefore affects only later calls and does
 * not stop a track that is already playing.
 */
using UnityEngine;

public class SoundController : MonoBehaviour {
	public AudioClip menuMusic;
	public AudioClip inGame;
	public AudioClip hit;
	public AudioClip btnClickSound;
	public AudioClip enmeySound;
	public AudioClip PickUp;
	public AudioClip backGround;
	public AudioClip levelComplete;
	public AudioClip menuStart;
	public AudioClip jump;
	public AudioClip gameOver;
	public AudioClip logoSound;
	public AudioClip playButtonSound;
	public AudioClip through;
	public AudioClip pain1;
	public AudioClip pain2;
	public AudioClip pain3;

	public AudioSource audioLoop;
	public AudioSource audioPlayOneShoot;

	public static SoundController instance_;

	public void Awake()
	{
		if(instance_ == null)
		{  
			DontDestroyOnLoad(this.gameObject); 
			instance_ = this;  
		}
		else if(instance_ != this)
		{  
			Destroy(this.gameObject); 
		}
	}

	// Use this for initialization
	void Start () {
		
	}


	// Play Menu Music
	public void MenuMusicPlay()
	{

		if (Constant.IsMusicOn()) {
			audioLoop.clip = menuMusic;
			audioLoop.Play ();
		}
	}
	/// <summary>
	/// Each music method replaces whatever clip audioLoop held, so only the last one called is
	/// heard.
	/// </summary>
	public void BackGround()
	{

		if (Constant.IsMusicOn()) {
			audioLoop.clip = inGame;
			audioLoop.Play ();
		}
	}
	public void BackGround2()
	{

		if (Constant.IsMusicOn()) {
			audioLoop.clip = backGround;
			audioLoop.Play ();
		}
	}
	//stop play
	public void StopMusicPlay()
	{
		audioLoop.Stop ();
		audioLoop.Pause ();
	}
	public void PauseMusicPlay()
	{
		audioLoop.Pause ();
	}
	public void ResumeMusicPlay()
	{
		audioLoop.UnPause ();
	}

	public void ButtonClickPlay()
	{
		if (Constant.IsSoundOn())
			audioPlayOneShoot.PlayOneShot (btnClickSound, 1.0f);
	}

	public void MenuStart()
	{
		if (Constant.IsSoundOn())
			audioPlayOneShoot.PlayOneShot (menuStart, 1.0f);
	}
	public void Jump()
	{
		if (Constant.IsSoundOn())
			audioPlayOneShoot.PlayOneShot (jump, 1.0f);
	}
	public void Hit()
	{
		if (Constant.IsSoundOn())
			audioPlayOneShoot.PlayOneShot (hit, 1);
	}
	public void Through()
	{
		if (Constant.IsSoundOn())
			audioPlayOneShoot.PlayOneShot (through, 1.0f);
	}

	public void Pain1()
	{
		if (Constant.IsSoundOn())
			audioPlayOneShoot.PlayOneShot (pain1, 1.0f);
	}

	public void Pain2()
	{
		if (Constant.IsSoundOn())
			audioPlayOneShoot.PlayOneShot (pain2, 1.0f);
	}

	public void Pain3()
	{
		if (Constant.IsSoundOn())
			audioPlayOneShoot.PlayOneShot (pain3, 1.0f);
	}
	public void GameOver()
	{
		if (Constant.IsSoundOn())
			audioPlayOneShoot.PlayOneShot (gameOver, 1.0f);
	}
	/// <summary>
	/// Logo, LevelComplete and Playbtn pass a volume scale of 2, twice the 1 used by the other
	/// effects.
	/// </summary>
	public void Logo()
	{
		if (Constant.IsSoundOn())
			audioPlayOneShoot.PlayOneShot (logoSound, 2.0f);
	}

	public void LevelComplete()
	{
		if (Constant.IsSoundOn())
			audioPlayOneShoot.PlayOneShot (levelComplete, 2.0f);
	}

	public void Playbtn()
	{
		if (Constant.IsSoundOn())
			audioPlayOneShoot.PlayOneShot (playButtonSound, 2.0f);
	}
}
