/*
 * Holds only a singleton instance, created lazily under a lock, with a private constructor.
 */
using UnityEngine;

public class NetRoom  {

	private NetRoom() {
		
	}
	
	private static NetRoom instance = null;
	private static object syncRoot = new System.Object();
	public static NetRoom getInstance {
		get{
			lock(syncRoot){
				if(instance == null){
					instance = new NetRoom();
				}
				return instance;
			}
		}
	}
	
	

}
