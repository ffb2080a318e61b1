// Stand-in for the report host's automation API (not the real host).
namespace Branevik.Lib.Tra.TraOleNet
{
	/// <summary>
	/// The host's map from field ids to the cells of a report type. The stand-in's report file keys
	/// its cells by the field ids themselves, so there is nothing to look up.
	/// </summary>
	public class MapFileManager
	{
		public MapFileManager(TraConfig config, string reportType)
		{
		}
	}
}
