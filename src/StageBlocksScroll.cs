/*
 * Scrolls a panel vertically by moving its UIAnchor's relative y offset in response to finger
 * events. Dragging moves it by finger travel as a fraction of screen height, with resistance past
 * the bounds. A swipe sets a velocity that Update applies and decays while no finger is down.
 * Outside the resting range of -4.15 to 0.5, Update eases the offset back and cancels any swipe
 * velocity.
 */
using UnityEngine;

public class StageBlocksScroll : MonoBehaviour {

	private bool isFingerDown = false;
	private Vector2 lastPosition;
	private float lastSwipeVel = 0.0f;
	private float screenH;
	
	public GameObject pnCellGroup;
	
	UIAnchor anchor;
	
	void Start () {
		screenH = Screen.height;
		anchor = pnCellGroup.GetComponent<UIAnchor>();
	}
	
	void Update () {
		float posY = anchor.relativeOffset.y;
		if(!isFingerDown){
			if(posY > 0.5f){
				lastSwipeVel = 0.0f;
				// The pull back is proportional to the overshoot. At posY 0.7 with a frame time of
				// 0.02, the step is 5 × 0.02 × 0.2 = 0.02.
				anchor.relativeOffset.y -= 5.0f*Time.deltaTime*(posY-0.5f);
			}else if(posY < -4.15f){
				lastSwipeVel = 0.0f;
				anchor.relativeOffset.y += 5.0f*Time.deltaTime*(-4.15f-posY);
			}else if(Mathf.Abs(lastSwipeVel) > 0.001f){
				anchor.relativeOffset.y += lastSwipeVel;
				// Velocity shrinks by 8% each frame and stops being applied below 0.001.
				lastSwipeVel *= 0.92f;
			}
		}
	}
	
	void OnFingerDown( FingerDownEvent e )
    {
		// Only the first finger starts or ends a drag.
		if (e.Finger.Index == 0){
			isFingerDown = true;
	        lastPosition = e.Position;
			lastSwipeVel = 0.0f;
		}
	}
	
	void OnFingerUp( FingerUpEvent e )
    {
		if (e.Finger.Index == 0){
			isFingerDown = false;
		}
    }
	
	void OnDrag(DragGesture gesture)
    {
		if(isFingerDown){
	        float deltaY = gesture.Position.y - lastPosition.y;
	        lastPosition = gesture.Position;
			
	        float posY = anchor.relativeOffset.y;
			// Past 0.5 going up or -4.15 going down, drag movement is halved. At 1.0 or -4.5 it
			// stops entirely.
			if(deltaY > 0){
				if(posY >= 1.0f){ 
					deltaY = 0.0f;
				}else if(posY >= 0.5f){
					deltaY *= 0.5f;
				}
			}else{
				if(posY < -4.5f){
					deltaY = 0f;
				}else if(posY < -4.15){
					deltaY *= 0.5f;
				}
			}
			// Pixel travel is divided by screen height, so 100 px on a 1000 px screen moves the
			// offset by 0.1.
			anchor.relativeOffset.y += deltaY/screenH;
		}
	}
	
	void OnSwipe(SwipeGesture gesture)
    {
		float posY = anchor.relativeOffset.y;
		// Swipes are ignored at or above the top bound of 0.5, or at or below -5.5.
		if(posY >= 0.5 || posY <= -5.5f){
			return;
		}
		
       if (gesture.Direction == FingerGestures.SwipeDirection.Up){
			// Velocity divided by 50000 becomes the per-frame offset step, so 2500 gives 0.05.
			lastSwipeVel = (gesture.Velocity/50000.0f);
		}else if(gesture.Direction == FingerGestures.SwipeDirection.Down) {
			lastSwipeVel = -1.0f*(gesture.Velocity/50000.0f);
		}
    }
}
