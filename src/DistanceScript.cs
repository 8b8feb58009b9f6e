using UnityEngine;

public class DistanceScript : MonoBehaviour {

  public Transform targetObject;

  // Use this for initialization
  void Start () {
  
  }
  
  // Update is called once per frame
  void Update () {
    // Nothing is logged until a target is assigned; Unity's null check also catches a destroyed
    // target.
    if(targetObject != null)
    {
      float distance =   Vector3.Distance(targetObject.position, transform.position);
      Debug.Log("Distance = " + distance);
    }
  }
}
