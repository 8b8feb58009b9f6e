using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Soldier spawn points, plus whether each one is free, keyed by array index.
/// </summary>
public class EnemyPositionController : MonoBehaviour {

	public Transform[] EnemySoldierInitialPositions;
    public Dictionary<int, bool> EnemySoldierInitialPositionDictionary = new Dictionary<int, bool>();
	// Use this for initialization
	void Start () {
        // Every slot starts free. CivilFighterEnemyScript reads and writes this dictionary.
        for (int i = 0; i < EnemySoldierInitialPositions.Length; i++)
        {
            EnemySoldierInitialPositionDictionary.Add(i, true);
        }
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
