/*
 * Holds lobby state across scene loads. MenuInput fills the per-pad join flags and A-press counts.
 * OnPlayersReady then assigns ids, picks the boss and loads the Battle scene, where CreateAsset
 * reads the joined ids.
 */
using System.Collections.Generic;
using UnityEngine;

using UnityEngine.SceneManagement;
public class GameManager : MonoBehaviour {

    private int _counter;

    private int _bossPlayer;

    private bool _ready;
    private int[] _playersIDs = new int[4];
    private int[] _amenoCount = new int[4];
    private bool[] _playerCheck = new bool[4];

    private static GameManager _instance = new GameManager();

    public static GameManager Instance
    {
        get
        {
            
            return _instance;
        }
    }

    public int[] AmenoCount
    {
        get
        {
            return _amenoCount;
        }
        set { _amenoCount = value; }
    }

    void Awake()
    {
        DontDestroyOnLoad(this);
    }
    
    public int[] PlayersIds
    {
        get { return _playersIDs; }
    }

    public int BossPlayer       
    {
        get { return _bossPlayer; }
    }

    public void OnPlayersReady()
    {

        

        // Ids are 1-based pad numbers that match the Joy1 to Joy4 input prefixes. The highest
        // AmenoCount wins, and on a tie the earlier pad keeps the role because the comparison is
        // strict. Example: counts 3, 5, 5 for pads 1 to 3 make pad 2 the boss.
        for (int i = 0; i < _playersIDs.Length; i++)
        {
            if (_playerCheck[i])
            {
                _playersIDs[i] = i +1;

                // _counter starts at 0, so if nobody mashed, the first joined player is the boss.
                if (_counter < AmenoCount[i] || _bossPlayer == 0)
                {
                    _counter = AmenoCount[i];
                    _bossPlayer = i + 1;
                }
            }
        }
        SceneManager.LoadScene("Battle");
    }

    

    public bool[] PlayerCheck
    {
        get { return _playerCheck; }
        set { _playerCheck = value; }
    }

    public List<int> GetJoinedPlayerIds()
    {
        List<int> ret = new List<int>();

        for (int i = 0; i < 4; i++)
        {
           if (_playerCheck[i])
           {
                ret.Add(_playersIDs[i]);
           }
        }
        return ret;

    }



}
