namespace Branevik.TraMap.Labels
{
	/// <summary>
	/// The flood figures the legend under the map shows. Two are equal when every figure is.
	/// </summary>
	public class LegendFloodZoneData
	{
		/// <summary>
		/// The figures in the order of the constructor's arguments.
		/// </summary>
		public readonly string[] Values;

		public LegendFloodZoneData(string communityName, string community, string sfha, string nearby, string zone,
			string mapNumber, string panelNumber, string panelDate, string fips, string censusTract, string longitude, string latitude)
		{
			Values = new[] { communityName, community, sfha, nearby, zone, mapNumber, panelNumber, panelDate, fips, censusTract, longitude, latitude };
		}

		public override bool Equals(object obj)
		{
			LegendFloodZoneData other = obj as LegendFloodZoneData;
			if(other == null) return false;
			for(int i = 0; i < Values.Length; i++)
			{
				if(Values[i] != other.Values[i]) return false;
			}
			return true;
		}

		public override int GetHashCode()
		{
			return string.Join("\n", Values).GetHashCode();
		}
	}
}
