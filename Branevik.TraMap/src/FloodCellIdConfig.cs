namespace Branevik.TraMap
{
	/// <summary>
	/// Where the post step writes each value in the report: the form, the cell id of each flood
	/// value and the image id of the map. Read from FloodCellIds.xml beside the program.
	/// </summary>
	public class FloodCellIdConfig
	{
		public string Form;
		public string CommunityName;
		public string Community;
		public string CensusTract;
		public string Zone;
		public string Sfha;
		public string MapNumber;
		public string PanelNumber;
		public string PanelDate;
		public string Zip;
		public string Longitude;
		public string Latitude;
		public string FloodMap;
	}
}
