using System;
using System.IO;
using System.Text; // 파일 입출력을 위한 라이브러리
using UnityEngine;

// 기기 내 레코드 저장소(RMS)를 대체할 클래스의 정의 부분
public class RMS
{
	private byte[] _k; // 암호화의 재료 역할을 하는 바이트 배열
	public int nFileSize;
	FileStream hFile;
	int nPosition;
	bool bWriteMode;
	byte[] iobuffer = null;
	string strKey;
	public int RMS_MAX_SIZE = 4960;

	byte[] otp = new byte[256];	// 바이트의 수가 256인 바이트 배열을 선언

	uint _h = 0xffffffff;	// 무결성 검증 시 사용하는 수치
	uint _o = 20120821; // 암호화/복호화 시 사용하는 수치
	
	public RMS(int nNewFileSize)
	{
		RMS_MAX_SIZE = nNewFileSize;
		_i ();
	}
	public RMS()
	{
		_i ();
	}

	// _i 함수: 값 초기 설정 및 파일 입출력 시 바이트 암호화 설정
	public void _i ()
	{
		if (SECURE_LEVEL > 0)
		{
			_h = 1801680230; // _h 값을 1801680230으로 설정
		}
		else
			_h = 0xffffffff;

		_o = 20110420;
		if (_k == null)
		{
			string str = "RMS_KEY_PLACEHOLDER"; // 암호화 키 문자열
			_k = Encoding.Default.GetBytes(str);
		}
	}


	public static int SECURE_LEVEL = 2;
	public const int OPEN_ERROR = -1;
	public const int CLOSE_ERROR = -2;
	public const int ERROR_DATA = -10;

	public static string strDataPath = string.Empty;
	
	private static System.Random rnd = new System.Random();


	public static void delete(string strFileName)
	{
		if (strDataPath.Length < 5)
			strDataPath = Application.persistentDataPath;
		File.Delete(strDataPath + "/" + strFileName);
	}
	

	/*
	
	open함수는 파일을 여는 함수이다. 매개변수는 strKey과 bWrite이며, strKey는 파일이름, bWrite은 쓰기 여부이다. 반환값은 파일이 문제없이 열렸다면 true를, 문제가 발생했다면 false를 반환한다.

	string strKey: 파일 이름
	bool bWrite: 쓰기 여부

	매개변수: string strKey, bool bWrite; 반환값: bool;

	*/
	public bool open(string strKey, bool bWrite)
	{
		// 파일이 조작될 경로 지정
		if (strDataPath.Length < 5)
			strDataPath = Application.persistentDataPath;

		// 선택된 경로 뒤쪽에 파일이 열릴 수 있도록 Key값을 지정
		strKey = strDataPath + "/" + strKey;

		nPosition = 0;
		bWriteMode = bWrite;
		hFile = null;
		this.strKey = strKey;

		try
		{
			if (bWrite)  // 파일 쓰기
			{
				// 파일 입출력 시 바이트 배열을 생성함
				iobuffer = new byte[RMS_MAX_SIZE];

				// 파일 입출력 시 위치 지정 및 파일 크기 설정
				nPosition = 4;
				nFileSize = RMS_MAX_SIZE - nPosition;
			}
			else // 파일 읽기
			{
				try
				{
					// 존재하는 해당 Key값의 경로를 지정 후 파일 열기
					hFile = new FileStream(strKey, FileMode.Open);
					// 파일 입출력 시 열린 파일의 길이만큼 바이트 배열을 생성함
					iobuffer = new byte[hFile.Length];

					hFile.Read(iobuffer, 0, iobuffer.Length); // 파일 내용 전체를 iobuffer 바이트 배열로 읽음
				}
				catch (Exception)
				{ return false; }
				nFileSize = iobuffer.Length - 4;
				d();
				// 파일을 읽어왔을 때 무결성 검증 절차를 거쳐 문제가 없다면 읽기 성공, 그렇지 않으면 읽기 실패로 처리함
				if (readInt() == def.crc(iobuffer, 4, iobuffer.Length - 4, _h))
					return true;

				close(); // 파일 닫기
				return false;
			}
		}
		catch(Exception)
		{
			return false;
		}
		return true;
	}


