/*
 * Shows a smoothed frame time and frame rate in a UI text every frame, after turning vsync off and
 * capping the frame rate at 60.
 */
using UnityEngine;
using UnityEngine.UI;

public class DrawFPS : MonoBehaviour
{
    public Text FPSText;

    float deltaTime = 0.0f;
    float msec;
    float fps;
    string text;

    void Start()
    {
        QualitySettings.vSyncCount = 0;
        Application.targetFrameRate = 60;
    }

    void Update()
    {
        // Each frame moves the running average 10% of the way toward the latest unscaled delta.
        deltaTime += (Time.unscaledDeltaTime - deltaTime) * 0.1f;
        msec = deltaTime * 1000.0f;
        fps = 1.0f / deltaTime;
        text = string.Format( "{0:0.0} ms ({1:0.} fps)", msec, fps );
        FPSText.text = text;
    }
}
