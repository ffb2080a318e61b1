using System;
using System.IO;

namespace Branevik.Lib.Util
{
	public static class IOUtility
	{
		/// <summary>
		/// prefix + a new unique part + "." + extension, for a file that does not exist yet.
		/// </summary>
		public static string CreateUniqueFilePath(string prefix, string extension)
		{
			string path;
			do
			{
				path = string.Format("{0}{1:N}.{2}", prefix, Guid.NewGuid(), extension);
			}
			while(File.Exists(path));
			return path;
		}
	}
}
