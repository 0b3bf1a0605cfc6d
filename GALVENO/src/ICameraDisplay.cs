using System.Drawing;

namespace GALVENO
{
    /// <summary>
    /// Passes a named camera image on to a display.
    /// </summary>
    /// <param name="cameraName">Name of the camera the image came from</param>
    /// <param name="cameraBitmap">The camera image</param>
    public delegate void UpdateCameraImage(string cameraName, Bitmap cameraBitmap);
}

namespace GALVENO.Interfaces
{
    public interface ICameraDisplay
    {    
        void UpdateCamera(string cameraName, Bitmap cameraBitmap);
    }
}
