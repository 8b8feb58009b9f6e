/*
 * Holds the scene's helicopter start and hover points and a shared map that marks each hover index
 * true while free. Helicopters claim entries, so Start must fill it before they read it.
 */
using UnityEngine;
using System.Collections.Generic;


public class HeliPositionsController : MonoBehaviour
{
    public Transform[] heliInitialPositions;
    public Transform[] heliPositions;

    public Dictionary<int, bool> heliPositionsDictionary = new Dictionary<int, bool>();

    // Use this for initialization
    void Start()
    {
        for (int i = 0; i < heliPositions.Length; i++)
        {
            // Keys run from 0 to Length-1, matching heliPositions, and every slot begins free.
            heliPositionsDictionary.Add(i, true);
            Debug.Log("Heli Positions ppppppppppppp"+heliPositionsDictionary[i]);
        }
        
    }

    // Update is called once per frame
    void Update()
    {

    }
}
