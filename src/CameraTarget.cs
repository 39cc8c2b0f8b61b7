/*
 * Drives a child GameObject that glides toward a position or a followed Transform. The owner must
 * call Update each frame, because the class is not a component. Each glide eases from the current
 * position over DelayTime seconds of unscaled time, shaped by the Pow exponent.
 */
using UnityEngine;

public class CameraTarget {

	public GameObject gameObject;
	Transform _target;
	float pow = 1.0f;
	public float Pow
	{ get { return pow; } set { pow = value; } }
	float delayTime;
	public float DelayTime
	{ get { return delayTime; } set { delayTime = value; } }


	bool move;
	Vector3 from, to;
	float startTime, endTime, time, actpow;
	public CameraTarget(string name , Transform tr)
	{
		gameObject = new GameObject(name);
		gameObject.transform.SetParent(tr);

	}
	void _SetPos(Vector3 pos,float delaytime)
	{
		from = gameObject.transform.position;
		to = pos;
		// Jumps longer than 10 units skip the glide and land on the next Update.
		if( Vector3.Distance(from,to) > 10f)
		{
			delaytime = 0f;
		}
		startTime = Time.unscaledTime;
		endTime = startTime + delaytime;
		time = delaytime;
		actpow = pow;
		move = true;
	}
	public void SetPos(Vector3 pos)
	{
		_SetPos(pos, delayTime);
	}
	
	public void SetPosImm(Vector3 pos)
	{
		_SetPos(pos, 0);
	}


	void Awake(){
		if( _target ) {
			gameObject.transform.position = _target.position;
			gameObject.transform.rotation = _target.rotation;
		}
	}

	public void Update () {
		if( move )
		{
			float ltime=Time.unscaledTime;
			float t;
			// A zero delay makes endTime equal startTime, so this branch is taken and the division
			// below is skipped.
			if( ltime >= endTime)
			{
				move = false;	
				t = 1f;
			}
			else
			{
				t = (ltime-startTime)/time;
			}
			// With Pow 2, halfway through the delay t becomes 0.5 squared, which is 0.25 of the
			// way.
			t = Mathf.Pow(t,actpow);
			gameObject.transform.position = (to-from)*t+from;
		}
		if( _target ) {
			gameObject.transform.rotation = _target.rotation;
			// Each move of the target restarts the glide from the current spot and resets its
			// timer.
			if( to != _target.position )
			{
				SetPos(_target.position);
			}
		}
	}


	public void SetTarget(Transform target , bool imm = false){
		_target = target;
		if(target != null ) {
			if( imm )
			{
				_SetPos(target.position , 0f);
			}
			else
			{
				_SetPos(target.position , delayTime);
			}
			gameObject.transform.rotation = _target.rotation;
		}
	}
}
