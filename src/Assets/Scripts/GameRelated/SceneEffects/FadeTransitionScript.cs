/*
 * Fades a UITexture by tweening its alpha with iTween's ValueTo, which calls SetTextureAlpha on
 * each update. StartFadeOut goes from 0 to 1 and StartFadeIn from 1 to 0, both over the same
 * duration. When a tween finishes, the matching delegate is raised if one is attached.
 */
using UnityEngine;

public class FadeTransitionScript : MonoBehaviour
{
    public delegate void FadeTransitionEventHandler();
    public FadeTransitionEventHandler FadeOutCompleteComplete;
    public FadeTransitionEventHandler FadeInCompleteComplete;
	
    public UITexture texture;
    public float duration = 0.5f;


    void Awake()
    {

    }

    void Start()
    {

    }

    public void SetTextureAlpha(float alpha)
    {
        texture.alpha = alpha;
    }

    public void StartFadeOut()
    {
        // Alpha is forced to 0 first, so the fade always starts from fully transparent wherever an
        // earlier fade stopped.
        SetTextureAlpha(0);
        float fromVal = texture.alpha;
        float toVal = 1.0f;

        iTween.ValueTo(gameObject, iTween.Hash(
            "onupdate", "SetTextureAlpha",
            "onupdatetarget", gameObject,
            "from", fromVal,
            "to", toVal,
            "time", duration,
            "oncompletetarget", gameObject,
            "oncomplete", "FadeOutComplete"));
    }

    public void StartFadeIn()
    {
        // Alpha is forced to 1 first, so a fade-in always starts from fully covered.
        SetTextureAlpha(1);
        float fromVal = texture.alpha;
        float toVal = 0.0f;

        iTween.ValueTo(gameObject, iTween.Hash(
            "onupdate", "SetTextureAlpha",
            "onupdatetarget", gameObject,
            "from", fromVal,
            "to", toVal,
            "time", duration,
            "oncompletetarget", gameObject,
            "oncomplete", "FadeInComplete"));
    }


    /// <summary>
    /// iTween calls this method by name through the "oncomplete" option.
    /// </summary>
    protected void FadeOutComplete()
    {
        if(FadeOutCompleteComplete != null) FadeOutCompleteComplete();
    }

    protected void FadeInComplete()
    {
        if (FadeInCompleteComplete != null) FadeInCompleteComplete();
    }
}