	/*

	특정 파일을 닫는 함수

	매개변수: 없음; 반환값: 없음;

	*/
	public void close()
	{
		try
		{
			if (bWriteMode)
			{
				// 생성된 경로 뒤에 해당 Key값을 붙여 파일을 생성 및 열기
				hFile = new FileStream(strKey, FileMode.Create);
				// 입출력 생성 후 데이터가 있다면 쓰기
				writeInt(iobuffer, 0, def.crc(iobuffer, 4, nPosition - 4, _h));
				e();
				hFile.Write(iobuffer, 0, nPosition);
				hFile.Close();
				hFile = null;
				// 입출력 버퍼 초기화
				iobuffer = null;
			}
			
			// 데이터가 있다면 닫고 초기화
			if (hFile != null)
			{
				hFile.Close();
				hFile = null;
				iobuffer = null;
			}
		}
		catch(Exception) {}
	}


	/*

	파일을 읽었을 때 바이트 복호화를 처리하는 함수

	매개변수: 없음; 반환값: 없음;

	*/
	private void d()
	{
		if (SECURE_LEVEL < 2) // RMS의 보안 레벨 체크(2 이상 체크)
			return;
		
		rnd = new System.Random((int)_o);
		rnd.NextBytes(otp);
		
		int a = _k.Length; // 변수 a에 바이트 배열의 속성(length)을 대입
		int n = 0; 
		for (int i = 0; i < iobuffer.Length; i++)
		{
			byte b = iobuffer[i];
			n += _k[i % a];
			b -= otp[n & 0xff];
			iobuffer[i] = b;
		}
	}


	/*

	파일에 쓰기 전에 바이트 암호화를 처리하는 함수

	매개변수: 없음; 반환값: 없음;

	*/
	private void e()
	{
		if (SECURE_LEVEL < 2) // RMS의 보안 레벨 체크(2 이상 체크)
			return;
		
		rnd = new System.Random((int)_o);
		rnd.NextBytes(otp);
		
		int a = _k.Length; // 변수 a에 바이트 배열의 속성(length)을 대입
		int n = 0;
		for (int i = 0; i < iobuffer.Length; i++)
		{
			byte b = iobuffer[i];
			n += _k[i % a];
			b += otp[n & 0xff];
			iobuffer[i] = b;
		}
	}


	/*

	파일을 읽을 때 4바이트 int 값을 읽어 1이면 true로 판단함

	매개변수: 없음; 반환값: bool

	*/
	public bool readBool()
	{
		return readInt() == 1;
	}


	/*

	파일을 읽을 때 1바이트 크기의 데이터를 읽어옴

	매개변수: 없음; 반환값: byte iobuffer[nPosition++]: 1바이트 데이터의 값

	*/
	public byte readByte()
	{
		return iobuffer[nPosition++];
	}


	/*

	파일을 읽을 때 4바이트 크기의 int 타입 데이터를 읽어옴

	매개변수: 없음; 반환값: n: 검출된 4바이트 int 값

	*/
	public int readInt()
	{
		int n = readInt(iobuffer, nPosition);
		nPosition += 4;
		return n;
	}


	/*

	파일을 읽을 때 2바이트 크기의 short 타입 데이터를 읽어옴

	매개변수: 없음; 반환값: n: 검출된 2바이트 short 값

	*/
	public short readShort()
	{
		short n = (short) (iobuffer[nPosition++] << 8);
		n += (short)(iobuffer[nPosition++] & 0xff);
		return n;
	}


