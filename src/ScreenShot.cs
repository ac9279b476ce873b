using UnityEngine;

public class ScreenShot : MonoBehaviour
{
    public string Name;
    // Start is called before the first frame update
    void Start()
    {
        // Runs once at start; distinct Names keep captures from overwriting each other.
        ScreenCapture.CaptureScreenshot("D:\\Screens"+Name+".png");
    }

}
