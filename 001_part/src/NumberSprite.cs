// 숫자를 그림으로 보여주는 '그림 숫자' 클래스의 정의 부분
public class NumberSprite
{
	public Image2D[] imgList;		// 숫자로 보여줄 그림들
	int[] numSpace = new int[] { 18, 19, 17, 28, 27, 27, 17, 34, 13, 10, 23 }; // 그림 숫자의 간격들
	int maxLen;	// 한꺼번에 보여줄 수 있는 숫자의 최대 개수
	int curLen;	// 현재의 숫자 개수
	long num;				// 숫자를 계산하기 위한 임시 변수
	bool bComma;			// 숫자 중간에 쉼표가 표시되는 구분선을 표시할것인지 유무의 변수
	int nTotalWidth;		// 계산된 숫자의 크기
	int nSpace;				// 숫자의 간격
	int nAtlas;				// 아틀라스의 변수
	long nCurNum;			// 현재의 숫자
	public Image2D imgPlus;		// 숫자 앞에 놓여지는 '+' 마크의 그림

	/*
	
	이 생성자를 호출해서 숫자 객체를 생성합니다.

	int nAtlas: 출력하고자 하는 그림 숫자의 아틀라스 ID
	long n: 출력하고자 하는 숫자의 값
	int max: 출력할 수 있는 숫자의 최대 범위
	bool _bComma: 숫자 구간별로 ',' 들어가는 유무

	*/
	public NumberSprite(int nAtlas, long n, int max, bool _bComma)
	{
		this.nAtlas = nAtlas;
		this.maxLen = max;
		imgList = new Image2D[maxLen];
		// nAtlas must be 10 to 20 to index the eleven spacings; atlas 12 gives a step of 17.
		nSpace = numSpace[nAtlas - 10];
		bComma = _bComma;
		// setNum never stores -1, so the first call always builds the images.
		nCurNum = -1;
		setNum(n);
		imgPlus = null;
	}


	/*

	이 함수를 호출해서 숫자 객체가 사용했던 메모리를 해제시킵니다.

	매개변수: 없음; 반환값: 없음;

	*/
	public void destroy()
	{
		for (int i = 0; i < maxLen; i++)
		{
			if (imgList[i] != null)
			{
				imgList[i].destroy();
				imgList[i] = null;
			}
		}
		// After this any further call on the object throws.
		imgList = null;

		if (imgPlus != null)
		{
			imgPlus.destroy();
			imgPlus = null;
		}
	}


	/*

	해당 숫자 그림의 투명도를 오파시티 값으로 조절합니다.

	float a: 0~255 사이의 오파시티 값

	매개변수: float a; 반환값: 없음;

	*/
	public void setAlpha255(float a)
	{
		for (int i = 0; i < maxLen; i++)
		{
			if (imgList[i] != null)
				imgList[i].setAlpha255(a);
		}
	}


