/*
 * Builds the battle roster at scene start from GameManager's joined player ids. The boss player's
 * number goes to the PlayerInput on the MonsterController object. Every other joined player gets a
 * spawned minion prefab, has its PlayerNo set and is then tinted by ResetColor.
 */
using System.Collections.Generic;
using UnityEngine;

public class CreateAsset : MonoBehaviour
{

    public GameObject minionPrefab;

    // Use this for initialization
    void Start()
    {
        List<int> playerIds = GameManager.Instance.GetJoinedPlayerIds();
        Debug.Log(playerIds.Count);
        for (int i = 0,j = playerIds.Count; i < j; i++)
        {
            Debug.Log(GameManager.Instance.BossPlayer + "  " + playerIds[i]);
            if (GameManager.Instance.BossPlayer == playerIds[i])
            {
                PlayerInput ps = MonsterController.Instance.GetComponent<PlayerInput>();
                ps.IsBoss = true;
                ps.PlayerNo = GameManager.Instance.BossPlayer;
            }
            else {
                GameObject go = (GameObject) Instantiate(minionPrefab, new Vector3(0, -1.04f, 0), Quaternion.identity);
                go.GetComponent<PlayerInput>().PlayerNo = playerIds[i];
                go.GetComponent<MinionController>().ResetColor();
            }
        }
    }
}
