/*
 * Turns touch input into rotation of the object named group_outdoorscene and zoom of the child
 * Camera. Drags are relative: when a touch begins, the finger position and current angles are
 * stored as anchors, and each move sets an angle to its anchored value plus 0.2 degrees per pixel
 * of offset. One finger drags, while two fingers drag by their midpoint and pinch to zoom. With
 * neither one nor two fingers down, the last per-frame change keeps being added, shrunk by
 * dampingFactor each frame, so the scene coasts to a stop.
 */
using System;
using UnityEngine;

[Serializable]
public class OutdoorScript : MonoBehaviour {

    public float anchorX;

    public float anchorY;

    /// <summary>
    /// Degrees of spin about Y (rotationX) and of tilt about Z (rotationY); rotationY is held
    /// within -60 to 0.
    /// </summary>
    public float rotationX;

    public float rotationY;

    public float anchorAngleX;

    public float anchorAngleY;

    /// <summary>
    /// Finger spacing and field of view stored when a two-finger touch begins; pinch zoom is
    /// measured against them.
    /// </summary>
    public float anchorDistance;

    public float anchorFOV;

    /// <summary>
    /// Angle change over the last drag frame, replayed as inertia once the fingers lift.
    /// </summary>
    public float derivativeX;

    public float derivativeY;

    public float dampingFactor;

    public Texture doorTexture;

    /// <summary>
    /// With these defaults, before any touch the scene tilts 25 degrees and spins 0.05 degrees per
    /// frame without slowing, since dampingFactor is 1.
    /// </summary>
    public OutdoorScript() {
        rotationY = -25f;
        derivativeX = 0.05f;
        dampingFactor = 1f;
    }

    public virtual void Start() {
        GameObject.Find("group_outdoorscene").transform.rotation = (Quaternion.Euler(0, 0, rotationY) * Quaternion.Euler(0, rotationX, 0));
    }

