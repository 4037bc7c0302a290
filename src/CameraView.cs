/// <summary>
/// Declares the CameraView class, which has no members of its own.
/// </summary>
public class CameraView
{
}
