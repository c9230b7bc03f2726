using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

/// <summary>
/// Text split into scenes: a line "#N a0 a1 ..." opens scene N with its numeric arguments, and
/// the lines up to the next '#' line are its body; a body line that begins with '#' (a player's
/// name, a mail) is written with one '#' more. The popup texts (Resources/0.txt) and the
/// server's replies share this format. Arguments a scene does not have read as 0.
/// </summary>
public class TextFile
{
	string[] lines = new string[0];
	List<int> sceneLine = new List<int>();	// index of each scene's '#' line, in file order
	List<int> sceneId = new List<int>();
	List<long[]> sceneArgs = new List<long[]>();
	int nScene = -1;	// current scene (position in the lists)
	int nLine;			// next body line to read

	public TextFile()
	{
	}

	public TextFile(string text)
	{
		parse(text);
	}

	public void open(string name)
	{
		parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Resources", name + ".txt")));
	}

	void parse(string text)
	{
		lines = text.Replace("\r", "").Split('\n');
		if (text.EndsWith("\n"))
			Array.Resize(ref lines, lines.Length - 1);
		sceneLine.Clear();
		sceneId.Clear();
		sceneArgs.Clear();
		nScene = -1;
		for (int i = 0; i < lines.Length; i++) {
			if (lines[i].StartsWith("##")) {
				lines[i] = lines[i].Substring(1);
				continue;
			}
			if (!lines[i].StartsWith("#"))
				continue;
			string[] f = lines[i].Substring(1).Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
			long[] args = new long[f.Length - 1];
			for (int j = 0; j < args.Length; j++)
				args[j] = long.Parse(f[j + 1]);
			sceneLine.Add(i);
			sceneId.Add(int.Parse(f[0]));
			sceneArgs.Add(args);
		}
	}

	void select(int n)
	{
		nScene = n;
		nLine = sceneLine[n] + 1;
	}

	// End of the current scene's body.
	int bodyEnd()
	{
		return nScene + 1 < sceneLine.Count ? sceneLine[nScene + 1] : lines.Length;
	}

	/// <summary>Goes to scene n and rewinds to its first body line; false if there is none.</summary>
	public bool readScene(int n)
	{
		int i = sceneId.IndexOf(n);
		if (i < 0)
			return false;
		select(i);
		return true;
	}

	/// <summary>Goes to the scene after the current one in file order; false at the end.</summary>
	public bool readNextScene()
	{
		if (nScene + 1 >= sceneLine.Count)
			return false;
		select(nScene + 1);
		return true;
	}

	public long getLongArg(int i)
	{
		long[] args = sceneArgs[nScene];
		return i < args.Length ? args[i] : 0;
	}

	public int getIntArg(int i)
	{
		return (int)getLongArg(i);
	}

	/// <summary>The next body line of the current scene, or an empty string past its end.</summary>
	public string readNextLine()
	{
		if (nScene < 0 || nLine >= bodyEnd())
			return string.Empty;
		return lines[nLine++];
	}

	/// <summary>The rest of the current scene's body, lines joined with '\n', trailing empty lines dropped.</summary>
	public string readWholeSceneText()
	{
		if (nScene < 0)
			return string.Empty;
		int end = bodyEnd();
		string text = string.Join("\n", lines, nLine, end - nLine);
		nLine = end;
		return text.TrimEnd('\n');
	}

	/// <summary>The string as its UTF-8 bytes decode (an unpaired surrogate becomes U+FFFD).</summary>
	public static string getStringUTF8(string str)
	{
		return Encoding.UTF8.GetString(Encoding.UTF8.GetBytes(str));
	}

	/// <summary>Base64 of the UTF-8 bytes with '-' and '_' for '+' and '/', no '=' padding.</summary>
	public static string StringToBase64URLSafe(string str)
	{
		return Convert.ToBase64String(Encoding.UTF8.GetBytes(str)).TrimEnd('=').Replace('+', '-').Replace('/', '_');
	}
}
