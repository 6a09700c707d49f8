/*
 * Shows the child Images as a shuffled slideshow. Awake gathers them and randomises their order,
 * StartSequence fades in the first, and ImageSequence then fades each next image over the previous
 * one every imageDisplayTime seconds, wrapping past the end. After maxImagesToView images it calls
 * IntroSequenceHandler.instance.StopWarmWelcome, which in turn stops these coroutines.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class WarmWelcomeController : MonoBehaviour {

    public Image[] warmWelcomeImages;

    List<int> imageDisplayOrder;
    int currentImageIndex;
    float currentImageTimeDisplayed;
    bool sequenceStarted = false;

    public int maxImagesToView = 4;
    int totalImagesViewed = 0;
    public float imageDisplayTime = 6f;
    public float imageFadeTime = 0.25f;


    void Awake()
    {
        // Replaces any Inspector-assigned array with the Images on this object and its children.
        // At least one is needed, because InitiateSequence reads order slot 0.
        warmWelcomeImages = GetComponentsInChildren<Image>();
        imageDisplayOrder = new List<int>();
        PopulateDisplayOrderList();
    }


    public void StartSequence()
    {
        gameObject.SetActive(true);
        StartCoroutine(InitiateSequence());
    }


    public void StopSequence()
    {
        StopAllCoroutines();
    }


    IEnumerator InitiateSequence()
    {
        yield return StartCoroutine(FadeIn(warmWelcomeImages[imageDisplayOrder[0]]));
        sequenceStarted = true;
        yield return StartCoroutine(ImageSequence());
    }


    IEnumerator ImageSequence()
    {
        while (sequenceStarted)
        {
            if (currentImageTimeDisplayed >= imageDisplayTime)
            {
                // With the defaults of 4 and 6 s, the first image shows, images change at about 6,
                // 12 and 18 s, and at about 24 s the count reaches 4 and the slideshow ends. Fade
                // time adds to this, because the timer restarts after each fade.
                if (++totalImagesViewed >= maxImagesToView)
                {
                    IntroSequenceHandler.instance.StopWarmWelcome();   
                    yield break;
                }

                if (++currentImageIndex >= imageDisplayOrder.Count)     // if we've displayed all images, revert back to first
                    currentImageIndex = 0;


                warmWelcomeImages[imageDisplayOrder[currentImageIndex]].transform.SetAsLastSibling();

                yield return StartCoroutine(FadeIn(warmWelcomeImages[imageDisplayOrder[currentImageIndex]]));

                // The previous slot wraps to the last entry when the current one is 0; it is
                // cleared only after the new image has fully covered it.
                int disableImageAtIdex = currentImageIndex > 0 ? currentImageIndex - 1 : imageDisplayOrder.Count - 1;
                Image disableImage = warmWelcomeImages[imageDisplayOrder[disableImageAtIdex]];

                disableImage.color = Color.clear;
                disableImage.enabled = false;
                currentImageTimeDisplayed = 0;
            }
            currentImageTimeDisplayed += Time.deltaTime;
            yield return null;
        }
    }


    IEnumerator FadeIn(Image img)
    {
        img.enabled = true;
        float startAlpha = 0;
        float endAplpha = 1;

        img.color = Color.white;

        for (float i = 0; i < imageFadeTime; i += Time.deltaTime)
        {
            float t = i / imageFadeTime;
            float newAlpha = Mathf.Lerp(startAlpha, endAplpha, t);
            Color temp = img.color;
            temp.a = newAlpha;
            img.color = temp;
            yield return null;
        }
        img.color = Color.white;
    }


    /// <summary>
    /// Mirrors FadeIn and ends with the image cleared and disabled.
    /// </summary>
    IEnumerator FadeOut (Image img)
    {
        float startAlpha = 1;
        float endAplpha = 0;

        img.color = Color.white;

        for (float i = 0; i < imageFadeTime; i += Time.deltaTime)
        {
            float t = i / imageFadeTime;
            float newAlpha = Mathf.Lerp(startAlpha, endAplpha, t);
            Color temp = img.color;
            temp.a = newAlpha;
            img.color = temp;
            yield return null;
        }
        img.color = Color.clear;
        img.enabled = false;
    }


    void PopulateDisplayOrderList ()
    {
        for (int i = 0; i < warmWelcomeImages.Length; i++)
        {
            imageDisplayOrder.Add(i);
        }

        // This is a Fisher–Yates shuffle: Random.Range's int upper bound is exclusive, so each
        // slot swaps with itself or with a later slot.
        for (int i = 0; i < warmWelcomeImages.Length; i++)
        {
            int temp = imageDisplayOrder[i];
            int randomIndex = Random.Range(i, warmWelcomeImages.Length);
            imageDisplayOrder[i] = imageDisplayOrder[randomIndex];
            imageDisplayOrder[randomIndex] = temp;
        }
    }
}
