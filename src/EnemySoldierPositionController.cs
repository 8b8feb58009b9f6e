/*
 * Holds two sets of spawn transforms. On Start it builds a dictionary for each, keyed by array
 * index, with every entry set to true, meaning free.
 */
using UnityEngine;
using System.Collections.Generic;

public class EnemySoldierPositionController : MonoBehaviour {
    public Transform[] EnemySoldierPositions;
    public Transform[] EnemySoldierInitialPositions;
    public Dictionary<int, bool> EnemySoldierPositionsDictionary = new Dictionary<int, bool>();
    /// <summary>
    /// Keys run from 0 to length minus 1, matching the array indexes, so callers can use the same
    /// index in both.
    /// </summary>
    public Dictionary<int, bool> EnemySoldierInitialPositionDictionary = new Dictionary<int, bool>();
	// Use this for initialization
	void Start () {

        for (int i = 0; i < EnemySoldierPositions.Length; i++)
        {
            EnemySoldierPositionsDictionary.Add(i, true);
        }

        for (int i = 0; i < EnemySoldierInitialPositions.Length; i++)
        {
            EnemySoldierInitialPositionDictionary.Add(i, true);
        }
            
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
