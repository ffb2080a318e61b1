namespace Branevik.TraMap
{
	/// <summary>
	/// The map as the service draws it for labelling (the draft), and the scale from that draft to
	/// the image that is saved or posted.
	/// </summary>
	public class MapDimConfig
	{
		public readonly int MapWidth = 480;
		public readonly int MapHeight = 360;
		public readonly double Zoom = 1.0;
		public readonly float DraftToFinalScale = 1.5f;
	}
}
