/*
 * Draws fadeTexture over the whole screen with a changing alpha in OnGUI. Awake resets
 * DiamondScript.count. Start runs a FadeInOut: alpha rises to maxAlpha, then falls to zero and
 * calls fadeCompleteDelegate. FadeIn, FadeOut and FadeInOut only set state, alpha and direction;
 * OnGUI does the rest each repaint.
 */
using UnityEngine;

public class CameraScript : MonoBehaviour {
    /// <summary>
    /// Called when a fade ends.
    /// </summary>
    public delegate void FadeCompleteDelegate();

    private enum FadeState {
        None,
        FadeIn,
        FadeOut,
        FadeInOut,
    };

    #region Fields (4) 
    private FadeState state;
    private float alpha;

    public Texture2D fadeTexture;
    public FadeCompleteDelegate fadeCompleteDelegate;
    public float fadeSpeed = 0.3f;
    public int depth = -1000;
    /// <summary>
    /// Top alpha. FadeIn finishes there, and FadeInOut turns back down there.
    /// </summary>
    public float maxAlpha = 0.5f;
    #endregion Fields 

    /// <summary>
    /// +1 raises alpha, -1 lowers it.
    /// </summary>
    private float fadeDir = -1.0f;

    #region Methods (6)

    private void Awake()
    {
        DiamondScript.count = 0;
    }

    private void Start()
    {
        Application.targetFrameRate = 0;
        FadeInOut();
    }

    private void Update()
    {
    }

    void OnGUI()
    {

        if (state == FadeState.None)
        {
            return;
        }

        // OnGUI runs for several events a frame; only the repaint draws and advances the fade.
        if (Event.current.type != EventType.Repaint)
        {
            return;
        }

        // Example: with fadeSpeed 0.3 and maxAlpha 0.5 each half takes about 1.67 s, so FadeInOut
        // lasts about 3.3 s.
        alpha += fadeDir * fadeSpeed * Time.deltaTime;
        alpha = Mathf.Clamp(alpha, 0.0f, maxAlpha);

        Color tmp = GUI.color;
        tmp.a = alpha;
        GUI.color = tmp;

        GUI.depth = depth;
        GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), fadeTexture);

        if (alpha >= maxAlpha)
        {
            if (state == FadeState.FadeIn)
            {
                state = FadeState.None;
                // Alpha returns to 0 on completion, and with state None the overlay stops drawing.
                alpha = 0;
                if (fadeCompleteDelegate != null)
                {
                    fadeCompleteDelegate();
                }
                return;
            }
            else if (state == FadeState.FadeInOut)
            {
                fadeDir = -1.0f;
            }
        }
        // The delegate is also called when alpha reaches zero, including the end of a FadeInOut and
        // a FadeOut, but not again after a FadeIn.
        if (alpha <= 0)
        {
            alpha = 0;
            state = FadeState.None;
            if (fadeCompleteDelegate != null)
            {
                fadeCompleteDelegate();
            }
        }
    }


    public void FadeIn()
    {
        state = FadeState.FadeIn;
        alpha = 0;
        fadeDir = 1.0f;
    }


    public void FadeOut()
    {
        state = FadeState.FadeOut;
        // Starts fully at maxAlpha and clears toward zero.
        alpha = maxAlpha;
        fadeDir = -1.0f;
    }


    public void FadeInOut()
    {
        // Calling any of these during a fade restarts from its own starting alpha.
        state = FadeState.FadeInOut;
        alpha = 0;
        fadeDir = 1.0f;
    }
    #endregion Methods 
}