	/*

	파일을 읽을 때 읽은 위치를 검출하고 버퍼에서 int 값을 반환

	byte[] buffer: (현재 입출력을 진행중인) 바이트 배열 iobuffer
	int offset: '현재 위치'라는 뜻으로 읽은 위치

	매개변수: byte[] buffer; int offset 반환값: int n: readInt 메서드에서 반환된 값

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


	/*

	파일을 읽을 때 지정된 위치의 8바이트 데이터를 long 형으로 읽어온다.

	매개변수: 없음; 반환값: long n: 검출된 8바이트 long 값

	*/
	public long readLong()
	{
		long l = 0;
		for (int i = 0, s = 56; i < 8; i++, s -= 8)
		{
			l |= (long)(iobuffer[nPosition++] & 0xff) << (s & 0x3f);
		}
		return l;
	}


	/*

	파일을 읽을 때 int 배열 값을 읽어옴

	int[] array: 읽는데 사용할 int 배열 값

	매개변수: int[] array; 반환값: 없음;

	*/
	public void readIntArray(int[] array)
	{
		for (int i = 0; i < array.Length; i++)
			array[i] = readInt();
	}


	/*

	파일을 읽을 때 short 배열 값을 읽어옴

	short[] array: 읽는데 사용할 short 배열 값

	매개변수: short[] array; 반환값: 없음;

	*/
	public void readShortArray(short[] array)
	{
		for (int i = 0; i < array.Length; i++)
			array[i] = readShort();
	}


	/*

	파일을 읽을 때 바이트 값으로 판독함

	byte[] buffer: 읽는데 사용할 1바이트 바이트버퍼

	매개변수: byte[] buffer; 반환값: 없음;

	*/
	public void readByteArray(byte[] buffer)
	{
		// 입출력 버퍼의 현재 위치로부터 지정된 길이만큼 데이터를 복사함
		Array.Copy(iobuffer, nPosition, buffer, 0, buffer.Length);
		nPosition += buffer.Length;
	}


	/*

	파일을 읽을 때 문자열 값을 읽어옴

	int nSize: 문자열 바이트 길이

	매개변수: int nSize; 반환값: string Encoding.Default.GetString(a): 디코딩된 문자열 바이트 값 (decode)

	*/
	public string readString(int nSize)
	{
		byte[] a = new byte[nSize];
		readByteArray(a);
		return Encoding.Default.GetString(a);
	}


	/*

	파일을 읽을 때 바이트 길이가 일정하지 않은(유동적인) 문자열 값을 읽어옴

	매개변수: 없음; 반환값: 없음;

	*/
	public string readVarString()
	{
		int length = readInt();
		if (length == 0)
			return null;

		byte[] data = new byte[length];
		readByteArray(data);
		return Encoding.Default.GetString(data).Trim();
	}


	/*

	파일을 읽을 때 바이트 길이가 일정하지 않은(유동적인) UTF8 문자열 값을 읽어옴

	매개변수: 없음; 반환값: 없음;

	*/
	public string readUTF8VarString()
	{
		int length = readInt();
		if (length == 0)
			return null;

		byte[] data = new byte[length];
		readByteArray(data);
		return Encoding.UTF8.GetString(data).Trim();
	}


	/*

	파일에 bool 값을 4바이트 int 값(1 또는 0)으로 기록함

	bool b: 기록할 데이터

	매개변수: bool b; 반환값: 없음;

	*/
	public void writeBool(bool b)
	{
		writeInt(b ? 1 : 0);
	}


	/*

	파일에 1바이트 크기의 데이터를 기록함

	byte c: 기록할 데이터

	매개변수: byte c 반환값: 없음;

	*/
	public void writeByte(byte c)
	{
		iobuffer[nPosition++] = c;
	}


	/*

	파일에 4바이트 크기의 int 타입 데이터를 기록함

	int n 기록할 데이터

	매개변수: int n; 반환값: 없음;

	*/
	public void writeInt(int n)
	{
		writeInt(iobuffer, nPosition, n);
		nPosition += 4;
	}


