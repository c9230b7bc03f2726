/*
 * Reads and writes small values as characters in a text stream under
 * Application.persistentDataPath. open picks reader or writer mode, the read and write calls must
 * match that mode, and close shuts whichever stream bW marks.
 */
using System;
using System.IO;

using UnityEngine;


/**
 * ファイル入出力の機能を提供するクラスです。
 */
public class FileIO
{
	/**
	 * 入力ストリーム
	 */
	protected StreamReader	sr;

	/**
	 * 出力ストリーム
	 */
	protected StreamWriter	sw;
	private bool			bW;

	private char[]			buffer;



	/**
	 * コンストラクタ
	 */
	public FileIO()
	{
	}

	/**
	 * 指定されたファイルを開きます。
	 * 
	 * @param str オープンするファイル名
	 * @param bWrite 書き込みならTRUE
	 * @return 成否
	 */
	public bool open(string str, bool bWrite)
	{
		str = Application.persistentDataPath + "/" + str;
		if (bWrite == true)
		{
			sw = new StreamWriter(str);
			bW = true;
		}
		else
		{
			// A missing or unreadable file makes open return false instead of throwing; write mode
			// has no such catch.
			try
			{
				sr = new StreamReader(str);
			}
			catch (IOException)
			{
				return false;
			}

			bW = false;
		}
		
		return true;
	}
	
	/**
	 * ファイルを削除します。
	 * @param str 削除するファイル名
	 */
	public static void delete(string str)
	{
		System.IO.File.Delete(Application.persistentDataPath + "/" + str);
	}

	/**
	 * ストリームを閉じます。
	 */
	public void close()
	{
		try
		{
			if (bW == true)
			{
				sw.Close();
			}
			else
			{
				sr.Close();
			}
		}
		catch (Exception)
		{
		}
	}

	public bool readBool()
	{
		buffer = new char[1];
		try
		{
			sr.Read(buffer, 0, 1);
		}
		catch (IOException)
		{
		}
		// If the read fails, the new buffer stays zero, so the result is false.
		return buffer[0] == 1;
	}

	public void writeBool(bool n)
	{
		char d = (char) ((n)?1:0);
		try
		{
			sw.Write(d);
		}
		catch (IOException)
		{
		}
	}

	/**
	 * Integerユーティリティ(デシリアライズ): FileReader
	 * 
	 * @return int変数
	 */
	public int readInt()
	{
		int n = 0;
		buffer = new char[4];
		try
		{
			sr.Read(buffer, 0, 4);
		}
		catch (IOException)
		{
		}

		// Each char is masked to its low byte and the four are joined big-endian; writeInt(258)
		// stores chars 0,0,1,2, which read back as 1<<8 plus 2.
		n = ((int)buffer[0]&0xff) << 24;
		n += ((int)buffer[1]&0xff) << 16;
		n += ((int)buffer[2]&0xff) << 8;
		n += ((int)buffer[3]&0xff);
		return n;
	}

	/**
	 * Integerユーティリティ(シリアライズ): FileWriter
	 * 
	 * @param n int変数
	 */
	public void writeInt(int n)
	{
		buffer = new char[4];
		buffer[3] = (char) (n & 0xff);
		buffer[2] = (char) (n >> 8 & 0xff);
		buffer[1] = (char) (n >> 16 & 0xff);
		buffer[0] = (char) (n >> 24 & 0xff);
		try
		{
			sw.Write(buffer);
		}
		catch (IOException)
		{
		}
	}
}