	/*

	출력하고자 하는 숫자를 설정하여 객체에 넘겨주고, 해당 숫자에 맞는 그림 숫자를 보여지도록 준비합니다.

	long n: 보여지고자 하는 숫자

	매개변수: long n; 반환값: 없음;

	*/
	public void setNum(long n)
	{
		// nCurNum holds the magnitude, so the rebuild is skipped only when the same non-negative
		// value is asked for again.
		if (nCurNum == n)
			return;

		for (int i = 0; i < maxLen; i++)
		{
			if (imgList[i] != null)
			{
				imgList[i].destroy();
				imgList[i] = null;
			}
		}

		long n2 = n;
		// The sign is dropped; a negative value draws as its magnitude.
		if (n2 < 0) // 음의 값 처리
			n2 = -n2;

		if (n2.ToString().Length > 0)
		{
			curLen = 0;
			nTotalWidth = 0;
			nCurNum = n2;
			// Digits are stored ones-first, so imgList[0] is the lowest digit. With commas every
			// fourth slot is a comma: 12345 fills 5,4,3,comma,2,1 and curLen becomes 6. maxLen
			// must cover all digits plus commas or the array index runs past its end.
			for (int i = 0; ; )
			{
				if (bComma && (++i % 4 == 0))	// ',' 표시
				{
					imgList[curLen] = new Image2D(nAtlas, "c", false);
					nTotalWidth += (int)imgList[curLen].getWidth();
					curLen++;
				}
				else
				{
					n = n2 % 10;	// 각 자리별 숫자 처리
					if (imgList[curLen] == null) // 보여질 숫자를 초기화
						imgList[curLen] = new Image2D(nAtlas, n.ToString(), false);
					else
						imgList[curLen].setTexture(nAtlas, n.ToString());
					// Each digit adds nSpace to the width, while a comma adds its own image width.
					nTotalWidth += nSpace;
					curLen++;
					if (n2 < 10)	// 마지막 그림 숫자를 처리하고 for문을 빠져 나감
						break;
					n2 /= 10; // 다음 숫자를 보여주기 위한 처리
				}
			}
		}
	}


	/*

	숫자에 대해 오파시티 값을 설정하고, 보일 숫자와 해당 숫자의 깊이 값, 위치를 입력하여 호출하면 해당 숫자가 해당 위치, 깊이, 오파시티에서 출력됩니다.

	int a: 0~255 사이의 오파시티 값
	int num: 출력시킬 숫자
	int x: 출력시킬 x 좌표
	int y: 출력시킬 y 좌표
	float nDepth: 출력시킬 숫자의 깊이 값
	exPlane.Anchor anchor: 해당 좌표를 기점으로 하는 위치

	매개변수: int a, int num, int x, int y, float nDepth, exPlane.Anchor anchor; 반환값: 없음;

	*/
	public void drawNumberAlpha (int a, int num, int x, int y, float nDepth, exPlane.Anchor anchor=exPlane.Anchor.TopLeft)
	{
		// Alpha goes on after draw because setNum inside it may destroy and recreate the digit
		// images.
		draw (num, x, y, nDepth, anchor);
		setAlpha255 (a);
	}


	/*

	해당 숫자를 해당 위치, 깊이의 좌표로 그림 숫자를 호출합니다.

	int num: 출력시킬 숫자의 값
	int x: 출력시킬 x 좌표
	int y: 출력시킬 y 좌표
	float nDepth: 출력시킬 숫자의 깊이 값
	exPlane.Anchor anchor: 해당 좌표를 기점으로 하는 위치

	매개변수: int num int x, int y, float nDepth, exPlane.Anchor anchor; 반환값: 없음;

	*/
	public void draw (int num, int x, int y, float nDepth, exPlane.Anchor anchor=exPlane.Anchor.TopLeft)
	{
		// Set the number first so the depth lands on the images that will be drawn.
		setNum (num);
		for (int i = 0; i < maxLen; i++) 
		{
			if (imgList [i] != null)
				imgList [i].setZ (nDepth);
		}
		draw (x, y, anchor);
	}


	/*

	이전의 깊이 값으로 깊이를 설정합니다.

	매개변수: 없음; 반환값: 없음;

	*/
	public void setZ_prev()
	{
		for (int i = 0; i < maxLen; i++)
		{
			if (imgList[i] != null)
				imgList[i].setZ_prev();
		}
	}


	// 해당 숫자의 현재 깊이값에 nDepth깊이를 더해 깊이 값으로 설정합니다.
	public void setAddZ(float nDepth)
	{
		for (int i = 0; i < maxLen; i++)
		{
			if (imgList[i] != null)
				imgList[i].setZ(imgList[i].getZ() + nDepth);
		}
	}


	// 해당 숫자의 깊이 값을 해당 깊이로 설정합니다.
	public void setZ(float nDepth)
	{
		for (int i = 0; i < maxLen; i++)
		{
			if (imgList[i] != null)
				imgList[i].setZ(nDepth);
		}
	}


