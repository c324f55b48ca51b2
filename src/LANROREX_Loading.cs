/*
 * Sets 60 fps with vsync on except in the macOS editor, where vsync is off, then loads the main
 * scene asynchronously.
 */
using UnityEngine;

public class LANROREX_Loading : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        if (Application.platform != RuntimePlatform.OSXEditor)
        {
            Application.targetFrameRate = 60;
            QualitySettings.vSyncCount = 1;//use the vsynch
        }
        else
        {
            QualitySettings.vSyncCount = 0;
        }

        Application.LoadLevelAsync(LANROREX_DataStatic.sMainSceneName);

    }
}
