/*
 * Grabs the whole screen into a texture once the frame has finished rendering. screenCapture keeps
 * the texture in memory. screenCapture2 also encodes it as PNG and writes it to a ScreenShot
 * folder under the data path, named by the current time.
 */
using UnityEngine;
using System.Collections;
using System.IO;

public class ScreenCapture : MonoBehaviour
{
	private Texture2D captureTexture;
	private float startTime = 0;
	private bool draw = false;
	/// <summary>
	/// Field initializers read the screen size once, when the component is created, so a later
	/// resolution change isn't reflected.
	/// </summary>
	private int height = Screen.height;
	private int width = Screen.width;
	private string saveDir = "ScreenShot";

    IEnumerator screenCapture()
    {
        // ReadPixels reads the current render target, so it waits until the frame is fully drawn.
        yield return new WaitForEndOfFrame();
        captureTexture = new Texture2D (width, height, TextureFormat.RGB24, true);
        captureTexture.ReadPixels (new Rect (0, 0, width, height), 0, 0, true);
        captureTexture.Apply ();
    }

    IEnumerator screenCapture2()
    {
        yield return new WaitForEndOfFrame ();
        captureTexture = new Texture2D (width, height, TextureFormat.RGB24, true);
        captureTexture.ReadPixels (new Rect (0, 0, width, height), 0, 0, true);
        captureTexture.Apply ();
        byte[] bytes = captureTexture.EncodeToPNG ();
        File.WriteAllBytes (getCaptureName(), bytes);
    }

    private string getCaptureName()
    {
        string dir = Application.dataPath + "/" + saveDir;
        if (!Directory.Exists (dir)) {
            Directory.CreateDirectory (dir);
        }
        // Names carry the time to the second, so two captures in the same second share a file and
        // the second overwrites the first.
        return string.Format ("{0}/capture_{1}.png", dir, System.DateTime.Now.ToString ("yyyy-MM-dd_HH-mm-ss"));
    }
}
