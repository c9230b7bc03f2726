using UnityEngine;
using SmoothMoves;

// 게임 오브젝트 자원을 관리하는 클래스의 정의 부분
public class Obj
{
	public GameObject obj; 	// 게임 오브젝트
	protected Vector3 pos = new Vector3();	// 위치 좌표
	protected Quaternion rotate = new Quaternion(); // 회전 값
	protected Vector3 scale = new Vector3();	// 크기 수치 : 크기는 리소스(프리팹) 파일을 생성할 때 기본적으로 정해지므로 지정할 필요는 없습니다. 무언가가 증가하는 느낌을 구현하고 싶다면 증가시킬 수 있습니다.

	// 게임 오브젝트 기본 생성자
	public Obj()
	{
	}

	// 게임 오브젝트를 숨김
	public virtual void hide()
	{
		obj.SetActive (false);
	}

	// 게임 오브젝트를 씬에서 지움
	public virtual void clear()
	{
		obj.SetActive (false);
		// Deactivate first because Destroy only takes effect at the end of the frame.
		GameObject.Destroy (obj);
	}

	// 게임 오브젝트를 보여줌
	public virtual void show()
	{
		obj.SetActive (true);
	}

	// 리소스(prefab) 폴더에서 프리팹 파일을 가져와 씬에 게임 오브젝트로 추가해서 생성함
	public void setObj (string str)
	{
		obj = GameObject.Instantiate((GameObject)Resources.Load("Prefabs/" + str)) as GameObject;
		// Cache the prefab's local transform so setPos, setZ and setScale keep the components they
		// don't set.
		pos = obj.transform.localPosition;
		rotate = obj.transform.localRotation;
		scale = obj.transform.localScale;
	}

	// 해당 입력된 값에 따라 게임 오브젝트의 크기를 설정함
	public void setScale (float x, float y, float z)
	{
		scale.x = x;
		scale.y = y;
		scale.z = z;
		obj.transform.localScale = scale;
	}

	// 게임 오브젝트를 객체 형태로 리턴함
	public GameObject getObject()
	{
		return obj;
	}

	// 게임 오브젝트 X, Y 좌표를 설정 후 객체의 Z축을 현재 값으로 설정함
	public void setPos (float x, float y)
	{
		setPos (x, y, pos.z);
	}

	// 게임 오브젝트 X, Y, Z축 좌표를 설정함
	public void setPos (float x, float y, float z)
	{
		// Converts top-left, y-down input to camera-centred world units: with orthographicSize 5
		// and aspect 1.6, (0,0) maps to (-8,5).
		pos.x = x - Camera.main.orthographicSize * Camera.main.aspect;
		pos.y = Camera.main.orthographicSize - y;
		pos.z = z;
		obj.transform.localPosition = pos;
	}


	// 게임 오브젝트의 Z축을 입력된 값으로 설정함
	public void setZ (float z)
	{
		pos.z = z;
		obj.transform.localPosition = pos;
	}

	// 게임 오브젝트에서 컴포넌트를 가져옴
	public T GetComponent<T>() where T:UnityEngine.Component
	{
		return obj.GetComponent<T> ();
	}
}
