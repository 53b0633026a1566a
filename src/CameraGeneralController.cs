// The camera settings that gun scripts read.
public class CameraGeneralController
{
	public static CameraGeneralController cgc = new CameraGeneralController();

	// While set, hits spawn no effect (the camera moves too fast to show them).
	public bool fastCamera = false;
}
