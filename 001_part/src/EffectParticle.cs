/*
 * Wraps a particle-effect prefab from Prefabs/Effect/ and adds a delayed start. When the start
 * delay is zero, play starts it at once. Otherwise the object stays hidden, and isPlay, polled
 * each frame, adds up Time.deltaTime until the delay has passed; it then shows the object,
 * fast-forwards the simulation by the delay and plays it.
 */
using UnityEngine;


public class EffectParticle : CustomObject
{

	//パーティクル
	private ParticleSystem	ps;

	//再生間隔用
	private float nStartDelayTime;

	//コンストラクタ
	public EffectParticle(string str){

		nStartDelayTime = 0;

		// The path string is built before setObject is called, because setObject clears the same
		// shared builder before prefixing Prefabs/.
		CustomObject.strNameClear();
		CustomObject.strNameBuilder.Append("Effect/").Append(str);

		setObject(CustomObject.strNameBuilder.ToString());
		ps = GetComponent<ParticleSystem>();
	}

	//削除
	public override void destroy(){
		nStartDelayTime = 0;
		if(ps != null){
			if(ps.IsAlive()){
				ps.Stop();
			}
			ps.Clear();
			ps = null;
		}
		base.destroy();
	}
	
	//停止
	public void stop(){
		if(ps != null){
			ps.Stop();
		}
		hide();
	}

	/// <summary>
	/// アニメ再生完了確認
	/// </summary>
	/// <returns>終了:true　途中:false</returns>
	public	bool	isPlay(){

		if(!isShow()){
			float delayTime = 0;
			delayTime = Time.deltaTime;
			nStartDelayTime += delayTime;
			
			if(nStartDelayTime >= ps.startDelay){
				show();
				if(ps != null){
					ps.Simulate(ps.startDelay, true, true);
					ps.Play();
				}
			}
		}
		
		// Returns false without a particle system, true while still waiting out the delay, and
		// otherwise whether the system is alive.
		if(ps == null){
			return false;
		}
		if(!isShow()){
			return true;
		}
		
		return ps.IsAlive();
	}

	public	bool	isHarfTimeOver(){

		if( ps.time > ps.startLifetime / 2 ){
			return true;
		}
		return false;
	}
	public void setStartDelay(float nDelay){
		ps.startDelay = nDelay;
	}

	//再生
	public void	play( bool bloop = false ){
		
		if(ps.startDelay == 0){
			show();
			
			if(ps != null){
				if(bloop){
					ps.loop = true;
				}
				ps.Play();
			}
		}
		else{
			nStartDelayTime = 0;
			if(bloop){
				ps.loop = true;
			}
		}
	}
}
