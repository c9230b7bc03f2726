/*
 * Holds a whole file in a byte buffer and serializes big-endian values into it at a moving cursor.
 * Writing starts at offset 4. close then stores a CRC-32 of the written bytes in the first four
 * bytes, scrambles the buffer and writes the used part out, replacing the file. Reading loads the
 * file and unscrambles it; open succeeds only when the first four bytes match the CRC of the rest.
 * SECURE_LEVEL is shared by all instances: above 0 it changes the CRC seed, and at 2 or more it
 * enables scrambling, so writer and reader need the same level.
 */
using System;
using System.Text;
using System.IO;
using System.Security.Cryptography;


using UnityEngine;

/**
 * 暗号化したファイル入出力の機能を提供するクラスです。
 * 
 * <br>
 * データはCRCを付加し、暗号化して保存されます。<br>
 */
public class FileIOEnc
{
	// 暗号化レベル
	public static int SECURE_LEVEL = 2;

	/**
	 * データ格納用バッファ
	 */
	private byte[] iobuffer;

	/**
	 * ファイル保存先ローカルデータ名
	 */
	private string strKey;

	/**
	 * ファイルのサイズ
	 */
	public int nFileSize;

	/**
	 * ファイルを移動するポインタ
	 */
	private int nPosition;

	//Filestreamでファイル操作を安定させます。
	private System.IO.FileStream	hFile;

	/**
	 * 暗号化キーデータ
	 */
	private byte[] _k;

	/**
	 * CRC用テーブル
	 */
	private uint[] crc_table;

	/**
	 * 書き込み状態保持
	 */
	private bool bWriteMode;

	/// <summary>
	/// Size of the write buffer, set by the one-argument constructor; writes past it throw because
	/// iobuffer is fixed at this length.
	/// </summary>
	public int RMS_MAX_SIZE = 4960;

	// 暗号化キー基準値
	private uint _h = 0xffffffff;

	// 暗号化キー基準値2
	private uint _o = 20120821;

	// FileIO処理用暗号乱数生成器
	private static System.Random rnd = new System.Random();
	// FileIO処理用暗号キー buffer
	private byte[] otp = new byte[256];

	/**
	 * コンストラクタ
	 * 
	 * @param nNewFileSize 読み書きサイズを指定
	 */
	public FileIOEnc( int nNewFileSize )
	{
		RMS_MAX_SIZE = nNewFileSize;
		_i();
	}
	public FileIOEnc()
	{
		_i();
	}

	/**
	 * 初期化 暗号化レベルを制御します
	 */
	public void _i()
	{
		// Level 0 keeps the standard CRC-32 start value; any higher level uses a different seed.
		if( SECURE_LEVEL > 0 )
		{	// lv1からセキュリティ施す
			_h = 1801680230;
		}
		else
		{
			_h = 0xffffffff;
		}
		_o = 20110420;
		// The key bytes are taken once per instance; later _i calls keep them.
		if (_k == null)
		{
			_k = System.Text.Encoding.Default.GetBytes("FILE_KEY_PLACEHOLDER");
		}
		

	}

	/**
	 * ローカルファイルの削除
	 * @param strFileName 対象ファイル名
	 */
	public static void delete( string strFileName )
	{
		System.IO.File.Delete(Application.persistentDataPath + "/" + strFileName);

	}

	/**
	 * 指定されたファイルを開きます。
	 * 
	 * @param strKey オープンするファイル名
	 * @param bWrite 書き込みならTRUE
	 * @return 成否
	 */
	public bool open( string strKey, bool bWrite )
	{
		strKey = Application.persistentDataPath + "/" + strKey;
		nPosition = 0;
		bWriteMode = bWrite;
		hFile = null;
		this.strKey = strKey;
		
		try
		{
			if( bWrite == true )
			{
				// バッファを確保し、先頭からの書き込み準備
				iobuffer = new byte[RMS_MAX_SIZE];
				// The first four bytes are reserved for the CRC that close fills in; nFileSize is
				// the room left for data.
				nPosition = 4;
				nFileSize = RMS_MAX_SIZE - nPosition;
			}
			else
			{
				try
				{
					// ファイルを開く
					hFile = new System.IO.FileStream(strKey, System.IO.FileMode.Open);

					// The file stays open in hFile until close, and its whole content is read into
					// the buffer.
					iobuffer = new byte[hFile.Length];
					hFile.Read(iobuffer, 0, iobuffer.Length);
				}
				catch (Exception)
				{
					return false;
				}

				// 先頭4バイトにCRC値を格納
				nFileSize = iobuffer.Length - 4;


				// ここで復号
				process_decoding(); 
				// CRC計算
				if( readInt() == crc(iobuffer, 4, iobuffer.Length - 4, _h))
				{
					// readInt took the stored CRC from offset 0 and moved the cursor to 4, so
					// later reads start at the first data byte.
					return true;
				}
				else
				{
					// A mismatch closes the handle; since bWriteMode is false, close only releases
					// the stream and the buffer.
					close();
					// ファイルが見つかりませんでした処理
					return false;
				}
			}
		}
		catch (Exception)
		{
			return false;
		}

		return true;
	}

