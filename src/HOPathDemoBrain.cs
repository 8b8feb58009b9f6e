using Holoville.HOTween.Path;
using UnityEngine;

/// <summary>
/// Used by the HOTweenComponent test manager to generate a nice view of the path-following feature
/// </summary>
public class HOPathDemoBrain : MonoBehaviour
{
    public Transform CubeTrans1;

    // ===================================================================================

    void Start()
    {
        Holoville.HOTween.HOTween.Init(true, true, true);
        // Moves the cube along its attached HOPath over 250 seconds, facing along the path. A loop
        // count of -1 restarts it forever.
        Holoville.HOTween.HOTween.To(CubeTrans1, 250, new Holoville.HOTween.TweenParms()
                                                     .Prop("position", CubeTrans1.GetComponent<HOPath>().MakePlugVector3Path().OrientToPath()
                                          )
                                                     .Loops(-1, Holoville.HOTween.LoopType.Restart)
                                                     .Ease(Holoville.HOTween.EaseType.Linear)
            );
    }
}
