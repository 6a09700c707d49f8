/*
 * Plays groups of animations, one group per visit to the yaw window between lhs and rhs, in an
 * order shuffled once in Start. Entering the window plays and shows every clip in the current
 * group. Leaving stops and hides them, then moves to the next position in the shuffled order,
 * wrapping at the end. Other components read CurrentObject and OkayToComeOut to time their own
 * shots to the group on show.
 */
using UnityEngine;

public class AnimationSuperGroupCameraTrigger : MonoBehaviour {

    public CameraAngleUpdater angle;
    private int currentObject;
    /// <summary>
    /// This is the position in the shuffled order, not the group's index in objects.
    /// </summary>
    public int CurrentObject { get { return currentObject; } }
    public float lhs;
    public float rhs;
    private AnimGroupLoopActivator[] loops;
    public AnimGroupObjectsHelper[] objects;
    /// <summary>
    /// Public, but Start overwrites it with a shuffled 0..n-1 order.
    /// </summary>
    public int[] indices;

    public bool OkayToComeOut()
    {
        // Reports the okayForShot flag of the group currently in turn.
        return objects[indices[currentObject]].okayForShot;        
    }

    bool crossedLoopThresholdRL(float value)
    {
        return angle.yaw < value && angle.prevYaw >= value;
    }

    bool crossedLoopThresholdLR(float value)
    {
        return angle.yaw > value && angle.prevYaw <= value;
    }

    void activate()
    {
        // Only the first object of a group is checked. If it is null, the whole group is skipped,
        // though leaving the window still advances.
        if (objects[indices[currentObject]].groupObjects[0] == null)
            return;

        for (int i = 0; i < loops[indices[currentObject]].groupLoops.Length; ++i)
        {
            loops[indices[currentObject]].groupLoops[i].clip.play();
            loops[indices[currentObject]].groupLoops[i].rend.enabled = true;
        }

    }

    void deactivate()
    {
        if (objects[indices[currentObject]].groupObjects [0] == null)
        {
            currentObject = (currentObject + 1) % indices.Length;
            return;
        }

        for (int i = 0; i < loops[indices[currentObject]].groupLoops.Length; ++i)
        {
            loops[indices[currentObject]].groupLoops[i].clip.stop();
            loops[indices[currentObject]].groupLoops[i].rend.enabled = false;
        }
        // Wraps with the number of groups. With 4 groups, the fifth exit returns to the first
        // position in the same shuffled order.
        currentObject = (currentObject + 1) % indices.Length;
    }

    public void Start()
    {
        indices = new int[objects.Length];
        for (int ii = 0; ii < indices.Length; ++ii)
        {
            indices[ii] = ii;
        }

        for (int kk = 0; kk < indices.Length; ++kk)
        {
            // Range with integer bounds excludes the upper one, so pos falls in 0..n-2 and pos+1
            // is always a valid index. Each pass swaps one random adjacent pair, and this runs n
            // times. With a single group, pos and swapper are both 0 and the order stays [0].
            int pos = UnityEngine.Random.Range(0, indices.Length - 1);
            int swapper = (pos + 1) % indices.Length;
            int tmp = indices[swapper];
            indices[swapper] = indices[pos];
            indices[pos] = tmp;
        }
        

        loops = new AnimGroupLoopActivator[objects.Length];
        for (int i = 0; i < objects.Length; ++i)
        {
            loops[i] = new AnimGroupLoopActivator();
            // Builds an activator for every slot, but fills renderer and clip only for non-null
            // objects.
            loops[i].groupLoops = new AnimLoopActivator[objects[i].groupObjects.Length];
            for (int j = 0; j < objects[i].groupObjects.Length; ++j)
            {
                loops[i].groupLoops[j] = new AnimLoopActivator();
                if (objects[i].groupObjects[j] != null)
                {
                    loops[i].groupLoops[j].rend = objects[i].groupObjects[j].GetComponent<Renderer>();
                    loops[i].groupLoops[j].clip = objects[i].groupObjects[j].GetComponent<GAF.Core.GAFBakedMovieClip>();
                }
            }
        }
    }

    void Update()
    {

        // A zero yaw change is handled as rightward movement.
        if (angle.yaw - angle.prevYaw >= 0)
        {
            if (crossedLoopThresholdLR(lhs))
            {
                activate();
            }
            else if (crossedLoopThresholdLR(rhs))
            {
                deactivate();
            }
        }
        else
        {
            if (crossedLoopThresholdRL(rhs))
            {
                activate();
            }
            else if (crossedLoopThresholdRL(lhs))
            {
                deactivate();
            }
        }
    }
}
