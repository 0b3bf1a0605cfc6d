/*
 * Declares the callback signatures used to pass a selected organism, an updated hosting
 * environment, a camera frame, or bound input and output values between components.
 */
namespace GALVENO {
    public delegate void SetSelectedItemDelegate(Interfaces.IOrganism organism);

    public delegate void UpdateDisplayDelegate(Interfaces.IHostingEnvironment hostingEnvironment);

    public delegate void UpdateCameraImage(string cameraName, System.Drawing.Bitmap cameraBitmap);

    public delegate void BoundOuptutDelegate(object sender, long outputValue, string bindingName, string compositeguid);

    public delegate void BoundInputDelegate(object sender, long inputValue);
}
