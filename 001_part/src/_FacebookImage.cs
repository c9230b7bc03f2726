using System.Collections;
using UnityEngine;

/// <summary>
/// The component on the ImageFB prefab that fetches a profile picture into tex. A Facebook user is
/// fetched by id; for Google, userid is already the picture's address. bComplete is set when the
/// fetch ends, with no picture when it failed.
/// </summary>
public class _FacebookImage : MonoBehaviour
{
	public string userid = string.Empty;
	public Texture2D tex = null;
	public bool bComplete = false;
	private bool bGoogle = false;

	public void setGoogle(bool b)
	{
		bGoogle = b;
	}

	public void getPicture()
	{
		bComplete = false;
		StartCoroutine(_getPicture());
	}

	private IEnumerator _getPicture()
	{
		WWW www;
		if (bGoogle)
		{
			www = new WWW(userid);
		}
		else
		{
			www = new WWW("https://graph.facebook.com/" + userid + "/picture?type=large");
		}
		yield return www;

		if (www.error == null)
		{
			tex = www.texture;
		}
		bComplete = true;
	}
}