	/*

	파일에 2바이트 크기의 short 타입 데이터를 기록함

	short c: 기록할 데이터

	매개변수: short c; 반환값: 없음;

	*/
	public void writeShort(short c)
	{
		iobuffer[nPosition++] = (byte)((c >> 8) & 0xff);
		iobuffer[nPosition++] = (byte)((c) & 0xff);
	}


	/*

	파일에 int값(데이터)을 쓸 때 넣어줄 바이트 배열을 입력함

	byte[] buffer; 원하는 바이트의 배열
	int offset: 포인터 역할. 배열에서 원하는 위치에 int값을 넣을 수 있음
	int n: 입력할 int값

	매개변수: byte[] buffer; int offset; int n; 반환값: 없음;

	*/
	public void writeInt(byte[] buffer, int offset, int n)
	{
		buffer[offset + 3] = (byte)((n) & 0xff);
		buffer[offset + 2] = (byte)((n >> 8) & 0xff);
		buffer[offset + 1] = (byte)((n >> 16) & 0xff);
		buffer[offset] = (byte)((n >> 24) & 0xff);
	}


	/*

	파일에 8바이트 크기의 long 타입 데이터를 기록함

	매개변수: long l; 반환값: 없음;

	*/
	public void writeLong(long l)
	{
		writeInt((int)((l >> 32) & 0xffffffff));
		writeInt((int)(l & 0xffffffff));
	}


	/*

	파일에 int 타입 배열 데이터를 기록함

	int[] array: 기록할 배열 데이터

	매개변수: int[] array 반환값: 없음;

	*/
	public void writeIntArray(int[] array)
	{
		for (int i = 0; i < array.Length; i++)
			writeInt(array[i]);
	}


	/*

	파일에 short 타입 배열 데이터를 기록함

	매개변수: short[] array; 반환값: 없음;

	*/
	public void writeShortArray(short[] array)
	{
		for (int i = 0; i < array.Length; i++)
			writeShort(array[i]);
	}


	/*

	파일에 바이트 값으로 출력함

	byte[] buffer: 기록할 1바이트 바이트 버퍼

	매개변수: byte[] buffer; 반환값: 없음;

	*/
	public void writeByteArray(byte[] buffer)
	{
		// 입출력 버퍼의 현재 위치에 지정된 길이만큼 데이터를 복사함
		Array.Copy(buffer, 0, iobuffer, nPosition, buffer.Length);
		nPosition += buffer.Length;
	}


	/*

	파일에 문자열 값을 기록함

	매개변수: string strData: 기록할 문자열 int nMAX: 출력 길이; 반환값: 없음;

	*/
	public void writeString(string strData, int nMAX)
	{
		byte[] data = new byte[nMAX];
		byte[] src = Encoding.Default.GetBytes(strData);
		Array.Copy(src, 0, data, 0, Math.Min(src.Length, nMAX));
		writeByteArray(data);
	}


	/*

	파일에 바이트 길이가 일정하지 않은(유동적인) 문자열 값을 출력함

	string strData: 기록할 문자열

	매개변수: string strData; 반환값: 없음;

	*/
	public void writeVarString(string strData)
	{
		int len = 0;
		byte[] data = null;
		if (strData != null)
		{
			data = Encoding.Default.GetBytes(strData);
			len = data.Length;
		}
		writeInt(len);
		if (data != null && data.Length > 0)
			writeByteArray(data);
	}


	/*

	파일에 바이트 길이가 일정하지 않은(유동적인) UTF8 문자열 값을 출력함

	string strData: 기록할 문자열

	매개변수: string strData; 반환값: 없음;

	*/
	public void writeUTF8VarString(string strData)
	{
		int len = 0;
		byte[] data = null;
		if (strData != null)
		{
			data = Encoding.UTF8.GetBytes(strData);
			len = data.Length;
		}
		writeInt(len);
		if (data != null && data.Length > 0)
			writeByteArray(data);
	}
}
