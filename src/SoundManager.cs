/*
 * Keeps one process-wide set of twenty audio clips behind a static instance, so any script can
 * read a clip without a scene reference. It is a plain class, not a component, so it is never
 * attached to a GameObject and its static instance persists across scene loads. The static field
 * initializer builds the instance. Every property is a bare get and set over its private field,
 * with no checks or playback. Values start null, and SoundController.Start fills them.
 */
using UnityEngine;
public  class SoundManager {
    /// <summary>
    /// Each field backs exactly one public property of the same clip, and nothing else in this
    /// class reads or writes it.
    /// </summary>
    private AudioClip background; 
    private AudioClip bacakSaldiri; 
    private AudioClip bossBite; 
    private AudioClip bossdie; 
    private AudioClip bossleg; 
    private AudioClip chant1; 
    private AudioClip chant2; 
    private AudioClip chant3; 
    private AudioClip chant4; 
    private AudioClip dash; 
    private AudioClip eteSaplama; 
    private AudioClip gameover; 
    private AudioClip jump; 
    private AudioClip harakiri; 
    private AudioClip kick; 
    private AudioClip kilicitut; 
    private AudioClip yereSaplama; 
    private AudioClip click; 
    private AudioClip evilLaugh; 
    private AudioClip playerDie; 
		// Singleton
    private static SoundManager _instance = new SoundManager();

    /// <summary>
    /// Returns the same object on every call, because the field is assigned once at type
    /// initialization and never reassigned here, so no null check or lazy creation is needed.
    /// </summary>
    public static SoundManager Instance
    {
        get
        {
            return _instance;
        }
    }


    /// <summary>
    /// A setter only stores the reference; nothing is played or validated, and a null value is kept
    /// as given.
    /// </summary>
    public AudioClip Kick
    {
        get
        {
            return kick;
        }

        set
        {
            kick = value;
        }
    }

    public AudioClip KiliciTut
    {
        get
        {
            return kilicitut;
        }

        set
        {
            kilicitut = value;
        }
    }

    public AudioClip Harakiri
    {
        get
        {
            return harakiri;
        }

        set
        {
            harakiri = value;
        }
    }

    public AudioClip Jump
    {
        get
        {
            return jump;
        }

        set
        {
            jump = value;
        }
    }

    public AudioClip GameOver
    {
        get
        {
            return gameover;
        }

        set
        {
            gameover = value;
        }
    }

    public AudioClip Dash
    {
        get
        {
            return dash;
        }

        set
        {
            dash = value;
        }
    }

    public AudioClip BossLeg
    {
        get
        {
            return bossleg;
        }

        set
        {
            bossleg = value;
        }
    }

    public AudioClip BossBite
    {
        get
        {
            return bossBite;
        }

        set
        {
            bossBite = value;
        }
    }

    public AudioClip Background
    {
        get
        {
            return background;
        }

        set
        {
            background = value;
        }
    }

    public AudioClip BacakSaldiri
    {
        get
        {
            return bacakSaldiri;
        }

        set
        {
            bacakSaldiri = value;
        }
    }

    /// <summary>
    /// Chant1 to Chant4 are four separate properties, not an indexed set, so choosing one by number
    /// needs a switch or similar at the call site.
    /// </summary>
    public AudioClip Chant1
    {
        get
        {
            return chant1;
        }

        set
        {
            chant1 = value;
        }
    }

    public AudioClip Chant2
    {
        get
        {
            return chant2;
        }

        set
        {
            chant2 = value;
        }
    }

    public AudioClip Chant3
    {
        get
        {
            return chant3;
        }

        set
        {
            chant3 = value;
        }
    }

    public AudioClip Chant4
    {
        get
        {
            return chant4;
        }

        set
        {
            chant4 = value;
        }
    }

    public AudioClip PlayerDie
    {
        get
        {
            return playerDie;
        }

        set
        {
            playerDie = value;
        }
    }

    public AudioClip EvilLaugh
    {
        get
        {
            return evilLaugh;
        }

        set
        {
            evilLaugh = value;
        }
    }

    public AudioClip Click
    {
        get
        {
            return click;
        }

        set
        {
            click = value;
        }
    }

    public AudioClip YereSaplama
    {
        get
        {
            return yereSaplama;
        }

        set
        {
            yereSaplama = value;
        }
    }

    public AudioClip EteSaplama
    {
        get
        {
            return eteSaplama;
        }

        set
        {
            eteSaplama = value;
        }
    }

    /// <summary>
    /// BossDie backs the field bossdie, whose inner capital is dropped, as with BossLeg, GameOver
    /// and KiliciTut; search the lowercase spelling when tracing writes.
    /// </summary>
    public AudioClip BossDie
    {
        get
        {
            return bossdie;
        }

        set
        {
            bossdie = value;
        }
    }
}
