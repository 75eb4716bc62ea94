/*
 * Drives an on-screen joystick built from NGUI widgets and also reads device tilt as a second
 * input path. A press re-centres the stick on the touch point, converted to UI coordinates by
 * dividing by GlobalInf.ratioReltoUI. While pressed in button control mode, each Update measures
 * the touch against that centre, clamps it to the outer circle and eases the result into the
 * static joystickAxis. In other modes, Update maps Input.acceleration through gravityCurve and
 * eases it into gravityAxis instead. On release, the stick returns to defaultCenter and the
 * joystick statics are zeroed; Awake must run first because it computes the radius and subscribes
 * the press handler.
 */
using UnityEngine;

public class Joystick : MonoBehaviour {  

    public AnimationCurve gravityCurve;
    public UIEventListener joyStickAreaBtn;  // 摇杆背景触摸区域按钮  
    public UISprite insideCircle;            // 摇杆内圆  
    public UIWidget outsideCircle;           // 摇杆外圆  
    public UIWidget allstick;
    public float joyStickLeftBorder;         // 摇杆背景触摸区域左边界坐标  
    public float joyStickBottomBorder;       // 摇杆背景触摸区域下边界坐标  
    public Vector2 defaultCenter;            // 摇杆中心位置（UI坐标系）  
    public Vector2 center;                   // 摇杆中心位置（UI坐标系）  
    public float sqrRadius;                  // 摇杆外圆半径的平方（UI坐标系）  
    public float radius;                     // 摇杆外圆半径（UI坐标系） 
    public Vector2 dir;                      // 圆心到触点的有向线段  
    public bool isPressed;                   // 标记摇杆是否被触摸  
    UICamera.MouseOrTouch currentTouch;      // 记录当前触点信息  
    Vector2 touchLocalPos;                   // 当前触点坐标 
    bool isout = false;

	public Vector2 gravityend = Vector2.zero;
 	float gravityOffsetX = 0.6f;
 	float xvale;
 	float yvale;
    void Awake()  
    {  
		// Update compares this squared value with dir.sqrMagnitude, so no square root is needed;
		// an outer circle 200 wide gives a radius of 100 and a sqrRadius of 10000.
		sqrRadius = outsideCircle.width * outsideCircle.width / 4;  
		radius = outsideCircle.width / 2;  
        joyStickAreaBtn.onPress += OnBtnPress;  
		BoxCollider boxCollider = gameObject.GetComponent<BoxCollider> ();

		// The collider's centre is moved to half its size, so it covers the area from the local
		// origin up to its size; defaultCenter is that same midpoint, so the idle stick sits in
		// the middle of the area.
		boxCollider.center = new Vector3 (boxCollider.size.x / 2.0f, boxCollider.size.y / 2.0f, 0);
		defaultCenter = new Vector2 (boxCollider.size.x / 2.0f, boxCollider.size.y / 2.0f);
        // The idle stick is drawn at 30% opacity, becomes fully opaque on a new press, and returns
        // to 0.3 on release.
        allstick.alpha=0.3f;
    }  
      public static Vector2 joystickAxis = Vector2.zero; 
    public static Vector2 gravityAxis=Vector2.zero;
    public  static Vector2 joystickend = Vector2.zero;

