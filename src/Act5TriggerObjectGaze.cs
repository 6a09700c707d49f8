/*
 * Caches the Animator on the first child at Start and enables it when TriggerChildAnimator runs.
 */
using UnityEngine;

public class Act5TriggerObjectGaze : MonoBehaviour {
    private Animator childAnim;

    // Use this for initialization
    void Start () {
        childAnim = transform.GetChild(0).GetComponent<Animator>();
    }

    void TriggerChildAnimator()
    {
        childAnim.enabled = true;
    }

}
