/*
 * Copies twenty audio clips set on this component in the Unity inspector into the shared
 * SoundManager instance when the component starts, so scripts reading SoundManager get these
 * clips. Each assignment overwrites the manager's current value, even with null when an inspector
 * slot is left empty.
 */
using UnityEngine;

public class SoundController : MonoBehaviour {
	/// <summary>
	/// Each public clip pairs by name with one SoundManager property; a new clip needs a matching
	/// property there and an assignment in Start.
	/// </summary>
	public AudioClip background; 
    public AudioClip bacakSaldiri; 
    public AudioClip bossBite; 
    public AudioClip bossdie; 
    public AudioClip bossleg; 
    public AudioClip chant1; 
    public AudioClip chant2; 
    public AudioClip chant3; 
    public AudioClip chant4; 
    public AudioClip dash; 
    public AudioClip eteSaplama; 
    public AudioClip gameover; 
    public AudioClip jump; 
    public AudioClip harakiri; 
    public AudioClip kick; 
    public AudioClip kilicitut; 
    public AudioClip yereSaplama; 
    public AudioClip click; 
    public AudioClip evilLaugh; 
    public AudioClip playerDie; 
    // Use this for initialization
	public void Start () {
		// Until Start runs, the manager keeps earlier values, null if none were ever set; a later
		// instance of this component replaces all twenty.
		SoundManager.Instance.Background=background;
        SoundManager.Instance.BacakSaldiri = bacakSaldiri;
        SoundManager.Instance.BossDie = bossdie;
        SoundManager.Instance.BossBite = bossBite;
        SoundManager.Instance.Chant1 = chant1;
        SoundManager.Instance.Chant2 = chant2;
        SoundManager.Instance.Chant3 = chant3;
        SoundManager.Instance.Chant4 = chant4;
        SoundManager.Instance.BossLeg = bossleg;
        SoundManager.Instance.Dash = dash;
        SoundManager.Instance.YereSaplama = yereSaplama;
        SoundManager.Instance.EteSaplama = eteSaplama;
        SoundManager.Instance.GameOver = gameover;
        SoundManager.Instance.Jump = jump;
        SoundManager.Instance.Harakiri = harakiri;
        SoundManager.Instance.Kick = kick;
        SoundManager.Instance.KiliciTut = kilicitut;
        SoundManager.Instance.Click = click;
        SoundManager.Instance.EvilLaugh = evilLaugh;
        SoundManager.Instance.PlayerDie = playerDie;

    }

}