	/**
	 * ストリームを閉じます。
	 */
	public void close()
	{
		try
		{
			if( bWriteMode == true )
			{
				// FileMode.Create replaces any old file. The CRC covers bytes 4 up to the cursor
				// and is stored at offset 0 before scrambling, so it is scrambled too.
				hFile = new System.IO.FileStream(strKey, System.IO.FileMode.Create);
				writeInt(iobuffer, 0, crc(iobuffer, 4, nPosition - 4, _h));
				// ここで暗号化
				process_encoding();
				// 書き込み
				hFile.Write(iobuffer,0,nPosition);
				hFile.Close();
				hFile = null;
				iobuffer = null;
			}
			if(hFile != null)
			{
				hFile.Close();
				hFile = null;
				iobuffer = null;
			}
		}
		catch (Exception)
		{
		}
	}

	// 復号処理
	private void process_decoding()
	{
		
		// giveway!
		if( SECURE_LEVEL < 2 )
		{
			return;
		}
		// Reseeding with the fixed _o yields the same 256-byte pad each time, which lets decoding
		// undo encoding.
		rnd = new System.Random((int) _o);
	    rnd.NextBytes(otp);

		int _k_length = _k.Length;
		int c = 0;
		// At each index, a running sum of key bytes picks a pad byte, which is subtracted mod 256.
		// The pad byte depends only on the position, so a file shorter than the encoded buffer
		// still decodes correctly.
		for(int i = 0; i < iobuffer.Length; i++)
		{
			byte d = iobuffer[i];
			c += _k[i % _k_length];
			d -= otp[c & 0xff];
			iobuffer[i] = d;
		}
	}

	// 暗号化処理
	private void process_encoding()
	{
		// giveway!
		if( SECURE_LEVEL < 2 )
		{
			return;
		}
		rnd = new System.Random((int) _o);
	    rnd.NextBytes(otp);
		int _k_length = _k.Length;
		int c = 0;
		for(int i = 0; i < iobuffer.Length; i++)
		{
			byte d = iobuffer[i];
			c += _k[i % _k_length];
			// The byte addition wraps mod 256 and mirrors the subtraction in process_decoding;
			// data 250 with pad 10 stores 4, and 4 minus 10 restores 250.
			d += otp[c & 0xff];
			iobuffer[i] = d;
		}
	}

	public bool readBool()
	{
		// Booleans take four bytes, matching writeBool; only a stored 1 reads as true.
		return (readInt() == 1);
	}

	/**
	 * バッファから1バイトを読み込んで返す
	 * 
	 * @return 読み込んだバイト
	 */
	public byte readByte()
	{
		int nRes = iobuffer[nPosition++];
		return (byte) nRes;
	}

	/**
	 * 4バイトを読み込んで返す
	 * 
	 * @return
	 */
	public int readInt()
	{
		int n = readInt(iobuffer, nPosition);
		nPosition += 4;
		return n;
	}

	/**
	 * 2バイトを読み込んで返す
	 * 
	 * @return
	 */
	public short readShort()
	{
		short n;
		// High byte first: bytes 0x12, 0x34 give 0x1234, the same order writeShort uses.
		n = (short) (iobuffer[nPosition++] << 8);
		n += (short) (iobuffer[nPosition++] & 0xff);
		return n;
	}
	/**
	 * 4バイトを読み込んで返す
	 * 
	 * @return
	 */
	public int readInt(byte[] buffer, int offset)
	{
		int n = 0;
		n = (buffer[offset] & 0xff) << 24;
		n += (buffer[offset + 1] & 0xff) << 16;
		n += (buffer[offset + 2] & 0xff) << 8;
		n += (buffer[offset + 3] & 0xff);
		return n;
	}

	/**
	 * 8バイトを読み込んで返す
	 * 
	 * @return
	 */
	public long readLong()
	{
		long l = 0;
		// Eight bytes are read big-endian with shifts from 56 down to 0, matching the
		// high-then-low pair of ints that writeLong writes.
		for (int j = 0, i = 56; j < 8; j++, i -= 8)
		{
			l |= (long) (iobuffer[nPosition++] & 0xff) << i;
		}
		return l;

	}

	/**
	 * int配列分だけiobufferから値を取得します。
	 * 
	 * @param array 格納するint配列
	 */
	public void readIntArray(int[] array)
	{
		for (int i = 0; i < array.Length; i++)
		{
			array[i] = readInt();
		}
	}

	/**
	 * short配列分だけiobufferから値を取得します。
	 * 
	 * @param array 格納するshort配列
	 */
	public void readShortArray(short[] array)
	{
		for (int i = 0; i < array.Length; i++)
		{
			array[i] = readShort();
		}
	}

