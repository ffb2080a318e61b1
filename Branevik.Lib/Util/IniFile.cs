/*
 * Reads and writes key=value lines grouped under [section] headers. Each call loads every line,
 * finds the key with FindKey, and a write rewrites the whole file.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace Branevik.Lib.Util
{
	/// <summary>
	/// A managed INI file with the calls of the Windows profile API. Every call reads the file and
	/// every write saves it, so nothing is cached. Section and key names ignore case.
	/// </summary>
	public class IniFile
	{
		public readonly string FileName;

		public IniFile(string fileName)
		{
			FileName = fileName;
		}

		public string GetPrivateProfileString(string section, string key, string defaultValue)
		{
			List<string> lines = ReadLines();
			int index = FindKey(lines, section, key);
			if(index < 0) return defaultValue;
			string line = lines[index];
			// The value is all text after the first '=', trimmed: "Dir = C:\x=1" gives "C:\x=1".
			return line.Substring(line.IndexOf('=') + 1).Trim();
		}

		/// <summary>
		/// A null value removes the key.
		/// </summary>
		public void WritePrivateProfileString(string section, string key, string value)
		{
			List<string> lines = ReadLines();
			int index = FindKey(lines, section, key);
			string line = key + "=" + value;
			// A null value with no existing key changes no line, but the file is still rewritten
			// below.
			if(index >= 0)
			{
				if(value == null) lines.RemoveAt(index);
				else lines[index] = line;
			}
			else if(value != null)
			{
				int sectionIndex = lines.FindIndex(l => IsSection(l, section));
				if(sectionIndex < 0)
				{
					lines.Add("[" + section + "]");
					lines.Add(line);
				}
				else
				{
					// The key goes after the section's last non-blank line. For [A], x=1, blank,
					// [B] it is inserted at index 2, before the blank.
					int end = sectionIndex + 1;
					while(end < lines.Count && !lines[end].TrimStart().StartsWith("[")) end++;
					while(end > sectionIndex + 1 && lines[end - 1].Trim().Length == 0) end--;
					lines.Insert(end, line);
				}
			}
			string dir = Path.GetDirectoryName(Path.GetFullPath(FileName));
			Directory.CreateDirectory(dir);
			File.WriteAllLines(FileName, lines.ToArray());
		}

		private List<string> ReadLines()
		{
			// A missing file reads as empty, so lookups return the default and the first write
			// creates the file.
			if(!File.Exists(FileName)) return new List<string>();
			return new List<string>(File.ReadAllLines(FileName));
		}

		private static bool IsSection(string line, string section)
		{
			string trimmed = line.Trim();
			return trimmed.StartsWith("[") && trimmed.EndsWith("]")
				&& string.Equals(trimmed.Substring(1, trimmed.Length - 2).Trim(), section, StringComparison.OrdinalIgnoreCase);
		}

		private static int FindKey(List<string> lines, string section, string key)
		{
			bool inSection = false;
			for(int i = 0; i < lines.Count; i++)
			{
				string trimmed = lines[i].Trim();
				if(trimmed.StartsWith("["))
				{
					// Each header starts or ends the matching section, so a section that appears
					// twice is searched both times.
					inSection = IsSection(trimmed, section);
				}
				else if(inSection)
				{
					int eq = trimmed.IndexOf('=');
					// eq > 0 skips lines without '=' and lines that start with it. The first
					// matching key wins.
					if(eq > 0 && string.Equals(trimmed.Substring(0, eq).Trim(), key, StringComparison.OrdinalIgnoreCase))
					{
						return i;
					}
				}
			}
			return -1;
		}
	}
}
