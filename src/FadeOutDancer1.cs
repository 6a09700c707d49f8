/*
 * Holds two private entry points for dancer1's DancerFade. One starts FadeOut(1.0, 0.1); the other
 * shows its Renderer for any positive int and hides it otherwise.
 */
using UnityEngine;
using MovementEffects;

public class FadeOutDancer1 : MonoBehaviour
{
    public DancerFade dancer1Fade;
	
    private void FadeDancer1 ()
    {
        dancer1Fade.FadeOut(1.0f, 0.1f);
    }

    private void SetDancer1Renderer (int val)
    {
        dancer1Fade.GetComponent<Renderer>().enabled = val > 0 ? true : false;
    }
}
