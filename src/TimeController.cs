/*
 * Shows a countdown on the attached Text, lowering sayac once per second. At zero it loads the
 * Ameno scene when SceneName is "Level", and otherwise tells GameManager the players are ready.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class TimeController : MonoBehaviour {
    public int sayac;
    public float zaman;
    public string SceneName;
    // Use this for initialization
    public static bool _start=false;
    public static int counter=0;
    void Start () {
        zaman = Time.time;
        this.GetComponent<Text>().text = string.Empty + sayac;
    }
	
	// Update is called once per frame
	void Update () {
        // Once counter reaches 2 with _start set, the one-second window restarts from now, once
        // each time _start is raised.
        if(counter>=2 && _start)
        {
            _start = false;
            zaman = Time.time;
        }
		// True once at least a second has passed since zaman. From 3 the text shows 3, 2, 1, 0,
		// and the scene action fires only on the tick that lands exactly on zero.
		if(Time.time-1 >=zaman)
        {
            sayac--;
            this.GetComponent<Text>().text = string.Empty + sayac;
            if (sayac == 0)
            {
                if(SceneName=="Level")
                    SceneManager.LoadScene("Ameno");
                else
                    GameManager.Instance.OnPlayersReady();
            }
            zaman = Time.time;
        }
	}
}