	/**
	 * byte配列分だけiobufferから値を取得します。
	 * 
	 * @param buffer 格納するbyte配列
	 */
	public void readByteArray(byte[] buffer)
	{
		System.Array.Copy(iobuffer, nPosition, buffer, 0, buffer.Length);
		nPosition += buffer.Length;
	}
	/**
	 * バッファから文字列を読みだす
	 * 
	 * @param nSize 読みだすサイズ
	 * @return 読んだ文字列
	 */
	public string readString(int nSize)
	{
		byte[] buffer = new byte[nSize];
		readByteArray(buffer);
		return System.Text.Encoding.Default.GetString(buffer);
	}

	/************************************************/
	/**
	 * バッファにデータ書き込み
	 * 
	 * @param b 値
	 */
	public void writeBool(bool b) {
		writeInt((b)?1:0);
	}

	public void writeByte(byte c)
	{
		iobuffer[nPosition++] = c;
	}

	/**
	 * 2バイト書き込む
	 */
	public void writeShort(short c)
	{
		iobuffer[nPosition++] = (byte)((c >> 8) & 0xff);
		iobuffer[nPosition++] = (byte)((c) & 0xff);
	}

	/**
	 * 4バイト書き込む
	 */
	public void writeInt(int n)
	{
		writeInt(iobuffer, nPosition, n);
		nPosition+=4;
	}

	/**
	 * 4バイト書き込む
	 */
	public void writeInt(byte[] buffer, int offset, int n)
	{
		buffer[offset + 3] = (byte)((n) & 0xff);
		buffer[offset + 2] = (byte)((n >> 8) & 0xff);
		buffer[offset + 1] = (byte)((n >> 16) & 0xff);
		buffer[offset] = (byte)((n >> 24) & 0xff);
	}

	public void writeLong(long l)
	{
		writeInt((int) ((l >> 32) & 0xffffffffL));
		writeInt((int) ((l) & 0xffffffffL));
	}

	/**
	 * データ配列をiobufferへ格納します
	 * 
	 * @param array 格納データ
	 */
	public void writeIntArray(int[] array)
	{
		for (int i = 0; i < array.Length; i++)
		{
			writeInt(array[i]);
		}
	}

	/**
	 * データ配列をiobufferへ格納します
	 * 
	 * @param array 格納データ
	 */
	public void writeShortArray(short[] array)
	{
		for (int i = 0; i < array.Length; i++)
		{
			writeShort(array[i]);
		}
	}

	/**
	 * データ配列をiobufferへ格納します
	 * 
	 * @param buffer 格納データ
	 */
	public void writeByteArray(byte[] buffer)
	{
		System.Array.Copy(buffer, 0, iobuffer, nPosition, buffer.Length);
		nPosition += buffer.Length;
	}

	/**
	 * 文字列を書き出す
	 * 
	 * @param strData 文字列
	 */
	public void writeString(string strData, int nMAX)
	{
		// The field is always nMAX bytes: longer text is cut and shorter text is zero-padded, so
		// readString must be given the same size.
		byte[] buffer = new byte[nMAX];
		
		byte[] src = System.Text.Encoding.Default.GetBytes(strData);
		System.Array.Copy(src, 0, buffer, 0, Math.Min(src.Length, nMAX));

		writeByteArray(buffer);
	}
	
	/*
	 * CRC関連
	 */

	//CRCテーブル作成
	protected void make_crc_table()
	{
		uint c;

		crc_table = new uint[256];
		// Standard reflected CRC-32 table with polynomial 0xEDB88320, built lazily on the first
		// update_crc call.
		for (uint n = 0; n < 256; n++)
		{
			c = (uint) n;
			for (uint k = 0; k < 8; k++)
			{
				if ((c & 1) == 1)
				{
					c = (uint) (0xedb88320 ^ (c >> 1));
				}
				else
				{
					c = c >> 1;
				}
			}
			crc_table[n] = c;
		}
	}

	//計算
	protected uint update_crc(uint crc, byte[] buf, int start, int len)
	{
		uint c = crc;
		
		if (crc_table == null)
		{
			make_crc_table();
		}

		for (uint n = 0; n < len; n++)
		{
			c = (uint) (crc_table[(c ^ buf[n + start]) & 0xff] ^ (c >> 8));
		}
		return c;
	}

	/**
	 * CRC計算
	 * @param buf 配列
	 * @param start 開始位置
	 * @param len 長さ
	 * @param preKey 暗号化キー
	 * @return CRC値
	 */
	protected int crc(byte[] buf, int start, int len, uint preKey)
	{
		// XOR with -1 inverts every bit; with seed 0xffffffff and no data, the result is 0.
		return ((int) update_crc(preKey, buf, start, len)) ^ - 1;
	}
}
