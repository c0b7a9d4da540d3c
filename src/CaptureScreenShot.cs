using UnityEngine;

public class CaptureScreenShot : MonoBehaviour
{
    int i;

    // Update is called once per frame
    void Update()
    {
        // GetKey is true on every frame the key is held, so holding C saves several numbered
        // files.
        if (Input.GetKey(KeyCode.C))
        {
            ScreenCapture.CaptureScreenshot("Demo" + i + ".png");
            i++;
        }
    }
}
