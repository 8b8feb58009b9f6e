/*
 * Pitches the gun from vertical touch drags while the game is neither over nor paused.
 */
using UnityEngine;

public class FPSGunRotation : MonoBehaviour
{
    private float rotationY = 0F;
    public float sensitivityY = 0.5F;
    public float minimumY = -60F;
    public float maximumY = 60F;

	// Use this for initialization
	void Start () {
	
	}
	
    void Update () {
        if ((Input.touchCount > 0) && (!Constants.isGameOver) && (!Constants.isGamePaused)) {
                var touchCount = Input.touchCount;
                if (Input.touchCount > 0)
                {
                        for (var i = 0; i < touchCount; i++)
                        {
                            // Each touch's vertical delta adds to one running angle, clamped to
                            // minimumY..maximumY. A 40 pixel drag at 0.5 adds 20 degrees, and the
                            // minus sign tilts the gun up for an upward drag.
                            rotationY += Input.GetTouch(i).deltaPosition.y * sensitivityY;
                            rotationY = Mathf.Clamp(rotationY, minimumY, maximumY);

                            transform.localEulerAngles = new Vector3 (-rotationY, transform.localEulerAngles.y, 0);
                        }
                
                        }
        }
            }
}
