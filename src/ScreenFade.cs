/*
 * Draws a full-screen black overlay whose alpha ramps over four seconds: from clear to black after
 * FadeIn, and from black to clear after FadeOut. Both the ramp and the drawing stop while the
 * Pause component on this object reports a pause.
 */
using UnityEngine;

public class ScreenFade : MonoBehaviour
{
    Texture2D fullTexture = null;
    Color colorBlack = Color.black;

    bool isFading = false;

    int fadeMode = 0;

    void Start()
    {
        Texture2D tex = new Texture2D(1, 1);
        tex.filterMode = FilterMode.Point;
        // The pixel stays opaque black, and visible opacity comes only from GUI.color, whose alpha
        // is reset to 0 just after.
        tex.SetPixel(0, 0, colorBlack);
        tex.Apply();
        fullTexture = tex;
        colorBlack.a = 0;
    }

    void Update()
    {
        if (!GetComponent<Pause>().isPause && fadeMode == 1 && colorBlack.a < 1)
        {
            // At 0.25 per second a full fade takes 4 seconds, and the last frame can push alpha
            // slightly past 1.
            colorBlack.a += 1 * Time.deltaTime * 0.25f;
        }

        if (!GetComponent<Pause>().isPause && fadeMode == 2 && colorBlack.a > 0)
        {
            colorBlack.a -= 1 * Time.deltaTime * 0.25f;
        }
    }


    void OnGUI()
    {
        if (!GetComponent<Pause>().isPause)
        {
            GUI.color = colorBlack;
            GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), fullTexture, ScaleMode.StretchToFill, true);
        }
    }

    public void FadeIn()
    {
        colorBlack.a = 0;
        fadeMode = 1;
    }

    public void FadeOut()
    {
        // Starts fully black and ramps down, the reverse of FadeIn.
        colorBlack.a = 1;
        fadeMode = 2;
    }
}
