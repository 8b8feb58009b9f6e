/*
 * Turns the object around its Y axis from horizontal touch drags while the game is neither over
 * nor paused.
 */
using UnityEngine;

public class FPSTouchRotation : MonoBehaviour
{
    public float sensitivityX = 10F;
    public float minimumX = -360F;
    public float maximumX = 360F;
    private float rotationY = 0F;
    private Transform currentPosition;
	// Use this for initialization
	void Start () {
	
	}
	
    void Update () {
        var touchCount = Input.touchCount;

        if ((Input.touchCount > 0) && (!Constants.isGameOver) && (!Constants.isGamePaused))
        {
            for (var i = 0; i < touchCount; i++)
            {
                // Only moving touches count, and each adds its own delta, so two fingers each
                // dragging 2 pixels at sensitivity 10 turn it 40 degrees.
                if (Input.GetTouch(i).phase == TouchPhase.Moved)
                {
                    transform.Rotate(0, Input.GetTouch(i).deltaPosition.x * sensitivityX, 0);
                }
            }
        }
    }
}
