/*
 * Renders a target camera into a fresh, downscaled texture by copying that camera's settings onto
 * this object's own camera for one manual render.
 */
using UnityEngine;

public class ScreenshotMaster : MonoBehaviour {

    public static ScreenshotMaster Instance;

    //screenshot part
    public RenderTexture RT;
    public float Scale = 0.25f;

    void Awake()
    {
        Instance = this;
    }

	void Start ()
    {
	
	}

    public RenderTexture Take(Camera targetCamera)
    {
        RT = null;

        if (targetCamera != null)
        {
            // At the default Scale of 0.25, a 1920x1080 screen gives a 480x270 texture with a
            // 24-bit depth buffer.
            RT = new RenderTexture((int)(Scale * Screen.width), (int)(Scale * Screen.height), 24);

            //copy camera properties
            camera.CopyFrom(targetCamera);
            camera.targetTexture = RT;

            //render to texture
            camera.Render();

            //restore camera properties
            camera.targetTexture = null;
        }

        return RT;
    }
}