	// 해당 숫자를 해당 위치, 해당 위치를 기점으로 그림 숫자를 출력시킵니다.
	public void draw (int num, int x, int y, exPlane.Anchor anchor=exPlane.Anchor.TopLeft)
	{
		setNum (num);
		draw (x, y, anchor);
	}


	// 해당 깊이값과 해당 위치를 기점으로 숫자를 출력시킵니다.
	public void draw(int x, int y, float nDepth)
	{
		for (int i = 0; i < maxLen; i++)
		{
			if (imgList[i] != null)
				imgList[i].setZ(nDepth);
		}
		draw(x, y);
	}


	// 해당 위치를 기점으로 숫자를 출력시킵니다.
	public void draw (int x, int y)
	{
		draw (x, y, exPlane.Anchor.TopLeft);
	}


	// 해당 깊이, 해당 위치, 해당 위치를 기점으로 하여 숫자를 출력시킵니다.
	public int drawNumber(int num, int x, int y, float nDepth)
	{
		setNum(num);
		for (int i = 0; i < maxLen; i++)
		{
			if (imgList[i] != null)
				imgList[i].setZ(nDepth);
		}
		return drawNumber(num, x, y, false, 1, 0);
	}


	// 해당 위치를 기점으로 숫자를 출력시킵니다.
	public int drawNumber(int num, int x, int y)
	{
		return drawNumber(num, x, y, false, 1, 0);
	}


	/*

	해당 숫자를 해당 위치, 해당 방식대로 출력시킵니다.

	int num: 출력시킬 숫자의 값
	int x: 출력시킬 x 좌표
	int y: 출력시킬 y 좌표
	bool right_align: 오른쪽 위치에서 출력시킬지 여부
	int digits: 숫자 자리들
	int width: 출력 길이

	매개변수: int num, int x, int y, bool right_align, int digits, int width; 반환값: int nTotalWidth: 출력된 숫자의 전체 길이

	*/
	public int drawNumber(int num, int x, int y, bool right_align, int digits, int width)
	{
		setNum(num);
		exPlane.Anchor anchor = exPlane.Anchor.TopLeft;
		if (right_align)
		{
			anchor = exPlane.Anchor.TopRight; // 오른쪽 위치에서 출력됩니다.
		}
		draw(x, y, anchor);
		return nTotalWidth;
	}


	/*

	해당 위치를 기점으로, 해당 위치에서 숫자를 출력시킵니다.

	int num: 출력시킬 숫자의 값
	int x: 출력시킬 x 좌표
	int y: 출력시킬 y 좌표
	exPlane.Anchor anchor: 해당 좌표를 기점으로 하는 위치

	매개변수: int num, int x, int y, exPlane.Anchor anchor; 반환값: 없음;

	*/
	public void draw(int x, int y, exPlane.Anchor anchor)
	{
		// TopRight ends the number at x and TopCenter centres it using integer halving; other
		// anchors keep x as the left edge.
		if (nTotalWidth > 0)
		{
			switch (anchor)
			{
				case exPlane.Anchor.TopRight:
					x -= nTotalWidth;
					break;
				case exPlane.Anchor.TopCenter:
					x -= nTotalWidth / 2;
					break;
			}
		}

		if (imgPlus != null)
			imgPlus.draw(x - (imgPlus.getWidth() + 2), y + imgPlus.getHeight() - 1, exPlane.Anchor.BotLeft);

		// Walk from the highest slot down so the most significant digit is drawn leftmost.
		for (int i = curLen - 1; i >= 0; i--)
		{
			// Every slot is bottom-anchored at y plus the first image's height, so y acts as the
			// top edge.
			imgList[i].draw(x, y + imgList[0].getHeight(), exPlane.Anchor.BotLeft);
			x += nSpace;
		}
	}
}
