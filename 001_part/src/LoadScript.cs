using System;
using System.IO;

/// <summary>
/// A data table read from Resources/&lt;name&gt;.txt: one record a line, fields separated by tabs.
/// goOffset picks a record; each get reads its next field.
/// </summary>
public class LoadScript
{
	public int length;	// record count
	string[][] records;
	string[] record;
	int field;

	public LoadScript(string name)
	{
		string[] lines = File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "Resources", name + ".txt"));
		records = new string[lines.Length][];
		for (int i = 0; i < lines.Length; i++)
			records[i] = lines[i].Split('\t');
		length = records.Length;
	}

	public void goOffset(int i)
	{
		record = records[i];
		field = 0;
	}

	string next()
	{
		return record[field++];
	}

	/// <summary>The next field as a byte: -1 reads as 255.</summary>
	public byte getByte1()
	{
		return (byte)int.Parse(next());
	}

	public int getByte2()
	{
		return int.Parse(next());
	}

	public int getInt()
	{
		return int.Parse(next());
	}

	public string getVString()
	{
		return next();
	}

	public string getVstring()
	{
		return next();
	}

	public void close()
	{
		records = null;
		record = null;
	}
}
