/*
 * Fades a full-screen black sprite in and out through a small state machine that Update steps once
 * per frame. StartFadeIn and StartFadeOut only set a Set state. The next frame builds a Fade,
 * later frames advance it until it completes, and then the finish step notifies the SceneManager
 * and returns to None. With the default FadeIn mode and no fade object, Update does nothing until
 * one of the Start methods is called.
 */
using UnityEngine;

public class LoadManager : MonoBehaviour
{
    public const float FADE_TIME = 0.5f;

    public UISprite background;

    public SceneManager scene;

    // Fade.
    public Fade fade;

    // 状態.
    public Mode mode = Mode.FadeIn;

    void Update()
    {
        switch (mode)
        {
            case Mode.None: None(); break;
            case Mode.FadeInSet: FadeInSet(); break;
            case Mode.FadeIn: FadeIn(); break;
            case Mode.FinishFadeIn: FinishFadeIn(); break;
            case Mode.FadeOutSet: FadeOutSet(); break;
            case Mode.FadeOut: FadeOut(); break;
            case Mode.FinishFadeOut: FinishFadeOut(); break;
        }
    }

    // None.
    void None() { }

    // Fade in set.
    void FadeInSet()
    {
        background.enabled = true;

        fade = new Fade(background, FADE_TIME, new Color(0, 0, 0, 1), new Color(0, 0, 0, 0));

        mode = Mode.FadeIn;
    }

    // Fade in.
    void FadeIn()
    {
        if (fade != null)
        {
            if (fade.Update() == true)
            {
                mode = Mode.FinishFadeIn;

            }
        }
    }

    void FinishFadeIn()
    {

        // The sprite is disabled after fading in so the now transparent overlay stops drawing;
        // after a fade-out it stays enabled and opaque.
        background.enabled = false;


        scene.FinishFadeIn();

        mode = Mode.None;
    }

    // Fade out set.
    void FadeOutSet()
    {
        background.enabled = true;

        fade = new Fade(background, FADE_TIME, new Color(0, 0, 0, 0), new Color(0, 0, 0, 1));

        mode = Mode.FadeOut;
    }

    // Fade out.
    void FadeOut()
    {
        if (fade != null)
        {
            if (fade.Update() == true)
            {
                mode = Mode.FinishFadeOut;
            }
        }
    }

    // 終了
    void FinishFadeOut()
    {


        scene.FinishFadeOut();

        mode = Mode.None;
    }

    // Fade out.
    public void StartFadeOut()
    {
        mode = Mode.FadeOutSet;
    }

    // Fade in.
    public void StartFadeIn()
    {
        mode = Mode.FadeInSet;
    }

    // State.
    public enum Mode
    {
        None = 0,
        FadeInSet,
        FadeIn,
        FinishFadeIn,
        FadeOutSet,
        FadeOut,
        FinishFadeOut,
    }

    public class Fade
    {

        public UISprite sprite;

        public float time;

        public Color startColor;
        public Color endColor;

        public float startTime;
        public float progressTime;

        public Fade(UISprite sprite, float time, Color startColor, Color endColor)
        {

            this.sprite = sprite;

            this.time = time;

            this.startColor = startColor;
            this.endColor = endColor;

            this.sprite.color = this.startColor;

            // Elapsed time is measured in real time since startup, so fades still run while
            // Time.timeScale is zero.
            progressTime = Time.realtimeSinceStartup;
        }

        // Update.
        public bool Update()
        {
            // The lerp factor is elapsed time divided by duration, and Color.Lerp clamps it; for
            // example, 0.25 s into a 0.5 s fade-in the alpha is 0.5, and from 0.5 s on this
            // returns true.
            sprite.color = Color.Lerp(startColor, endColor, (Time.realtimeSinceStartup - progressTime) / time);

            if (time <= (Time.realtimeSinceStartup - progressTime))
                return true;

            return false;
        }

    }

}
