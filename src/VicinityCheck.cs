/*
 * Makes an animal flee along an iTweenPath when the player comes close. Each frame, Update
 * measures the distance and angle to the player and may flip the direction of travel. Then
 * moveAnimalForward or moveAnimalReverse advances or rewinds the path fraction, plays the running
 * clip and enables the AudioSource. ScareDist starts at 30 and rises to 50 while fleeing, so the
 * animal stops only once the player is farther than 50; it then idles and ScareDist goes back to
 * 30. stopTweenState freezes both moves.
 */
using UnityEngine;

public class VicinityCheck : MonoBehaviour
{
	
	public AnimationClip IdleAnimation;
	public AnimationClip RunningAnimation;
 	
 	/// <summary>
 	/// Path fraction added or removed each frame; at 0.003 a full lap takes about 334 frames,
 	/// whatever the frame time.
 	/// </summary>
 	public float speed = 0.003f;
	public float ScareDist = 30f;
	
	
	public GameObject player;
	/// <summary>
	/// Current position along the path, from 0 to 1.
	/// </summary>
	public float percentage;
	public GameObject pathGameObj;
	
	iTweenPath path;
	
	bool istween;
	bool isStopTween;
	
	float dist;
	
	AudioSource audioScareComponent;
	
	/// <summary>
	/// false moves forward along the path, true moves in reverse.
	/// </summary>
	bool orientChange;
	
	void Start ()
	{
		path = pathGameObj.GetComponentInChildren<iTweenPath>();
		audioScareComponent = gameObject.GetComponent<AudioSource>();
		
		
	}
	
	void Update ()
	{
		
		
		dist = Vector3.Distance(player.transform.position, transform.position);
		// Vector3.Angle gives 0 to 180 degrees between the animal's forward and the direction from
		// the player to the animal.
		Vector3 targetDir = transform.position - player.transform.position;   
		float angle = Vector3.Angle(transform.forward, targetDir);  
		// Toggles only while not fleeing, and the move call below sets istween in the same frame,
		// so the direction is chosen once at the start of each chase. When stopTweenState(true)
		// has frozen movement, istween stays false and this flips every frame the condition holds.
		if(!istween && Mathf.Abs(angle) < 100 && dist <= ScareDist)
		{		
 			orientChange = !orientChange;

 			Debug.Log("target is in front of me");
			print("Orientation " + orientChange);
		}
		
		if(!orientChange)
		{
 			moveAnimalForward();
		}
		else if(orientChange)
		{
 			moveAnimalReverse();
		}
			
		
 		 
		
		
		
	}
	
	 
	void moveAnimalForward()
	{
		if(!isStopTween)
		{
			if (dist <= ScareDist) 
			{
				print("Forward");
				
		    	// Idle is stopped first because Play below runs only when no clip is playing.
		    	if(animation.IsPlaying(IdleAnimation.name))
				{
				    animation.Stop(IdleAnimation.name);
				}
				
				if (!animation.isPlaying) {
 				  animation.Play(RunningAnimation.name);
 				}
				
 				audioScareComponent.enabled = true;
				// Widening to 50 keeps the chase going until the player is beyond 50; the stop
				// branch restores 30.
				ScareDist = 50;
		    	istween = true;
		    	percentage = percentage + speed;
		    	iTween.PutOnPath(gameObject, iTweenPath.GetPath(path.name), percentage);
		    	// Faces a point 0.05 further along the path, which can be past 1 near the end.
		    	transform.LookAt(iTween.PointOnPath(iTweenPath.GetPath(path.name), percentage + 0.05f));
    	
    			// Forward wraps after stepping: 0.999 + 0.003 passes 1 and is reset to 0 for the
    			// next frame.
    			if(percentage >= 1)
		    	{
		    		percentage = 0;
		    	}
			}
			else if(istween)
			{
			  	// Runs once when the player leaves range, turning running back to idle and muting
			  	// the audio.
			  	iTween.Pause();
				if(animation.IsPlaying(RunningAnimation.name))
				{
					animation.Stop(RunningAnimation.name);
				    animation.Play(IdleAnimation.name);
				}
		    	
					ScareDist = 30;
 				audioScareComponent.enabled = false;
		    	istween= false;
			}
					
		}
		
	}
	
 
	
	
	
	void moveAnimalReverse()
	{
		
		
		if(!isStopTween)
		{
			if (dist <= ScareDist) {
				print("backwards");
				
			    	if(animation.IsPlaying(IdleAnimation.name))
					{
					    animation.Stop(IdleAnimation.name);
					    
					    
					}
					
					if (!animation.isPlaying) {
	 				  animation.Play(RunningAnimation.name);
	 				}
					
	    			
			    	// Reverse wraps before stepping, so a fraction at or below 0 becomes 1 and
			    	// then 0.997.
			    	if(percentage <= 0)
			    	{
			    		percentage = 1;
			    	}
			    	
			    	audioScareComponent.enabled = true;
					ScareDist = 50;
			    	istween = true;
		    		percentage = percentage - speed;
			    	iTween.PutOnPath(gameObject, iTweenPath.GetPath(path.name), percentage);
			    	// Faces a point 0.05 back along the path, the direction of travel.
			    	transform.LookAt(iTween.PointOnPath(iTweenPath.GetPath(path.name), percentage - 0.05f));
				}
				else if(istween)
				{
				  	iTween.Pause();
					if(animation.IsPlaying(RunningAnimation.name))
					{
						animation.Stop(RunningAnimation.name);
					    animation.Play(IdleAnimation.name);
					}
			    	
					ScareDist = 30;
					audioScareComponent.enabled = false;
			    	istween= false;
				}
						 
					 
		}
		
		
	}
	
	
	
	
	/// <summary>
	/// When true, both move methods do nothing and the flee state, animation and audio stay as they
	/// were.
	/// </summary>
	void stopTweenState(bool tweenState)
	{
		isStopTween = tweenState;
	}
	
	
}