    public virtual void Update() {
        GameObject go = GameObject.Find("group_outdoorscene");
        float distanceBetweenFingers;
        Vector2 centerBetweenFingers;
        float fov;
            if((Input.touchCount==1)){
                // Any touch switches to decaying inertia; nothing here sets dampingFactor back to
                // 1.
                dampingFactor=0.9f;
                if((Input.GetTouch(0).phase==TouchPhase.Began)){
                    this.anchorX=Input.GetTouch(0).position.x;
                    this.anchorY=Input.GetTouch(0).position.y;
                    this.anchorAngleX=this.rotationX;
                    this.anchorAngleY=this.rotationY;
                }
                else if((Input.GetTouch(0).phase==TouchPhase.Moved)){
                    // Negating the old angle here and adding the clamped new one later leaves the
                    // derivative equal to new minus old.
                    this.derivativeX=(-this.rotationX);
                    this.derivativeY=-this.rotationY;
                    this.rotationX=((this.anchorAngleX+((Input.GetTouch(0).position.x-this.anchorX)*-0.2f)));
                    this.rotationY=((this.anchorAngleY+((Input.GetTouch(0).position.y-this.anchorY)*0.2f)));
                    // Past 0 the tilt is clamped and re-anchored at the finger, so reversing
                    // responds at once: from anchorAngleY -10, a 100 px upward drag gives 10,
                    // clamped to 0, and moving back 5 px gives -1 instead of staying 0 until the
                    // drag is under 50 px.
                    if((this.rotationY<=0)){
                    }
                    else  {
                        this.rotationY=0;
                        this.anchorY=Input.GetTouch(0).position.y;
                        this.anchorAngleY=0;
                    }
                    if((this.rotationY>=-60)){
                    }
                    else  {
                        this.rotationY=-60;
                        this.anchorY=Input.GetTouch(0).position.y;
                        this.anchorAngleY=-60;
                    }
                    this.derivativeX+=this.rotationX;
                    this.derivativeY+=this.rotationY;
                    GameObject.Find("group_outdoorscene").transform.rotation = (Quaternion.Euler(0, 0, this.rotationY) * Quaternion.Euler(0, this.rotationX, 0));
                }
                else  {
                    if((Input.GetTouch(0).phase==TouchPhase.Ended))
                    {
                    }
                }
            }
            else if((Input.touchCount==2)){
                dampingFactor=0.9f;
                // When one finger lifts, re-anchor on the other so the following one-finger drag
                // does not jump from the old midpoint.
                if ((Input.GetTouch(0).phase!=TouchPhase.Ended) && (Input.GetTouch(1).phase==TouchPhase.Ended)) { // only first finger is moving
                    this.anchorX=Input.GetTouch(0).position.x;
                    this.anchorY=Input.GetTouch(0).position.y;
                    this.anchorAngleX=this.rotationX;
                    this.anchorAngleY=this.rotationY;
                    dampingFactor=0.9f;
                }
                else if ((Input.GetTouch(0).phase==TouchPhase.Ended) && (Input.GetTouch(1).phase!=TouchPhase.Ended)) { //only second finger is moving
                    this.anchorX=Input.GetTouch(1).position.x;
                    this.anchorY=Input.GetTouch(1).position.y;
                    this.anchorAngleX=this.rotationX;
                    this.anchorAngleY=this.rotationY;
                }
                else if((Input.GetTouch(0).phase==TouchPhase.Began)||(Input.GetTouch(1).phase==TouchPhase.Began)){
                    this.anchorX=((Input.GetTouch(0).position.x+Input.GetTouch(1).position.x)*0.5f);
                    this.anchorY=((Input.GetTouch(0).position.y+Input.GetTouch(1).position.y)*0.5f);
                    this.anchorAngleX=this.rotationX;
                    this.anchorAngleY=this.rotationY;
                    this.anchorDistance=Vector2.Distance(Input.GetTouch(0).position,Input.GetTouch(1).position);
                    this.anchorFOV=transform.Find("Camera").camera.fieldOfView;
                }
                else if((Input.GetTouch(0).phase==TouchPhase.Ended)&&(Input.GetTouch(1).phase==TouchPhase.Ended))
                {
                }
                else if((Input.GetTouch(0).phase==TouchPhase.Moved)||(Input.GetTouch(1).phase==TouchPhase.Moved))
                {
                    // Runs if either finger moved, even with the other stationary.
                    distanceBetweenFingers=Vector2.Distance(Input.GetTouch(0).position,Input.GetTouch(1).position);
                    centerBetweenFingers=((Input.GetTouch(0).position+Input.GetTouch(1).position)*0.5f);
                    this.derivativeX=(-this.rotationX);
                    this.derivativeY=-this.rotationY;
                    this.rotationX=((this.anchorAngleX+((centerBetweenFingers.x-this.anchorX)*-0.2f)));
                    this.rotationY=((this.anchorAngleY+((centerBetweenFingers.y-this.anchorY)*0.2f)));
                    if((this.rotationY<=0)){
                    }
                    else  {
                        this.rotationY=0;
                        this.anchorY=centerBetweenFingers.y;
                        this.anchorAngleY=0;
                    }
                    if((this.rotationY>=-60)){
                    }
                    else  {
                        this.rotationY=-60;
                        this.anchorY=centerBetweenFingers.y;
                        this.anchorAngleY=-60;
                    }
                    this.derivativeX+=this.rotationX;
                    this.derivativeY+=this.rotationY;
                    GameObject.Find("group_outdoorscene").transform.rotation = (Quaternion.Euler(0, 0, this.rotationY) * Quaternion.Euler(0, this.rotationX, 0));
                    // Spreading the fingers lowers the field of view: with anchorFOV 60, fingers
                    // 100 px further apart give 50.
                    fov=((this.anchorFOV+((this.anchorDistance-distanceBetweenFingers)*0.1f)));
                    // Held within 20 to 90 degrees, re-anchored at a limit like the tilt.
                    if((fov<=90)){
                    }
                    else  {
                        fov=90;
                        this.anchorDistance=distanceBetweenFingers;
                        this.anchorFOV=fov;
                    }
                    if((fov>=20)){
                    }
                    else  {
                        fov=20;
                        this.anchorDistance=distanceBetweenFingers;
                        this.anchorFOV=fov;
                    }
                    transform.Find("Camera").camera.fieldOfView=fov;
                }
            }
            else {
                // With derivative 10 and factor 0.9 the steps are 9, 8.1 and so on, about 90
                // degrees in total.
                this.derivativeX*=this.dampingFactor;
                this.derivativeY*=this.dampingFactor;
                this.rotationX+=this.derivativeX;
                this.rotationY+=this.derivativeY;
                // Clamped without re-anchoring; the derivative is not zeroed, so it keeps pressing
                // on the limit until it decays.
                if((this.rotationY<=0)){
                }
                else {
                    this.rotationY=0;
                }
                if((this.rotationY>=-60)){
                }
                else {
                    this.rotationY=-60;
                }
                go.transform.rotation=(Quaternion.Euler(0, 0, this.rotationY) * Quaternion.Euler(0, this.rotationX, 0));
            }
    }

    public virtual void OnGUI() {
        // Square button with side 5% of screen width, 10 px from the left and touching the bottom,
        // as GUI y grows downward; 40 px on an 800 px wide screen.
        if(GUI.Button(new Rect(10, (Screen.height-(Screen.width*0.05f)), Screen.width*0.05f, Screen.width*0.05f), doorTexture)){
            Application.LoadLevelAsync(0);
        }
    }

    public virtual void Main() {
    }
}
