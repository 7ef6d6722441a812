/*
 * Fades every Graphic under this object in, holds it, fades it out, and then deactivates the
 * object. The Graphic list is taken once at Awake, so children added later are not faded.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

// The message slider: MoreItem fades it in, keeps it a moment, fades it out and switches it off.
public class CanvasAlphaAppearing : MonoBehaviour
{
    public float FadeTime;
    public float ShowTime;

    Graphic[] _graphics;

    void Awake()
    {
        if (FadeTime == 0)
            FadeTime = 0.5f;

        if (ShowTime == 0)
            ShowTime = 2;

        _graphics = GetComponentsInChildren<Graphic>();
    }

    public void MoreItem()
    {
        StartCoroutine(Appearing());
    }

    IEnumerator Appearing()
    {
        // With FadeTime 0.5 and 0.1-second frames, alpha steps 0, 0.2, 0.4, 0.6, 0.8. The loop
        // stops before reaching 1, so alpha is set to 1 afterwards.
        for (float t = 0; t < FadeTime; t += Time.deltaTime)
        {
            SetAlpha(t / FadeTime);
            yield return null;
        }
        SetAlpha(1);

        yield return new WaitForSeconds(ShowTime);

        for (float t = FadeTime; t > 0; t -= Time.deltaTime)
        {
            SetAlpha(t / FadeTime);
            yield return null;
        }
        SetAlpha(0);

        gameObject.SetActive(false);
    }

    void SetAlpha(float alpha)
    {
        foreach (Graphic graphic in _graphics)
        {
            Color color = graphic.color;
            color.a = alpha;
            graphic.color = color;
        }
    }
}