    public void OnBtnPress(GameObject obj, bool isPress)  
    {  
        // The stick is brightened only on the change from not pressed to pressed.
        if (!isPressed)
        {
            
            if (isPress)
            {
               
                allstick.alpha = 1f;
            }
        }
       
            isPressed = isPress;
        if (isPress)  
        {  
            currentTouch = UICamera.currentTouch;  
            touchLocalPos = new Vector2(currentTouch.pos.x/GlobalInf.ratioReltoUI, currentTouch.pos.y/GlobalInf.ratioReltoUI);  
            // dir is measured against the old centre, but SetCenter then moves the centre onto the
            // touch, so the next Update starts from a zero offset.
            dir = touchLocalPos - center;  
            {  
                          
                SetCenter(touchLocalPos);  
            }  
        }  
        else   
        {  
            allstick.alpha = 0.3f;
            currentTouch = null;  
            // Release resets only the joystick outputs; gravityAxis is left as it is.
            SetCenter(defaultCenter); 
            joystickAxis = Vector2.zero;
            joystickend=Vector2.zero;
        }  
    }  
  
  
    void Update()  
    {  
            if (GlobalInf.PlaneCtrlType == PLANECTRLTYPE.BUTTON)
            {
                if (isPressed)
                {
                    // currentTouch is stored by OnBtnPress, so the press has to be handled before
                    // this per-frame read.
                    touchLocalPos = new Vector2(currentTouch.pos.x / GlobalInf.ratioReltoUI,
                        currentTouch.pos.y / GlobalInf.ratioReltoUI);

                    dir = touchLocalPos - center;
					// With a radius of 100, an offset of (300,400) is outside the circle, so
					// joystickend becomes (0.6,0.8) and the knob is drawn at centre+(60,80). An
					// offset of (30,40) is inside, so the knob follows the touch and joystickend
					// is (0.3,0.4).
					if (dir.sqrMagnitude > sqrRadius) {
						joystickend=dir.normalized;
						SetInsideCircle(center + joystickend * radius);
					} else {
						SetInsideCircle(touchLocalPos);
						joystickend=dir/radius;
					}
                    setjoystick();
                    isout = false;
                }
                else
                {

                    // isout makes the reset run once after release instead of every frame; it is
                    // cleared again on the next pressed frame.
                    if (!isout)
                    {
                        isout = true;
                        allstick.alpha = 0.3f;
                        currentTouch = null;
                        SetCenter(defaultCenter);
                        joystickAxis = Vector2.zero;
                        joystickend = Vector2.zero;
                    }


                }
            }
            else
            {
					// The x value comes from acceleration.y shifted by gravityOffsetX and scaled
					// by 6, and the y value comes from acceleration.x scaled by 4. Both pass
					// through gravityCurve; an acceleration.y of -0.6 feeds 0 into the curve.
					gravityend = new Vector2 (gravityCurve.Evaluate((Input.acceleration.y+gravityOffsetX)*6.0f),gravityCurve.Evaluate((Input.acceleration.x)*4.0f));
					// This is a dead zone on y only: curve outputs smaller than 0.1 in size are
					// dropped to zero.
					if (Mathf.Abs (gravityend.y) < 0.1f) {
						gravityend.y=0.0f;
					}
                // At 60 fps the blend factor is about 0.17, so roughly a sixth of the remaining
                // gap closes each frame; when a frame takes longer than 0.1 s, Lerp clamps the
                // factor to 1 and the value snaps to the target.
                gravityAxis=Vector2.Lerp (gravityAxis, gravityend, Time.deltaTime*10);

            }
    }  

	public void setjoystick(){
		// joystickend is overwritten with the y-adjusted vector. Update recomputes joystickend
		// before every call, so the flip never stacks.
		xvale=joystickend.x;

		// When isinverty is false, y is negated, so a knob pushed upward gives a negative y.
		if (GlobalInf.isinverty) {
			yvale=joystickend.y;
		} else {
			yvale=-joystickend.y;
		}

		joystickend=new Vector2(xvale,yvale);
		joystickAxis = Vector2.Lerp(joystickAxis, joystickend, Time.deltaTime*10);
	}



    void OnEnable()  
    {  
        isPressed = false;  
        SetCenter(defaultCenter);  
      
    }  

  
    public void SetInsideCircle(Vector2 pos) {insideCircle.transform.localPosition = pos;}  
    public void SetOutsideCircle(Vector2 pos) {outsideCircle.transform.localPosition = pos;}  
    /// <summary>
    /// Both circles move together so the knob rests on the centre; afterwards Update moves only the
    /// inner circle.
    /// </summary>
    public void SetCenter(Vector2 pos)  
    {  
        center = pos;  
        outsideCircle.transform.localPosition = center;  
        insideCircle.transform.localPosition = center;  
    }  
}
