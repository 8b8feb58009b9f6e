/*
 * Pulses the fire button's scale. Update schedules RepeatingFunction once per second, and each
 * call runs a Scaling coroutine that sets the scale to 64, 32, then 64, with random pauses of half
 * a second to one second.
 */
using UnityEngine;
using System.Collections;

public class FireButtonRotation : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {


        // IsInvoking stops Update from adding a new schedule every frame. Scaling runs can
        // overlap, since each lasts 1 to 2 seconds.
        if (!IsInvoking("RepeatingFunction"))
        {
            InvokeRepeating("RepeatingFunction", 1.0f, 1.0f);
        }
	}

    void RepeatingFunction()
    {
        StartCoroutine(Scaling());
    }

    IEnumerator Scaling()
    {
        transform.localScale = new Vector3(64, 64, 64);
        yield return new WaitForSeconds(Random.Range(0.5f,1f));
        transform.localScale = new Vector3(32, 32, 32);
        yield return new WaitForSeconds(Random.Range(0.5f, 1f));
        transform.localScale = new Vector3(64, 64, 64);
    }
}
