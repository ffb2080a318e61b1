using Branevik.Service1004mc.WebService;

namespace Branevik.Lib.Directories
{
	/// <summary>
	/// One multiple listing service provider of the service's directory, as the provider list
	/// shows it.
	/// </summary>
	public class MlsDirectoryItem
	{
		private readonly string mlsFullName;
		private readonly string mlsName;

		/// <summary>
		/// The name shown to the user.
		/// </summary>
		public string MlsFullName
		{
			get { return mlsFullName; }
		}

		/// <summary>
		/// The provider's name in the service's directory, which the report request names.
		/// </summary>
		public string MlsName
		{
			get { return mlsName; }
		}

		public MlsDirectoryItem(clsMlsDirectoryArrayItem directoryItem)
			: this(directoryItem.state, directoryItem.mls_full_name, directoryItem.mls_name, directoryItem.comments)
		{
		}

		/// <summary>
		/// The state and the comments belong to the directory's entry; the list needs neither.
		/// </summary>
		public MlsDirectoryItem(string state, string mlsFullName, string mlsName, string comments)
		{
			this.mlsFullName = mlsFullName ?? string.Empty;
			this.mlsName = mlsName ?? string.Empty;
		}

		public override string ToString()
		{
			return mlsFullName;
		}
	}
}
