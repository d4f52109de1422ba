/*
 * Plays the game's sound effects from assigned AudioSources, each method playing its own source
 * only while sound is enabled. The on/off choice is saved in PlayerPrefs and read back in Start.
 */
using UnityEngine;

public class MusicManager : MonoBehaviour {

	public AudioSource button;
	public AudioSource bulletWall;
	public AudioSource dieEmenemy;
	public AudioSource endGame;
	public AudioSource shotGun;
	public AudioSource shotGunReload;
	public AudioSource bulletFly;
	public AudioSource zombieIdle;
	public AudioSource star;
	public AudioSource fight;
	public AudioSource exPlayer;

	bool isSound = true;

	public void SetOnSound()
	{
		// The stored flag is inverted: 0 means sound on and 1 means off, so a missing key, which
		// reads as 0, leaves sound on.
		PlayerPrefs.SetInt("sound", 0);
		PlayerPrefs.Save();
		isSound = true;
	}
	public void SetOffSound()
	{
		PlayerPrefs.SetInt("sound", 1);
		PlayerPrefs.Save();
		isSound = false;
	}

	void Start() 
	{
		if (PlayerPrefs.GetInt("sound") == 0)
		{
			isSound = true;
		}
		else
		{
			isSound = false;
		}
	}

	public void ButtonSound()
	{
		// Every play method checks this same flag, so turning sound off stops new sounds but
		// leaves one that is already playing.
		if (isSound)
		{
			button.Play();
		}
	}
	public void BulletWallSound()
	{
		if (isSound)
		{
			bulletWall.Play();
		}
	}
	public void DieEmnemySound()
	{
		if (isSound)
		{
			dieEmenemy.Play();
		}
	}
	public void EndGameSound()
	{
		if (isSound)
		{
			endGame.Play();
		}
	}
	public void ShotGunSound()
	{
		if (isSound)
		{
			shotGun.Play();
		}
	}
	public void ShotGunReloadSound()
	{
		if (isSound)
		{
			shotGunReload.Play();
		}
	}
	public void BulletFlySound()
	{
		if (isSound)
		{
			bulletFly.Play();
		}
	}
	public void ZombieIdleSound()
	{
		if (isSound)
		{
			zombieIdle.Play();
		}
	}
	public void StarSound()
	{
		if (isSound)
		{
			star.Play();
		}
	}

	public void FightSound()
	{
		if (isSound)
		{
			fight.Play();
		}
	}
	public void ExPlayerSound()
	{
		if (isSound)
		{
			exPlayer.Play();
		}
	}

}
