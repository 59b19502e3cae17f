using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// The progress file: one line per unlocked level, line N holding the stars saved for level N. A
/// missing file reads as level 1 with 0 stars.
/// </summary>
[Serializable]
public class ReadWriteFile
{
	private static string FilePath()
	{
		return Path.Combine(Application.persistentDataPath, "LevelsData.txt");
	}

	// The file's lines, with "0" added up to lineNumber where they are missing.
	private static List<string> ReadLines(int lineNumber)
	{
		List<string> lines = File.Exists(FilePath()) ? new List<string>(File.ReadAllLines(FilePath())) : new List<string> { "0" };
		while (lines.Count < lineNumber) lines.Add("0");
		return lines;
	}

	public static int GetTextOfLineNumber(int lineNumber)
	{
		int stars;
		int.TryParse(ReadLines(lineNumber)[lineNumber - 1], out stars);
		return stars;
	}

	public static void AddOneToLineNumber(int lineNumber)
	{
		List<string> lines = ReadLines(lineNumber);
		lines[lineNumber - 1] = (GetTextOfLineNumber(lineNumber) + 1).ToString();
		File.WriteAllLines(FilePath(), lines);
	}

	public static void NewlyUnlockedLineNumber(int lineNumber)
	{
		File.WriteAllLines(FilePath(), ReadLines(lineNumber));
	}
}
