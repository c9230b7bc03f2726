/*
 * Wraps a SmoothMoves BoneAnimation prefab, loaded from Resources under "Prefabs/", as an Image2D.
 * A constructor instantiates the prefab or reuses another Motion's loaded prefab. For names
 * starting with "eff" it adds animation events that report frames to DataInfo's frame-count table.
 * The object stays inactive until a motion is played by number, and clear destroys the objects and
 * zeroes this instance's counter entry.
 */
using UnityEngine;
using System;
using SmoothMoves;

public class Motion
	:	Image2D
{
		public		BoneAnimation			ani;
		public	bool		localImage;
	
		/// <summary>
		/// Shared by every instance for paths and event strings, so its contents last only until
		/// the next strMotionClear.
		/// </summary>
		public static	System.Text.StringBuilder	strMotion = new System.Text.StringBuilder(string.Empty);
		
		public	int		nPrevMotion;
		public bool bDraw = false;
		
		public bool alreadyDisposedManagedResources = false;
		public bool _alreadyDisposedUnmanagedResources = false;
	
		public	static	void	strMotionClear()
		{
			int len;
			len = strMotion.Length;
			strMotion.Remove(0,len);
		}
		
		public float normalizedSpeed;
		
		public float speed;
		
		public float nAniLength;
		
		public	int nIndex;
	
		private GameObject temp;
	
		/// <summary>
		/// -1 until an "eff" motion gets a counter slot; getFrame returns 0 in that case.
		/// </summary>
		public	int nFrameIndexCount = -1;
	
		/// <summary>
		/// str needs at least three characters and an integer after its first '/', or Substring or
		/// int.Parse throws; "eff/12" gives nIndex 12. bUpgrade loads the "-1" variant of the
		/// prefab.
		/// </summary>
		public	Motion(string str, bool bUpgrade = false)
			: base()
		{
			DataInfo.getInstance.nTestMotionNewCount++;
			nFrameIndexCount = -1;
			nPrevMotion = -1;
			bDraw = false;
			strMotionClear();
			if(bUpgrade == true) {
				strMotion.Append("Prefabs/").Append(str).Append("-1");
			}
			else {
			strMotion.Append("Prefabs/").Append(str);
			}
			
			temp = (GameObject)Resources.Load(strMotion.ToString());	
			obj = GameObject.Instantiate(temp) as GameObject;
				
			position = obj.transform.localPosition;
			rotate = obj.transform.localRotation;	
			scale = obj.transform.localScale;
			
			ani = obj.GetComponent<BoneAnimation>();

			int index = 0;
			string aColorFilter = str.Substring(0,3);
			int aResult = aColorFilter.CompareTo("eff");
			
			string[] aData = str.Split('/');
			nIndex = int.Parse(aData[1]);
			
			if (0 == aResult)
			{
				// Only the last animation state's values are kept.
				foreach (AnimationState animationState in ani.animation)
				{
					normalizedSpeed = animationState.normalizedSpeed;
					speed = animationState.speed;
					nAniLength = animationState.length;
					index++;
				}
				
				AnimationEvent evt = new AnimationEvent();

				// add defalut cut call
				evt.time = 0.0f;
				evt.functionName = "InitFrameCount";
				evt.intParameter = nIndex;
				nFrameIndexCount = DataInfo.getInstance.getFrameIndexCount(nIndex);
				strMotionClear();
				strMotion.Append(nFrameIndexCount);
				evt.stringParameter = strMotion.ToString();
				ani.clip.AddEvent(evt);

				// One event per whole unit of length: with length 2.5 and normalizedSpeed 0.5,
				// events land at 0, 0.5 and 1.0.
				for( int i = 0; i < nAniLength; i++)
				{
					evt = new AnimationEvent();
					evt.time = normalizedSpeed * i;
					evt.functionName = "IncrementFrameCount";
					evt.intParameter = nIndex;
					strMotionClear();
					strMotion.Append(nFrameIndexCount);
					evt.stringParameter = strMotion.ToString();	
					ani.clip.AddEvent(evt);	
				}
			}
			
			// Stays hidden until Play or setMotion activates it.
			obj.SetActive(false);
		}
		
		public	Motion(string str, Motion mr, bool bUpgrade = false)
			: base()
		{
			DataInfo.getInstance.nTestMotionNewCount++;
			nFrameIndexCount = -1;
			nPrevMotion = -1;
			bDraw = false;
		
			// Reusing mr's loaded prefab skips Resources.Load; this instance's temp stays null
			// then, so a Motion later built from this one loads the prefab again.
			if (mr != null && mr.temp != null) {
				obj = GameObject.Instantiate(mr.temp) as GameObject;
			} else {
				strMotionClear();
				if(bUpgrade == true) {
				strMotion.Append("Prefabs/").Append(str).Append("-1");
				}
				else {
					strMotion.Append("Prefabs/").Append(str);
				}
				
				temp = (GameObject)Resources.Load(strMotion.ToString());	
				obj = GameObject.Instantiate(temp) as GameObject;
			}
			
			position = obj.transform.localPosition;
			rotate = obj.transform.localRotation;	
			scale = obj.transform.localScale;
			
			 
			ani = obj.GetComponent<BoneAnimation>();
			
			int index = 0;
			string aColorFilter = str.Substring(0,3);
			int aResult = aColorFilter.CompareTo("eff");
		
			string[] aData = str.Split('/');
			nIndex = int.Parse(aData[1]);
			
			if(0 == aResult)
			{
				foreach (AnimationState animationState in ani.animation)
				{
					normalizedSpeed = animationState.normalizedSpeed;
					speed = animationState.speed;
					nAniLength = animationState.length;
					index++;
				}
				
				AnimationEvent evt = new AnimationEvent();
				
				// add defalut cut call
				evt.time = 0.0f;
				evt.functionName = "InitFrameCount";
				evt.intParameter = nIndex;
				nFrameIndexCount = DataInfo.getInstance.getFrameIndexCount(nIndex);
				strMotionClear();
				strMotion.Append(nFrameIndexCount);
				evt.stringParameter = strMotion.ToString();
				ani.clip.AddEvent(evt);
					
				for( int i = 0; i < nAniLength; i++)
				{
					evt = new AnimationEvent();
					evt.time = normalizedSpeed * i;
					evt.functionName = "IncrementFrameCount";
					evt.intParameter = nIndex;
					strMotionClear();
					strMotion.Append(nFrameIndexCount);
					evt.stringParameter = strMotion.ToString();	
					ani.clip.AddEvent(evt);
				}
			}
			
			obj.SetActive(false);
		}
		
		public	void destroy()
		{
			clear();
		}
		
		/// <summary>
		/// Same steps as clear; each call decrements the counter that the constructors incremented.
		/// </summary>
		public	void MotionClear()
		{	
			DataInfo.getInstance.nTestMotionNewCount--;
			if(ani != null) { GameObject.Destroy(ani);   ani = null; }
			if(obj != null) { GameObject.Destroy(obj);   obj = null; }
			if(nFrameIndexCount >=0) {
				DataInfo.nFrameCount[nFrameIndexCount ,nIndex] = 0;
			}
			
			Dispose(true);
		}

		
		public	void clearAll()
		{
			DataInfo.getInstance.nTestMotionNewCount--;
			if(ani != null) { GameObject.Destroy(ani);   ani = null; }
			if(obj != null) { GameObject.Destroy(obj);   obj = null; }
			if(nFrameIndexCount >=0) {
				DataInfo.nFrameCount[nFrameIndexCount ,nIndex] = 0;
			}
			
			Dispose(true);
		}
		
		public	void	clear()
		{
			DataInfo.getInstance.nTestMotionNewCount--;
			if(ani != null) { GameObject.Destroy(ani);   ani = null; }
			if(obj != null) { GameObject.Destroy(obj);   obj = null; }
			if(nFrameIndexCount >=0) {
				DataInfo.nFrameCount[nFrameIndexCount ,nIndex] = 0;
			}
			
			Dispose(true);
		}
		
		public	void	Stop(string str)
		{
			if(obj != null) { obj.SetActive(true);}
			if(ani != null) { ani.Stop(str); }
		}
	
		/// <summary>
		/// Clip names are motion numbers as text, so 3 plays clip "3".
		/// </summary>
		public void	setMotion(int nT) {
			nPrevMotion = nT;
			obj.SetActive(true);
			string	aStr = nT.ToString();
			ani.Play(aStr);
		}
	
		
		public	void setDraw(bool bMMRDraw) {
		}

		public	void	setMotion(int nT, int nX, int nY)
		{
			nPrevMotion = nT;
			obj.SetActive(true);
			setkikoPosition(nX, nY);
			string	aStr = nT.ToString();
			ani.Play(aStr);
		}
	
		public	int	getMotion()	{	return nPrevMotion;
		}
	
		/// <summary>
		/// Takes 0..255. 0 gives full opacity and 1 none, where a fade-in starts; any other value
		/// is divided by 255 and capped at 1.
		/// </summary>
		public	void setAlpha(float a)
		{
			float alpha = 0;
			if(a == 0) { a = 1; alpha = 1; }
			
			if(a != 1)
			{
				if(a >= 255) { alpha = 1; }
				else
				{
					alpha = (a / 255);
				}
			}
			ani.updateColors = true;
			ani.mMeshColor.a = alpha;
		}
	
		public	void	setFrame(int nT) {
		}
		
		public	int	getFrame() {
			if(nFrameIndexCount >=0) {
				return DataInfo.nFrameCount[nFrameIndexCount ,nIndex];
			}
			else {
				return 0;
			}
		}
		
		/// <summary>
		/// Stop and Play both activate the object before acting on the remembered motion.
		/// </summary>
		public	void pause()
		{
			Stop(nPrevMotion.ToString());
		}
		public	void resume()
		{
			Play ( nPrevMotion.ToString() );
		}
	
		public	bool IsPlay()
		{
			return ani.isPlaying;
		}
		
		/**
		 * SmoothMoves Animation
		 */
		
		public	void setLoop(bool bLoop)
		{
			if(bLoop == true) { ani.wrapMode = WrapMode.Loop; }
			else { ani.wrapMode = WrapMode.Once; }
		}
		
		public	void	Play(string str)
		{
			if(obj != null) { obj.SetActive(true); }
			if(ani != null) { ani.Play(str); }
		}
		
		public	void	setSpeed(string str, float s)
		{
			// Throws if no animation state has that name.
			ani.animation[str].speed = s;
		}

		/// <summary>
		/// Only the first call records disposal and, when calledFromDispose is set, suppresses
		/// finalization; later calls do nothing.
		/// </summary>
		protected	void Dispose(bool calledFromDispose)
		{
			if(!this.alreadyDisposedManagedResources)
			{
				if(calledFromDispose){
					GC.SuppressFinalize(this);
				}
	
				this.alreadyDisposedManagedResources = true;
			}
		}
	
}
