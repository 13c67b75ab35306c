/*
 * Moves a Unity camera rig through several viewing modes and draws the menus and overlays for each
 * one. The modes are an orbiting exterior view, a narrated timed tour with subtitles, three guided
 * tours, a free tour with tappable data points, and a pannable, zoomable judgement image. The
 * integer `mode` is the shared state: setAction and EnterMode switch it, Update reads mouse and
 * touch input per mode, LateUpdate blends the free-tour camera rotation, and OnGUI draws per mode.
 * Menu buttons are eight-slot UnityScript Arrays built in Main and grouped into layouts.
 * activeNavigator selects the layout that Update hit-tests and DrawNewGUI paints.
 */
using UnityEngine;
using UnityScript.Lang;
[System.Serializable]
public class IndoorScript : MonoBehaviour {
    /// <summary>
    /// Rotation composed each LateUpdate in the free tour from rotationX, refRot and rotationY; it
    /// is also the start side of the blend when a new anchor arrives part-way through a slerp.
    /// </summary>
    protected Quaternion quat;
    /// <summary>
    /// Values used in this class: -5 after the menu button action, -2 info overlay over a tour, -1
    /// menu, 0 exterior, 1 in-time tour, 2 guided tours, 3 free tour, 4 judgement, 5 museum info, 6
    /// settings, 7 credits, 8 about.
    /// </summary>
    protected int mode;
	/// <summary>
	/// Guided tour index from 0 to 2; the clip played is "GuidedTour" plus subMode+1, and OnGUI
	/// steps it forward when a clip ends.
	/// </summary>
	protected int subMode;
	/// <summary>
	/// The mode that a tap on the menu or the info overlay returns to.
	/// </summary>
	protected int previousMode;
	
	//these variables are used for touch control on devices
	protected float fovScrollBarValue=70.0f;

	/// <summary>
	/// Rotation values captured when an exterior-view touch begins, so a drag adds its offset to
	/// where the view already was.
	/// </summary>
	protected float anchorAngleX; //these four variables are used to store the current
	protected float anchorAngleY; //anchor status during touch (use to be a Vector3, 
	/// <summary>
	/// Finger spread when a pinch began; pinch zoom is computed from the change relative to this.
	/// </summary>
	protected float anchorDistance; //but not serializable
	/// <summary>
	/// Field of view when a pinch began or when a data point was hit; LateUpdate also lerps toward
	/// it away from a target.
	/// </summary>
	protected float anchorFOV;
	/// <summary>
	/// outdoorZoom captured at pinch start in the exterior view.
	/// </summary>
	protected float anchorZoom;
	/// <summary>
	/// Last per-frame rotation change in the exterior view; with no touch it is multiplied by
	/// dampingFactor each frame, so the view coasts to a stop.
	/// </summary>
	protected float derivativeX = 0.05f; //these values are used to compute motion damping when touch is released
	protected float derivativeY;
	/// <summary>
	/// Stays 1.0 until the first exterior touch, then 0.9, so a coast of 2 degrees per frame
	/// becomes 1.8, then 1.62 and so on.
	/// </summary>
	protected float dampingFactor = 1.0f;
	/// <summary>
	/// Scales the orbit offset (4000,450,0); pinching keeps it between 0.6 and 1.3.
	/// </summary>
	protected float outdoorZoom = 1.0f;
	
	//judgement scene
	protected float judgeCenterX;
	/// <summary>
	/// judgeCenterX/Y is the point of the judgement image, in its own judgeSizeX by judgeSizeY
	/// pixel space, that is drawn at screen centre.
	/// </summary>
	protected float judgeCenterY;
	/// <summary>
	/// judgeZoomX/Y is the width and height of the image region that fills the screen; Y always
	/// follows X by the screen aspect ratio.
	/// </summary>
	protected float judgeZoomX;
	protected float judgeZoomY;
	protected float judgeSizeX;
	protected float judgeSizeY;
	protected int judgeMode;
	
	/// <summary>
	/// View state captured at touch start, so pans and pinches are applied relative to it rather
	/// than accumulated each frame.
	/// </summary>
	protected float anchorJudgeCenterX;
	protected float anchorJudgeCenterY;
	protected float anchorJudgeZoomX;
	protected float anchorJudgeZoomY;
	
	/// <summary>
	/// Set in Start to 1024/Screen.width, so drags are measured as if on a 1024-wide screen; on a
	/// 2048-wide screen it is 0.5.
	/// </summary>
	protected float sensitivityFactor=1.0f;
	
	protected float targetTime=-1; //the time of each data point
	protected float returnTime=-1; //the time it takes to return from a free tour setting
	protected float targetFov=20; //continen temporary setting only when entering a free tour point
	protected bool gotTarget; //if we got a data point from free tour but haven't enter it yet
	/// <summary>
	/// Set by LateUpdate when it takes up gotTarget; while set, Update seeks the FreeTour clip
	/// toward targetTime and LateUpdate slerps from startRot.
	/// </summary>
	protected bool hasTarget;
	/// <summary>
	/// Set when the info text is dismissed; Update clears it and unpauses once the clip is back at
	/// returnTime.
	/// </summary>
	protected bool returning;
	/// <summary>
	/// Signed seek distance at the start of a seek; its absolute value caps the ramp ranges in
	/// LateUpdate so short seeks still blend fully.
	/// </summary>
	protected float targetTimeLeft;
	
	
	/// <summary>
	/// Frames counted down in the exterior view while no finger is down; below zero OnGUI shows the
	/// tutorial and sets tutorialShown, which stops the count. Any touch resets it to 3600.
	/// </summary>
	protected int tutorialTimer = 30;
	protected bool tutorialShown;

	public Texture tutorialTexture;

	/// <summary>
	/// The code also reads w as the field of view for that point, and the index comes from the hit
	/// collider's name.
	/// </summary>
	public Vector4[] targetData; //targetData.x/y/z = rotationX/rotationY/targetTime
	public GUIStyle subtitleStyle;
	public Font[] guiFonts;
	public Font[] subtitleFonts;	
	public GUISkin customSkin;
	
	/// <summary>
	/// Parallel lists filled by ParseSRT in ascending time; text n shows from srtTimes[n] until
	/// srtTimes[n+1], and blank texts fill gaps.
	/// </summary>
	protected Array srtTimes = new Array();
	protected Array srtTexts = new Array();
	
	/// <summary>
	/// Indexed by the number in the tapped collider's name minus one, in step with targetData.
	/// </summary>
	public TextAsset[] freeTourTexts;
	
	public float defaultFOV = 70;
	
    /// <summary>
    /// X and Y are degrees per reference pixel of drag, Z is field-of-view degrees per pixel of
    /// pinch, and ZZ is outdoorZoom per pixel of pinch.
    /// </summary>
    public float sensitivityX = 0.25f;
    public float sensitivityY = 0.25f;
	public float sensitivityZ = 0.25f;
	public float sensitivityZZ = 0.002f;
    protected float minimumX = -360f;
    protected float maximumX = 360f;
    protected float minimumY = -60f;
    protected float maximumY = 60f;	
	/// <summary>
	/// Screen position, from the bottom left, of the touch or two-finger midpoint where the current
	/// drag began.
	/// </summary>
	protected float anchorX;
	protected float anchorY;	
    /// <summary>
    /// In the exterior view these are absolute orbit angles, with Y kept between -70 and 0; in the
    /// free tour they are drag offsets or the data point's rotation, applied around refRot.
    /// </summary>
    protected float rotationX;
    protected float rotationY;
	/// <summary>
	/// Blend parameter for LateUpdate's slerps, from 0 to 1; scrubbing the timeline sets it to 1,
	/// which ends any blend.
	/// </summary>
	private float quatT = 1;
	
	/// <summary>
	/// Base rotation captured when a free-tour drag starts, so drags rotate relative to it.
	/// </summary>
	private Quaternion refRot;
	
	protected float hScrollbarValue=0;
	
	/// <summary>
	/// Read by Update to set clip speeds and toggled by the play or pause button in OnGUI.
	/// </summary>
	protected bool paused;
	/// <summary>
	/// While true, OnGUI shows infoText in the bottom quarter instead of the playback controls, and
	/// the free tour ignores new picks.
	/// </summary>
	protected bool infoTextActive;
	/// <summary>
	/// hasAnchor marks a finger drag that may steer; gotAnchor, in the free tour, is a one-frame
	/// signal that LateUpdate consumes to recapture refRot.
	/// </summary>
	protected bool hasAnchor=false;
	protected bool gotAnchor=false;
	protected string infoText;
//GUI
	
	//textures
	public Texture playTexture;
	public Texture pauseTexture;
	public Texture topBarTexture;
	public Texture bottomBarTexture;
	
	public Texture mainMenuTexture;
	public Texture menuButtonTexture;
	public Texture googleMapsTexture;
	public Texture museumLogoTexture;
	
	public Texture subtitlesButtonTexture;
	public Texture highlightsButtonTexture; //转为隐藏
	public Texture musicButtonTexture; //音乐
	public Texture mapButtonTexture;
	public Texture audioButtonTexture;  //安静
	
	public Texture subtitlesButtonHighTexture;
	public Texture highlightsButtonHighTexture;
	public Texture musicButtonHighTexture;
	public Texture mapButtonHighTexture;
	public Texture audioButtonHighTexture;
	
	public Texture judgementOverlayTexture;
	
	public Texture museumInfoTexture;
	public Texture aboutTexture;

	
	//make gui feel right on devices
	public float widthRatio;
	public float topIconWidth;
	public float topIconPlaceY;
	
	/// <summary>
	/// Toggle entries shared by reference between several layouts, so a toggle made in one layout
	/// shows in all of them.
	/// </summary>
	public Array musicOnArray = new Array();
	public Array mapOnArray = new Array();
	
	/// <summary>
	/// Each layout is a list of eight-slot entries; Main fills them, and activeNavigator points at
	/// the one in use.
	/// </summary>
	public Array generalSceneOverlay = new Array();
	
	public Array mainMenuLayout = new Array();
	public Array judgeOldScene = new Array();
	public Array judgeNewScene = new Array();
	public Array minimalMenu = new Array();
	public Array museumInfoMenu = new Array();
	
	public Array choraInTimeOverlay = new Array();
	
	public Array freeToureOverlay = new Array();
	
	/// <summary>
	/// Start value comes from the constructor, so the first Update and OnGUI have a layout to read.
	/// </summary>
	public Array activeNavigator;
	
	public Texture blackTexture;
	public Texture infoBackTexture;
	public Texture backTexture;
	public Texture[] judgeTextures;
	public Texture[] judgeSwitchTextures;
	public Texture mapTexture;
	public Texture mapCameraTexture;
	
	//the soundtrack audio source
	public AudioSource backgroundAudio;
	
	public AudioSource inTimeAudio;
	
	public Texture[] toggleSelected;
	public Texture[] toggleUnselected;
	public Texture[] horizSlider;
	public Texture[] horizSliderThumbHover;
	public Texture[] horizSliderThumbNormal;
	
	public string[] settingsStrings;
	public bool subtitlesOn = true;
	public bool highlightsOn = true;
	public bool mapOn = true;
	public float voiceVolume = 1.0f;
	public float musicVolume = 0.25f;
	
	/// <summary>
	/// Step added to mapState on each OnGUI call; tapping the map negates it. Its negative start
	/// keeps the map closed.
	/// </summary>
	protected float mapOpen = -0.03f;
	/// <summary>
	/// Map openness from 0 (small) to 1 (large), clamped in OnGUI.
	/// </summary>
	protected float mapState;
	/// <summary>
	/// Built in OnGUI in bottom-left screen coordinates, matching Input positions, so Update can
	/// hit-test touches against it directly.
	/// </summary>
	protected Rect mapRect;
	
	/// <summary>
	/// Names passed to GameObject.Find; Start rescales their GUITexture insets, and the in-time
	/// tour plays their animations alongside the camera clip.
	/// </summary>
	public string[] inTimeAnimations = new string[]{"anim_intime1","intime_kariye_text","intime_chora_text","intime_chora_latince_text","intime_chora_historic_map",
		"intime_metokites","intime_meryem_chora","intime_cami_mihrap","intime_cami_kapak","HL_big","minaret",
		"belltower","HL2","HL8_anakubbe","HL9_innernartex","HL10_outernartex","HL5_parekles","HL_belltower",
		"HL1_payanda","hl_minaret"};
		
	public TextAsset inTimeSubtitle;
	
	/// <summary>
	/// The in-time audio, object set and camera clip currently driven; EnterMode(1) points them at
	/// the inTime fields.
	/// </summary>
	public AudioSource activeITAudio;
	public string[] activeITAnimations;
	public AnimationState activeITCameraAnim;

	/// <summary>
	/// Rotation at the moment a data point was taken up; LateUpdate slerps from it to quat as the
	/// seek nears its end.
	/// </summary>
	protected Quaternion startRot;
	protected Vector2 scrollPosition = new Vector2(0,0);
	protected string testString="Test\nTest\nTest\nTest\nTest\nTest\nTest\nTest\nTest\nTest\nTest\nTest\nTest\nTest\nTest\nTest\nTest\nTest\nTest\nTest\nTest\nTest\nTest\nTest\nTest\nTest\nTest\nTest\nTest\nTest\nTest\nTest\nTest\nTest\nTest\nTest\n";

	public IndoorScript(){
		activeNavigator = mainMenuLayout;
	}
		
	/// <summary>
	/// Reads SRT cues as fixed four-line blocks: index, timing, one text line, blank. Each cue adds
	/// its text at its start time. When a cue starts later than the previous one ended, a blank
	/// entry is added first, so captions clear in the gap. A final blank entry goes at the last end
	/// time. Example: one cue "00:01:02,500 --&gt; 00:01:05,000" gives times [0, 62.5, 65] with
	/// texts ["", text, ""].
	/// </summary>
	public virtual void ParseSRT(TextAsset subtitle){
		// Cleared first so that re-entering the in-time tour does not append a second copy.
		srtTimes.Clear();
		srtTexts.Clear();
		string[] lines=subtitle.text.Split("\n"[0]);
		int lineCount=0;
		float tempLastTime=0;
		float currentTime=0;
		float lastTime=0;
		foreach(string line in lines){
			if(lineCount==1){
				// Splitting on colon, comma and space gives start hours, minutes, seconds and
				// milliseconds at 0 to 3, the arrow at 4, and the end fields at 5 to 8.
				string[] parts=line.Split(new char[]{":"[0],","[0]," "[0]});
				float i1=float.Parse(parts[0]);
				float i2=float.Parse(parts[1]);
				float i3=float.Parse(parts[2]);
				float i4=float.Parse(parts[3]);
				float j1=float.Parse(parts[5]);
				float j2=float.Parse(parts[6]);
				float j3=float.Parse(parts[7]);
				float j4=float.Parse(parts[8]);
				// Saves the previous cue's end before it is overwritten, for the gap check on the
				// text line.
				lastTime=tempLastTime;
				// Example: 00:01:02,500 gives 500/1000 + 2 + (1 + 0*60)*60 = 62.5 seconds.
				currentTime=(i4/1000)+i3+(i2+i1*60)*60;
				tempLastTime=(j4/1000)+j3+(j2+j1*60)*60;
			}
			if(lineCount==2){
				if(lastTime!=currentTime){
					srtTimes.Push(lastTime);
					srtTexts.Push("");
				}
				srtTimes.Push(currentTime);
				srtTexts.Push(line);
			}
			lineCount+=1;
			if(lineCount==4)lineCount=0;
		}
		// Closing blank entry, so the last caption disappears when its cue ends.
		srtTimes.Push(tempLastTime);
		srtTexts.Push("");
	}
	
    /// <summary>
    /// Stops every camera tour clip, the in-time object animations and the in-time audio; used when
    /// returning to the main menu and before a guided tour starts.
    /// </summary>
    public virtual void resetAnimations(){
		StopCameraAnimation("GuidedTour1");
		StopCameraAnimation("GuidedTour2");
		StopCameraAnimation("GuidedTour3");
		StopCameraAnimation("FreeTour");
		StopCameraAnimation("InTimeTour");
		StopObjectAnimations(inTimeAnimations);
		inTimeAudio.Stop();
	}
    /// <summary>
    /// Restores saved map and music settings into the toggle entries, scales fonts, skins and
    /// overlays to the screen, and then enters the exterior view.
    /// </summary>
    public virtual void Start(){
		mapOn = (PlayerPrefs.GetInt("MapOn",1)>0);
		musicVolume = PlayerPrefs.GetFloat("MusicVolume",0.25f);
		
		
		// Slot 7 holds the toggle's on state for drawing and for choosing the action; slot 6 stays
		// true so a tap keeps flipping it.
		if(!(musicVolume <= 0)){
			musicOnArray[6]=true;
			musicOnArray[7]=true;
		}else{
			musicOnArray[6]=true;
			musicOnArray[7]=false;
		}
		if(mapOn){
			mapOnArray[6]=true;
			mapOnArray[7]=true;
		}else{
			mapOnArray[6]=true;
			mapOnArray[7]=false;
		}
		
		backgroundAudio.Play();
		transform.Find("Camera").camera.cullingMask=(1<<8)|(1<<1);
		GameObject.Find("chora_outdoor").transform.rotation=Quaternion.Euler(0,0,rotationY)*Quaternion.Euler(0,rotationX,0);
        // Example: on a 768-wide screen this is about 1.33, so a 100-pixel drag counts as 133
        // reference pixels.
        sensitivityFactor = 1024f/Screen.width;
		subMode=0;
		activeITAudio = inTimeAudio;
		activeITAnimations = inTimeAnimations;
		activeITCameraAnim = animation["InTimeTour"];
		
		// Insets are authored for 2048 by 1536 and scaled on each axis; on 1024 by 768 an inset of
		// (200,100,400,300) becomes (100,50,200,150).
		foreach (string s in inTimeAnimations){
			GUITexture tempGUITex=GameObject.Find(s).guiTexture;
			if(tempGUITex != null){
				Rect tempInset = tempGUITex.pixelInset;
				tempInset.x =tempInset.x *(Screen.width/2048f);
				tempInset.y=tempInset.y*(Screen.height/1536f);
				tempInset.width=tempInset.width*(Screen.width/2048f);
				tempInset.height=tempInset.height*(Screen.height/1536f);
				tempGUITex.pixelInset = tempInset;
			}
		}
		
		// Initial judgement view shows half the image width, centred on the image; on 1024 by 768,
		// judgeZoomX is 1024 and judgeZoomY is 768.
		judgeSizeX = 2048;
		judgeSizeY = 1750;
        judgeZoomX = judgeSizeX/2;
		judgeZoomY = judgeZoomX/Screen.width*Screen.height;
        judgeCenterX = 1024;
        judgeCenterY = 875;
        judgeMode = 0;//0=old, 1=new
		if(Screen.width==2048) subtitleStyle.font = subtitleFonts[1];
		else  subtitleStyle.font = subtitleFonts[0];
		// Skin sizes are authored for 1024 by 768; on a 1536-high screen, 10*1536/768 gives 20.
		customSkin.horizontalScrollbar.fixedHeight = 10*Screen.height/768;
		customSkin.horizontalScrollbarThumb.fixedHeight = 10*Screen.height/768;
		customSkin.horizontalSlider.fixedHeight = 20*Screen.height/768;
		customSkin.horizontalSliderThumb.fixedHeight = 20*Screen.height/768;
		customSkin.verticalScrollbar.fixedWidth = 25*Screen.width/1024;
		customSkin.verticalScrollbarThumb.fixedWidth = 25*Screen.width/1024;
		customSkin.toggle.fixedWidth = 90*Screen.width/1024;
		customSkin.toggle.fixedHeight = 15*Screen.height/768;
		// Picks the slider art set by screen width, with index 1 only at 2048 or wider.
		if(Screen.width<2048){
			customSkin.horizontalSlider.normal.background = (Texture2D)horizSlider[0];
			customSkin.horizontalSliderThumb.normal.background = (Texture2D)horizSliderThumbNormal[0];
			customSkin.horizontalSliderThumb.hover.background = (Texture2D)horizSliderThumbHover[0];
		}else{
			customSkin.horizontalSlider.normal.background = (Texture2D)horizSlider[1];
			customSkin.horizontalSliderThumb.normal.background = (Texture2D)horizSliderThumbNormal[1];
			customSkin.horizontalSliderThumb.hover.background = (Texture2D)horizSliderThumbHover[1];
		}
		
        // Entered last, so the rig is placed after the camera, skins and overlays are set up.
        EnterMode(0);
    }
	
    /// <summary>
    /// Restarts every clip on each named object from time 0 at full weight on layer 1. Each name
    /// must find an active object that has an Animation component.
    /// </summary>
    public virtual void StartObjectAnimations(string[] anims){
		foreach (string s in anims){
			foreach (AnimationState each in GameObject.Find(s).animation){
				each.time = 0.0f;
				each.speed = 1.0f;
				each.layer = 1; 
				each.weight = 1.0f;
				each.enabled = true;
			}
		}
	}
	
    /// <summary>
    /// Speed 0 freezes the clips at their current time; ResumeObjectAnimations sets speed 1 to
    /// continue from there.
    /// </summary>
    public virtual void PauseObjectAnimations(string[] anims){
		foreach (string s in anims){
			foreach(AnimationState each in GameObject.Find(s).animation){
				each.speed=0;
			}
		}
	}
	
    public virtual void SetObjectAnimationsSpeed(string[] anims,float speed){
		foreach (string s in anims){
			foreach(AnimationState each in GameObject.Find(s).animation){
				each.speed=speed;
			}
		}
	}
	
    /// <summary>
    /// Moves the clips' time without changing their speed, so a paused set stays paused at the new
    /// time.
    /// </summary>
    public virtual void SeekObjectAnimations(string[] anims,float time){
		foreach (string s in anims){
			foreach(AnimationState each in GameObject.Find(s).animation){
				each.time=time;
			}
		}
	}
    public virtual void ResumeObjectAnimations(string[] anims){
		foreach (string s in anims){
			foreach(AnimationState each in GameObject.Find(s).animation){
				each.speed=1.0f;
			}
		}
	}
    /// <summary>
    /// Rewinds to 0 and freezes, but leaves the clips enabled and weighted.
    /// </summary>
    public virtual void StopObjectAnimations(string[] anims){
		foreach (string s in anims){
			foreach(AnimationState each in GameObject.Find(s).animation){
				each.time=0.0f;
				each.speed=0.0f;
			}
		}
	}
    /// <summary>
    /// Same restart as for objects, but for a clip on this rig's own Animation component.
    /// </summary>
    public virtual void StartCameraAnimation(string name){
		AnimationState anim=animation[name];
		anim.time=0.0f;
		anim.speed=1;	
		anim.layer=1;
		anim.weight=1.0f;
		anim.enabled=true;
	}
	
    /// <summary>
    /// Overload for a state already looked up, used with activeITCameraAnim.
    /// </summary>
    public virtual void StartCameraAnimation(AnimationState anim){
		anim.time=0.0f;
		anim.speed=1;	
		anim.layer=1;
		anim.weight=1.0f;
		anim.enabled=true;
	}
	
    /// <summary>
    /// Disables the clip and zeroes its weight so it no longer moves the rig; its time is left
    /// alone, and StartCameraAnimation rewinds it.
    /// </summary>
    public virtual void StopCameraAnimation(string name){
		AnimationState anim=animation[name];
		anim.speed=0.0f;	
		anim.layer=0;
		anim.weight=0.0f;
		anim.enabled=false;
	}

    /// <summary>
    /// Switches the rig, camera, clips and audio to a new mode. Modes 2, 1, 3 and 0 have setup
    /// branches; for the others only the stop branches run. Pending free-tour target and info flags
    /// are cleared first, so a seek in progress does not carry into the new mode.
    /// </summary>
    public virtual void EnterMode(int newMode){
		Transform cam = transform.Find("Camera");
		gotTarget = false; //can only hit one data point at a time, but an action can cancel it
		hasTarget = false;
		returning = false;
		infoTextActive = false;
		Vector3 temp_vec3;
		if(newMode==2){
			// subMode is kept when coming from mode 2 or -2. This lets OnGUI step to the next
			// tour, and lets setAction preset it: "lifeOfChrist" sets subMode 1 and mode 2, so
			// GuidedTour2 starts.
			if(mode!=2 && mode!=-2){ //para animations support
			    subMode=0;
			}
			cam.camera.cullingMask=(1<<8)|(1<<1);
			cam.camera.fieldOfView=defaultFOV;
			temp_vec3 = cam.transform.localEulerAngles;
			temp_vec3.y = 270;
			cam.transform.localEulerAngles = temp_vec3;
			// Stops every tour clip, including the previous guided tour, before the chosen one
			// restarts from 0.
			resetAnimations();
			StartCameraAnimation("GuidedTour"+(subMode+1));
			backgroundAudio.volume = musicVolume;
			paused = false;
		}else{
			StopCameraAnimation("GuidedTour1");
			StopCameraAnimation("GuidedTour2");
			StopCameraAnimation("GuidedTour3");
			backgroundAudio.volume = musicVolume;
		}
		if(newMode==1){
			cam.camera.cullingMask=(1<<10)|(1<<9)|(1<<8)|(1<<1);
			cam.camera.fieldOfView=60;
			temp_vec3 = cam.transform.localEulerAngles;
			temp_vec3.y = 270;
			cam.transform.localEulerAngles = temp_vec3;
			// The active set is pointed back at the in-time fields and subtitles are reparsed;
			// then the clip, objects and audio all restart from 0 so they stay in step.
			activeITCameraAnim = animation["InTimeTour"];
			activeITAnimations = inTimeAnimations;
			activeITAudio = inTimeAudio;
			ParseSRT(inTimeSubtitle);
			StartCameraAnimation(activeITCameraAnim);
			StartObjectAnimations(activeITAnimations);
			activeITAudio.time=0.0f;
			activeITAudio.Play();
			backgroundAudio.volume = musicVolume;
			paused = false;
		}else{
			StopCameraAnimation("InTimeTour");
			StopObjectAnimations(activeITAnimations);
			activeITAudio.Stop();
			// In mode 2 the volume was already set in the branch above.
			if(newMode!=2)backgroundAudio.volume = musicVolume;
		}
		if(newMode==3){
			if(highlightsOn) cam.camera.cullingMask=(1<<13)|(1<<12)|(1<<1);
			else cam.camera.cullingMask=(1<<8)|(1<<1);
			cam.camera.fieldOfView=defaultFOV;
			temp_vec3 = cam.transform.localEulerAngles;
			temp_vec3.y = 180;
			cam.transform.localEulerAngles = temp_vec3;
			StartCameraAnimation("FreeTour");
			paused = false;
		}
		// The rig is placed from the current rotation and zoom; the reset values set below take
		// effect when Update next recomputes the orbit with no finger down.
		if(newMode==0){
			transform.Find("Camera").camera.cullingMask=(1<<9)|(1<<1);
			transform.position=Vector3.zero;
            transform.rotation=Quaternion.Euler(0,-rotationX,0)*Quaternion.Euler(0,0,-rotationY);
			// Orbit placement: start at the origin, turn by yaw then by tilt, then move out along
			// the local offset; at zoom 0.8 the offset is (3200,360,0).
			transform.position = transform.TransformPoint(new Vector3(4000,450,0)*outdoorZoom);
			temp_vec3 = cam.transform.localEulerAngles;
			temp_vec3.y = 270;
			cam.transform.localEulerAngles = temp_vec3;
			rotationX=240;
			rotationY=0;
			outdoorZoom=0.8f;
			GameObject.Find("minaret").renderer.enabled=true;
			SeekObjectAnimations(new string[]{"minaret"},300);
			gotAnchor=false;
		}
		// Assigned last because the guided-tour branch above reads the old mode.
		mode = newMode;
	}
	
	/// <summary>
	/// Remembers the current mode for a tap to return to, and clears tutorialShown so the exterior
	/// tutorial can show again.
	/// </summary>
	public virtual void EnterMenu(){
		previousMode=mode;
		mode=-1;
		paused = true;
		tutorialShown = false;
	}
	
	public virtual void EnterSettings(){
		mode=6;
		paused = true;
	}

    /// <summary>
    /// Converts the click to GUI coordinates, with y measured from the top, so it matches the entry
    /// rects built in Main. It then returns the action of the first entry in list order whose rect
    /// contains the point, or null. An entry whose slot 7 is true returns slot 1 instead of slot 0.
    /// Entries whose slot 6 is true flip slot 7 after choosing, so the music toggle returns
    /// "musicOff" and then "musicOn" on alternate taps.
    /// </summary>
    public virtual object checkForNewMenuAction(Array menuArray, Vector2 point){
        point.y=Screen.height-point.y;
		object returnAction=null;
        foreach(Array each in menuArray){
        	Rect buttonRect=(Rect)each[5];
        	// Entries with no action, such as the full-screen main menu image, are skipped so they
        	// do not swallow taps meant for hotspots listed after them.
        	if(buttonRect.Contains(point)&&!"narrativeCycles".Equals(each[0])&&each[0]!=null){
				Debug.Log(point.ToString()+each[5]);
				if(true.Equals(each[7])){
					returnAction=each[1];
				}else{
					returnAction=each[0];
				}
				if(true.Equals(each[6])){
					each[7]=!true.Equals(each[7]);
				}
        		return returnAction;
        	}
        }
		return null;
    }
	
		/// <summary>
		/// Dispatches a menu action string; strings not listed are ignored. Display toggles set
		/// flags, and volume and map actions also save to PlayerPrefs. Navigation actions pick a
		/// layout and then enter the mode.
		/// </summary>
		public virtual void setAction(object action){
			if("mapOn".Equals(action)){
				mapOn=true;
				PlayerPrefs.SetInt("MapOn",1);
			}else if("mapOff".Equals(action)){
				mapOn=false;
				PlayerPrefs.SetInt("MapOn",0);
			}else if("subtitlesOn".Equals(action)){
				subtitlesOn=true;
			}else if("subtitlesOff".Equals(action)){
				subtitlesOn=false;
			}else if("highlitesOn".Equals(action)){
				highlightsOn=true;
			}else if("highlitesOff".Equals(action)){
				highlightsOn=false;
			}else if("audioOn".Equals(action)){
				activeITAudio.volume = 1.0f;
				voiceVolume = 1.0f;
				PlayerPrefs.SetFloat("VoiceVolume",voiceVolume);
			}else if("audioOff".Equals(action)){
				activeITAudio.volume = 0;
				voiceVolume = 0;
				PlayerPrefs.SetFloat("VoiceVolume",voiceVolume);
			}else if("musicOn".Equals(action)){
				backgroundAudio.volume = 0.25f;
				musicVolume = 0.25f;
				PlayerPrefs.SetFloat("MusicVolume",musicVolume);
			}else if("musicOff".Equals(action)){
				backgroundAudio.volume = 0;
				musicVolume = 0;
				PlayerPrefs.SetFloat("MusicVolume",musicVolume);
			}else if("menuButtonAction".Equals(action)){
				// Mode -5 matches none of the per-mode branches in Update or OnGUI, so only the
				// bars and the main menu layout are active.
				mode = -5;
				resetAnimations();
				activeNavigator = mainMenuLayout;
			}else if("museumInfoNonNavigating".Equals(action)){ //museum info over the tour, a tap goes back
				// A second tap on the logo returns to the tour and unpauses; the first tap
				// remembers the tour mode and pauses.
				if(mode==-2){
					paused = false;
					mode=previousMode;
				}else{
					previousMode=mode;
					mode=-2;
					paused = true;
				}
			}else if("museumInfo".Equals(action)){
				activeNavigator=museumInfoMenu;
				EnterMode(5);
			}else if("googleMapsAction".Equals(action)){
				Application.OpenURL("http://maps.google.com/maps?q=41.030987,28.939147");
			}else if("credits".Equals(action)){
				activeNavigator=generalSceneOverlay;
				EnterMode(7);
			}else if("choraInTime".Equals(action)){
				activeNavigator=choraInTimeOverlay;
				EnterMode(1);
			}else if("exteriorView".Equals(action)){
				activeNavigator=minimalMenu;
				EnterMode(0);
			}else if("freeTour".Equals(action)){
				activeNavigator=freeToureOverlay;
				EnterMode(3);
			}else if("narrativeCycles".Equals(action)){
				activeNavigator=generalSceneOverlay;
				subMode = 0;
				EnterMode(2);
			}else if("lifeOfVirginMarry".Equals(action)){
				activeNavigator=generalSceneOverlay;
				subMode = 0;
				EnterMode(2);
			}else if("lifeOfChrist".Equals(action)){
				activeNavigator=generalSceneOverlay;
				subMode = 1;
				// mode is set to 2 before EnterMode so its subMode check keeps the preset value.
				mode = 2;
				EnterMode(2);
			}else if("ministryOfChrist".Equals(action)){
				activeNavigator=generalSceneOverlay;
				subMode = 2;
				mode = 2;
				EnterMode(2);
			}else if("lastJudgement".Equals(action)){
				activeNavigator=judgeOldScene;
				judgeMode = 0;
				EnterMode(4);
			}else if("aboutChoraApp".Equals(action)){
				activeNavigator=generalSceneOverlay;
				EnterMode(8);
			}else if("judgeMenuNew".Equals(action)){
				activeNavigator=judgeNewScene;
				judgeMode = 1;
				EnterMode(4);
			}else if("judgeMenuOld".Equals(action)){
				activeNavigator=judgeOldScene;
				judgeMode = 0;
				EnterMode(4);
			}
		}
	
        /// <summary>
        /// A click that hits a menu entry is handled first and skips the per-mode input for that
        /// frame. Otherwise the current mode's input is processed: playback state for tours,
        /// picking and dragging for the free tour, pan and pinch for the judgement image, taps that
        /// leave menus, and orbiting for the exterior view.
        /// </summary>
        public virtual void Update(){
            object touchReturn = null;
            if (Input.GetMouseButtonDown(0)){
				touchReturn = checkForNewMenuAction(activeNavigator,Input.mousePosition);
			}
			if(touchReturn != null){
				setAction(touchReturn);
				Debug.Log("Menu action="+touchReturn);
			}else if(mode==1){
				// Applies the pause flag to the clip, objects and audio every frame, so the pause
				// button in OnGUI takes effect here.
				if(paused==true){
					activeITCameraAnim.speed=0;
					PauseObjectAnimations(activeITAnimations);
					activeITAudio.Pause();
				}else{
					activeITCameraAnim.speed=1;
					ResumeObjectAnimations(activeITAnimations);
					if(!activeITAudio.isPlaying)activeITAudio.Play();
				}
			}else if(mode==2){
				animation["GuidedTour"+(subMode+1)].speed = paused ? 0 : 1;
				// mapRect and mousePosition are both bottom-left based, so they compare directly.
				if (Input.GetMouseButtonDown(0) && mapRect.Contains(Input.mousePosition) && mapOn==true) mapOpen = -mapOpen; 
			}else if(mode==3){ //free tour
				
				bool tempInfo = infoTextActive; //to see if infotext got changed by the pause/play button
				// Picking is allowed only when no target is waiting and no info text is showing,
				// so one data point is handled at a time.
				if(Input.GetMouseButtonDown(0) && !gotTarget && !infoTextActive){
					Transform cam = transform.Find("Camera");
                    Ray ray = cam.camera.ScreenPointToRay(Input.mousePosition);
                    RaycastHit hit = new RaycastHit();
                    if(Physics.Raycast(ray, out hit, 4000)){
						string[] nameParts = hit.collider.name.Split(new char[]{"_"[0]}); //splices out name of the data point
						// The fourth underscore-separated part of the collider name is a 1-based
						// point number; a name ending in "_3" selects index 2.
						int pointIndex = int.Parse(nameParts[3])-1;
						infoText=freeTourTexts[pointIndex].text;
						infoTextActive = true;
						gotTarget = true;
						
						anchorFOV = transform.Find("Camera").camera.fieldOfView;
						
						// Records where to seek, where to come back to, the signed distance for
						// the ramp, the target field of view and the target rotation offsets.
						targetTime = targetData[pointIndex].z;
						returnTime = animation["FreeTour"].time;
						targetTimeLeft = targetTime-returnTime;
						targetFov = targetData[pointIndex].w;
						rotationX = targetData[pointIndex].x;
						rotationY = targetData[pointIndex].y;
					}
				}
				if(infoTextActive){
					// On the frame the panel opened, tempInfo is still false, so the tap that
					// opened it cannot also close it.
					if(tempInfo && infoTextActive && Input.GetMouseButtonDown(0)){
					// The panel fills the bottom quarter and mousePosition.y is measured from the
					// bottom, so only taps above the panel close it.
					if(Input.mousePosition.y > Screen.height/4){
						infoTextActive = false;
						quatT = 0;
						hasTarget = false;
						returning = true; //try to go back to normal after ok/setting first data point
						
						// Returning reuses the same seek loop, with the old clip time as the new
						// target.
						targetTime = returnTime;
						targetTimeLeft = returnTime-animation["FreeTour"].time;
						}
					}
				}else if(!gotTarget&&!hasTarget&&!returning){ //don't move around while gotting somewhere

					// A single finger starts a drag only left of the 100-pixel right strip and
					// above the bottom band. In the strip, a touch near the bottom opens the menu.
					if(Input.touchCount==1){
						if(Input.touches[0].phase==TouchPhase.Began){
							if(mapRect.Contains(Input.touches[0].position) && mapOn==true) mapOpen = -mapOpen; 
							else{
								if(Input.touches[0].position.x<Screen.width-100){ //prevent menu buttons from drag
									if(Input.touches[0].position.y>0.1171875f*Screen.height){
										anchorX=Input.touches[0].position.x;
										anchorY=Input.touches[0].position.y;
										// Offsets restart at zero, and setting gotAnchor makes
										// LateUpdate recapture refRot, so the view does not jump.
										rotationX=0; //reset camera velocity
										rotationY=0;	
										hasAnchor = true;
										gotAnchor=true;
									}else hasAnchor=false;
								}else{
									if(Input.touches[0].position.y>(0.1171875f*Screen.height)){
										hasAnchor=false;
									}
									if(Input.touches[0].position.y<(90*Screen.height/768f))
									EnterMenu();
								}
							}
						}else if(Input.touches[0].phase==TouchPhase.Moved && hasAnchor){
							if(Input.touches[0].position.x<Screen.width-100){ //prevent menu buttons from drag
								if(Input.touches[0].position.y>0.1171875f*Screen.height){										
									// Offsets are absolute from the anchor, not accumulated; a
									// 100-pixel drag at sensitivity 0.25 and factor 1 gives 25
									// degrees.
									rotationX=(Input.touches[0].position.x-anchorX)*sensitivityX*sensitivityFactor;
									rotationY=(Input.touches[0].position.y-anchorY)*sensitivityY*sensitivityFactor;
								}
							}
						}else if(Input.touches[0].phase==TouchPhase.Ended){
							hasAnchor=false;
						}
					}else if(Input.touchCount==2){
						// When one of two fingers lifts, the drag re-anchors on the remaining
						// finger so it continues without a jump.
						if(Input.touches[0].phase!=TouchPhase.Ended&&Input.touches[1].phase==TouchPhase.Ended){
							anchorX=Input.touches[0].position.x;
							anchorY=Input.touches[0].position.y;
							rotationX=0;
							rotationY=0;
							hasAnchor=true;
							gotAnchor=true;
						}else if(Input.touches[0].phase==TouchPhase.Ended && Input.touches[1].phase!=TouchPhase.Ended){
							anchorX=Input.touches[1].position.x;
							anchorY=Input.touches[1].position.y;
							rotationX=0;
							rotationY=0;	
							hasAnchor = true;
							gotAnchor=true;
						}else if(Input.touches[0].phase==TouchPhase.Began || Input.touches[1].phase==TouchPhase.Began){
							// A pinch anchors at the finger midpoint and records the spread and
							// field of view to measure from.
							anchorX=(Input.touches[0].position.x+Input.touches[1].position.x)*0.5f;
							anchorY=(Input.touches[0].position.y+Input.touches[1].position.y)*0.5f;
							anchorDistance=Vector2.Distance(Input.touches[0].position,Input.touches[1].position);
							anchorFOV=transform.Find("Camera").camera.fieldOfView;
							rotationX=0;
							rotationY=0;
							hasAnchor = true;
							gotAnchor=true;
						}else if(Input.touches[0].phase==TouchPhase.Ended && Input.touches[1].phase==TouchPhase.Ended){
							hasAnchor=false;
						}else if((Input.touches[0].phase==TouchPhase.Moved || Input.touches[1].phase==TouchPhase.Moved)){
							if(hasAnchor){
								var distance=Vector2.Distance(Input.touches[0].position,Input.touches[1].position);
								var midPoint=(Input.touches[0].position+Input.touches[1].position)*0.5f;
								rotationX=(midPoint.x-anchorX)*sensitivityX*sensitivityFactor;
								rotationY=(midPoint.y-anchorY)*sensitivityY*sensitivityFactor;
								// Bringing the fingers together widens the view. At a clamp, the
								// anchor moves to the current spread, so reversing the pinch
								// responds at once. Example: anchor 70, spread shrinks 40 pixels,
								// gives 80, which clamps to defaultFOV.
								var fov=anchorFOV+(anchorDistance-distance)*sensitivityZ*sensitivityFactor;
								if(fov>defaultFOV){
									fov=defaultFOV;	
									anchorDistance=distance;
									anchorFOV=fov;
								}
								if(fov<20){
									fov=20;
									anchorDistance=distance;
									anchorFOV=fov;
								}
								transform.Find("Camera").camera.fieldOfView=fov;
							}
						}
					}
				}
				// The clip is played forward or backward at normal speed toward targetTime, and
				// snapped to it when within 0.05 seconds. Example: target 12 from time 10 runs
				// forward until about 11.95, then snaps to 12 and stops.
				AnimationState freeTour = animation["FreeTour"];
				if(hasTarget||returning){ //run to the data point's time, or back to where the tour was
					float timeLeft = targetTime-freeTour.time;
					freeTour.speed = timeLeft>0 ? 1 : -1;
					if(Mathf.Abs(timeLeft)<0.05f){
						freeTour.time = targetTime;
						freeTour.speed = 0;
						// When a return seek arrives, normal playback resumes.
						if(returning){
							returning = false;
							paused = false;
						}
					}
				}else freeTour.speed = paused ? 0 : 1;
			}else if(mode==4){//judgement scene
				// The judgement image is panned by one finger and pinch-zoomed by two, with the
				// same anchor rules as the free tour but with a 90-pixel bottom band.
				if(Input.touchCount==1){
					if(Input.touches[0].phase==TouchPhase.Began){
						if(Input.touches[0].position.x<Screen.width-100){
							if(Input.touches[0].position.y>(90)){
								anchorX=Input.touches[0].position.x;
								anchorY=Input.touches[0].position.y;
								anchorJudgeCenterX = judgeCenterX;
								anchorJudgeCenterY = judgeCenterY;
								anchorJudgeZoomX = judgeZoomX;
								anchorJudgeZoomY = judgeZoomY;

								hasAnchor = true;
								gotAnchor=true;
							}else hasAnchor = false;
						}else{
							if(Input.touches[0].position.y>(90)){
								hasAnchor=false;
							}
							if(Input.touches[0].position.y<(80*Screen.height/768f)) EnterMenu();
						}
					}else if(Input.touches[0].phase==TouchPhase.Moved){
						if(Input.touches[0].position.x<Screen.width-100){
							if(Input.touches[0].position.y>(90)){
								// Pan distance is scaled by the visible width over 1024, so the
								// image tracks the finger at any zoom. Screen y grows upward while
								// image y grows downward, hence the plus sign.
								var temp_ratio = judgeZoomX/1024;
								judgeCenterX = anchorJudgeCenterX - (Input.touches[0].position.x-anchorX)*sensitivityFactor*temp_ratio;
								judgeCenterY = anchorJudgeCenterY + (Input.touches[0].position.y-anchorY)*sensitivityFactor*temp_ratio;
								// Keeps the visible region inside the image; with judgeZoomX 1024,
								// the centre x stays between 512 and judgeSizeX-512.
								if(judgeCenterX<judgeZoomX/2)judgeCenterX = judgeZoomX/2;
								if(judgeCenterX>judgeSizeX-judgeZoomX/2)judgeCenterX = judgeSizeX-judgeZoomX/2;
								if(judgeCenterY<judgeZoomY/2)judgeCenterY = judgeZoomY/2;
								if(judgeCenterY>judgeSizeY-judgeZoomY/2)judgeCenterY = judgeSizeY-judgeZoomY/2;
							}
						}
					}else if(Input.touches[0].phase==TouchPhase.Ended) hasAnchor = false;
				}else if(Input.touchCount==2){
					if(Input.touches[0].phase!=TouchPhase.Ended&&Input.touches[1].phase==TouchPhase.Ended){
						anchorX=Input.touches[0].position.x;
						anchorY=Input.touches[0].position.y;
						anchorJudgeCenterX = judgeCenterX;
						anchorJudgeCenterY = judgeCenterY;
						anchorJudgeZoomX = judgeZoomX;
						anchorJudgeZoomY = judgeZoomY;
	
						hasAnchor = true;
						gotAnchor=true;
					}else if(Input.touches[0].phase==TouchPhase.Ended && Input.touches[1].phase!=TouchPhase.Ended){
						anchorX=Input.touches[1].position.x;
						anchorY=Input.touches[1].position.y;	
						anchorJudgeCenterX = judgeCenterX;
						anchorJudgeCenterY = judgeCenterY;
						anchorJudgeZoomX = judgeZoomX;
						anchorJudgeZoomY = judgeZoomY;

						hasAnchor = true;
						gotAnchor=true;
					}else if(Input.touches[0].phase==TouchPhase.Began || Input.touches[1].phase==TouchPhase.Began){
						anchorX=(Input.touches[0].position.x+Input.touches[1].position.x)*0.5f;
						anchorY=(Input.touches[0].position.y+Input.touches[1].position.y)*0.5f;
						anchorDistance=Vector2.Distance(Input.touches[0].position,Input.touches[1].position);

						anchorJudgeCenterX = judgeCenterX;
						anchorJudgeCenterY = judgeCenterY;
						anchorJudgeZoomX = judgeZoomX;
						anchorJudgeZoomY = judgeZoomY;

						hasAnchor = true;
						gotAnchor=true;
					}else if(Input.touches[0].phase==TouchPhase.Ended && Input.touches[1].phase==TouchPhase.Ended){
						hasAnchor=false;
					}else if((Input.touches[0].phase==TouchPhase.Moved || Input.touches[1].phase==TouchPhase.Moved)){
						var judgeDistance=Vector2.Distance(Input.touches[0].position,Input.touches[1].position);
						var judgeMidPoint=(Input.touches[0].position+Input.touches[1].position)*0.5f;

						// Spreading the fingers shrinks judgeZoomX, which zooms in; 512 is the
						// closest zoom allowed, and judgeZoomY is then recomputed from the aspect
						// ratio.
						judgeZoomX = anchorJudgeZoomX+(anchorDistance-judgeDistance)*sensitivityZ*sensitivityFactor*8;
						if(judgeZoomX<512)judgeZoomX = 512;
						if(judgeZoomX>(1750/Screen.height)*Screen.width)judgeZoomX = (1750/Screen.height)*Screen.width;
						judgeZoomY = judgeZoomX/Screen.width*Screen.height;
			
						var temp_ratio = judgeZoomX/1024;
						// The pan during a pinch follows the midpoint, scaled by sensitivity, by 2
						// and by the visible width ratio.
						judgeCenterX = anchorJudgeCenterX - (judgeMidPoint.x-anchorX)*sensitivityX*sensitivityFactor*2*temp_ratio;
						judgeCenterY = anchorJudgeCenterY + (judgeMidPoint.y-anchorY)*sensitivityY*sensitivityFactor*2*temp_ratio;

						if(judgeCenterX<judgeZoomX/2)judgeCenterX = judgeZoomX/2;
						if(judgeCenterX>judgeSizeX-judgeZoomX/2)judgeCenterX = judgeSizeX-judgeZoomX/2;
						if(judgeCenterY<judgeZoomY/2)judgeCenterY = judgeZoomY/2;
						if(judgeCenterY>judgeSizeY-judgeZoomY/2)judgeCenterY = judgeSizeY-judgeZoomY/2;
					}
				}
			}else if(mode==-1 || mode==5 || mode==6 || mode==7){
                if (Input.GetMouseButtonDown(0)){
                    // A tap in the menu returns to a mode of 4 or below; settings and info pages
                    // are left through their menu button instead.
                    if(mode==-1 && previousMode<=4){
						paused = false;
                        mode=previousMode;
                    }
                }
			}else if(mode==-2){
				// Any tap closes the info overlay and resumes the tour.
				if (Input.GetMouseButtonDown(0) && mode==-2){
					paused = false;
					mode=previousMode;
				}
			}else if(mode==0){ //only available in exterior view
				GameObject choraOutdoors = GameObject.Find("chora_outdoor");
				if(Input.touchCount==1){
					// Touching delays the tutorial and switches on damping for the coast after
					// release.
					tutorialTimer = 3600;
					dampingFactor = 0.9f;	
					if(Input.touches[0].phase==TouchPhase.Began){
						// A touch on the right strip leaves the exterior view for the menu instead
						// of dragging.
						if(Input.touches[0].position.x<Screen.width-100){
							gotAnchor=true;
							anchorX=Input.touches[0].position.x;
							anchorY=Input.touches[0].position.y;
						}else{
							gotAnchor = false;
							previousMode=mode;
							mode=-1;
							paused=true;	
						}
						anchorAngleX=rotationX;
						anchorAngleY=rotationY;
					}else if(Input.touches[0].phase==TouchPhase.Moved && gotAnchor){
						// derivative ends up as new angle minus old angle; the subtraction before
						// the update and the addition after it give this frame's change.
						derivativeX=-rotationX;
						derivativeY=-rotationY;
						// The negative sensitivity turns the model opposite to the drag direction.
						rotationX=anchorAngleX+(Input.touches[0].position.x-anchorX)*-sensitivityX*sensitivityFactor;
						rotationY=anchorAngleY+(Input.touches[0].position.y-anchorY)*sensitivityY*sensitivityFactor;
						// Tilt is kept between -70 and 0. At a limit the anchor moves to the
						// current finger, so dragging back responds at once.
						if(rotationY>0){
							rotationY=0;
							anchorY=Input.touches[0].position.y;
							anchorAngleY=0;
						}		
						if(rotationY<-70){
							rotationY=-70;
							anchorY=Input.touches[0].position.y;
							anchorAngleY=-70;
						}
						derivativeX+=rotationX;
						derivativeY+=rotationY;
						transform.position=Vector3.zero;
						transform.rotation=Quaternion.Euler(0,-rotationX,0)*Quaternion.Euler(0,0,-rotationY);
						transform.position = transform.TransformPoint(new Vector3(4000,450,0)*outdoorZoom);
					}else if(Input.touches[0].phase==TouchPhase.Ended){
						gotAnchor=false;
					}
				}else if(Input.touchCount==2){
					tutorialTimer = 3600;
					dampingFactor = 0.9f;
					if(Input.touches[0].phase!=TouchPhase.Ended&&Input.touches[1].phase==TouchPhase.Ended){
						gotAnchor=true;
						anchorX=Input.touches[0].position.x;
						anchorY=Input.touches[0].position.y;
						anchorAngleX=rotationX;
						anchorAngleY=rotationY;
						dampingFactor = 0.9f;
					}else if(Input.touches[0].phase==TouchPhase.Ended && Input.touches[1].phase!=TouchPhase.Ended){
						gotAnchor=true;
						anchorX=Input.touches[1].position.x;
						anchorY=Input.touches[1].position.y;
						anchorAngleX=rotationX;
						anchorAngleY=rotationY;	
					}else if(Input.touches[0].phase==TouchPhase.Began || Input.touches[1].phase==TouchPhase.Began){
						gotAnchor=true;
						anchorX=(Input.touches[0].position.x+Input.touches[1].position.x)*0.5f;
						anchorY=(Input.touches[0].position.y+Input.touches[1].position.y)*0.5f;
						anchorAngleX=rotationX;
						anchorAngleY=rotationY;
						anchorDistance=Vector2.Distance(Input.touches[0].position,Input.touches[1].position);
						anchorZoom = outdoorZoom;
					}else if(Input.touches[0].phase==TouchPhase.Ended && Input.touches[1].phase==TouchPhase.Ended){
						gotAnchor=false;
					}else if(Input.touches[0].phase==TouchPhase.Moved || Input.touches[1].phase==TouchPhase.Moved && gotAnchor){
						var distance=Vector2.Distance(Input.touches[0].position,Input.touches[1].position);
						var midPoint=(Input.touches[0].position+Input.touches[1].position)*0.5f;
						derivativeX=-rotationX;
						derivativeY=-rotationY;
						rotationX=anchorAngleX+(midPoint.x-anchorX)*-sensitivityX*sensitivityFactor;
						rotationY=anchorAngleY+(midPoint.y-anchorY)*sensitivityY*sensitivityFactor;
						if(rotationY>0){
							rotationY=0;
							anchorY=midPoint.y;
							anchorAngleY=0;
						}
						if(rotationY<-70){
							rotationY=-70;
							anchorY=midPoint.y;
							anchorAngleY=-70;
						}
						derivativeX+=rotationX;
						derivativeY+=rotationY;
						transform.position=Vector3.zero;
						transform.rotation=Quaternion.Euler(0,-rotationX,0)*Quaternion.Euler(0,0,-rotationY);
						// Spreading the fingers lowers the zoom and brings the rig closer;
						// spreading 100 pixels at factor 1 lowers it by 0.2, within 0.6 to 1.3.
						var zoom= anchorZoom+(anchorDistance-distance)*sensitivityZZ*sensitivityFactor;
						if(zoom>1.3f){
							zoom=1.3f;
							anchorDistance=distance;
							anchorZoom=zoom;
						}
						if(zoom<0.6f){
							zoom=0.6f;
							anchorDistance=distance;
							anchorZoom=zoom;
						}
						outdoorZoom = zoom;
						transform.position = transform.TransformPoint(new Vector3(4000,450,0)*outdoorZoom);
					}
				}else{
					// Coasting: each frame the last change is damped, added to the angles,
					// clamped, and the orbit is recomputed.
					if(!tutorialShown)tutorialTimer--;
					derivativeX*=dampingFactor;
					derivativeY*=dampingFactor;
					rotationX+=derivativeX;
					rotationY+=derivativeY;
					if(rotationY>0)rotationY=0;
					if(rotationY<-70)rotationY=-70;
					transform.position=Vector3.zero;
					transform.rotation=Quaternion.Euler(0,-rotationX,0)*Quaternion.Euler(0,0,-rotationY);
					transform.position = transform.TransformPoint(new Vector3(4000,450,0)*outdoorZoom);
				}
			}
        }
        /// <summary>
        /// Ease curve 3x²-2x³; an input of 0.25 gives 0.15625 and 0.5 gives 0.5, with zero slope at
        /// both ends.
        /// </summary>
        public virtual float SmoothStep(float x){
            return x * x * (3.0f - 2.0f * x);
        }
		
		/// <summary>
		/// Runs only in the free tour, after Update has set the flags and offsets. It picks the
		/// base rotation and composes quat. A held drag applies quat directly; otherwise it slerps
		/// between quat and the clip's rotation, or from startRot to quat while a target is
		/// pending. Field of view eases toward the target and back to default on return.
		/// </summary>
		public virtual void LateUpdate(){
			if(mode==3){
				Quaternion refRotNow;
				if(gotAnchor){ //got an anchor, which means we are giving drag control back to the user
					gotAnchor=false;
					// When an earlier blend is still in progress, the new base is the partly
					// blended rotation, so a new drag does not jump.
					if(quatT<=1f&&quatT>=0f) {
						refRotNow = new Quaternion(transform.rotation.x,transform.rotation.y,transform.rotation.z,transform.rotation.w);
						refRot = Quaternion.Slerp(quat,refRotNow,SmoothStep(quatT));
					}else{
						refRot = new Quaternion(transform.rotation.x,transform.rotation.y,transform.rotation.z,transform.rotation.w);//not a proper copying, but should be okay
					}
					quatT=0;
				}else if(gotTarget){ // got a candidate from the data set. remember the current state and do slerp to the new
					gotTarget=false;
					hasTarget=true;
					if(quatT<=1f&&quatT>=0f) {
						startRot = new Quaternion(transform.rotation.x,transform.rotation.y,transform.rotation.z,transform.rotation.w);
					    startRot = Quaternion.Slerp(quat,startRot,SmoothStep(quatT));			
					}else{
						startRot = new Quaternion(transform.rotation.x,transform.rotation.y,transform.rotation.z,transform.rotation.w);//not a proper copying, but should be okay
					}
					quatT=0;
				}else if(hasTarget){ // keep using target and do nothing
					refRot = new Quaternion(transform.rotation.x,transform.rotation.y,transform.rotation.z,transform.rotation.w);//not a proper copying, but should be okay
				}
				// Yaw turns about the world up axis before refRot; pitch turns about the local
				// side axis after it.
				quat = Quaternion.Euler(0,rotationX,0)*refRot*Quaternion.Euler(rotationY,0,0);
				
				//lets see. when we are in this point mode:
				// gotAnchor = true; and we are rotating and dampening the speed optinonally
				// gotTarget = true; and we store the last rotation and derive and do proerpper interp.podium
				// hasTarget = true; and store refRot and do propoer interp from new quat to final rot (transform.rotation)
				if(Input.touchCount>0 && hasAnchor){
					transform.rotation=quat; //directly manipulating rot rather then quat cause a lot of mess
					quatT=0;
				}else if(quatT<1.0f){ //last when something happens, we do slerp
					refRotNow = new Quaternion(transform.rotation.x,transform.rotation.y,transform.rotation.z,transform.rotation.w);
					if(hasTarget){
						transform.rotation=Quaternion.Slerp(startRot,quat,SmoothStep(quatT));
					}else transform.rotation=Quaternion.Slerp(quat,refRotNow,SmoothStep(quatT));
					if(!paused){
						if(hasTarget){ //used to adjust FOV and slowing down
							// With a target, quatT follows seek progress instead of frames: with a
							// 10-second seek, the range is 4 s, and 1 s left gives 0.75.
							var timeNow = Mathf.Abs(animation["FreeTour"].time-targetTime);
							float safetyRange=4;
							if(Mathf.Abs(targetTimeLeft)<safetyRange) safetyRange=Mathf.Abs(targetTimeLeft);
							if(timeNow<safetyRange) quatT=1-(timeNow/safetyRange);
						}else quatT+=0.02f;
					}
				}else if(hasTarget){ 
					transform.rotation=quat; //directly manipulating rot rather then quat cause a lot of mess
					paused = true;
				}
				{//fov stuff
					// Within 2 seconds of the target, the field of view moves from anchorFOV to
					// targetFov; 1 s left gives SmoothStep(0.5) = 0.5, halfway.
					var timeNow = Mathf.Abs(animation["FreeTour"].time-targetTime);
					if(hasTarget){ //adjust fov to the settings we get from data
						float safetyRange=2;
						if(Mathf.Abs(targetTimeLeft)<safetyRange) safetyRange=Mathf.Abs(targetTimeLeft);
						if(timeNow<safetyRange) transform.Find("Camera").camera.fieldOfView=Mathf.Lerp(targetFov,anchorFOV,SmoothStep(timeNow/safetyRange));
					}
					if(returning){//restore fov back to normal
						var fov = transform.Find("Camera").camera.fieldOfView;
						// Widens by one degree per call until defaultFOV is reached.
						if(fov<defaultFOV){ //preferably restore fov when user started dragging
						fov+=1;
						transform.Find("Camera").camera.fieldOfView=fov;
						}
					}
				}
			}
		}
		
	/// <summary>
	/// Drawn in list order, so later entries cover earlier ones; entries with no texture are
	/// hotspots only.
	/// </summary>
	public virtual void DrawNewGUI(){ //draws the gui items from the arrays of textures and such
			foreach(Array array in activeNavigator){
				Texture temp_texture = true.Equals(array[7]) ? array[4] as Texture : array[3] as Texture; //selected toggle or regular texture
				if(temp_texture){ //don't draw unless there is a texture
					GUI.DrawTexture ((Rect)array[5], temp_texture, ScaleMode.StretchToFill, true, 0);
				}
			}
	}
    /// <summary>
    /// Draws the bars first, then the per-mode layers: tutorial, tour controls or info text, the
    /// judgement image, subtitles, overlays, the map, and menu pages. The navigator's buttons are
    /// drawn last, on top.
    /// </summary>
    public virtual void OnGUI(){
		//User interface stuffs
		GUI.skin = customSkin;
		if(Screen.width == 2048)GUI.skin.font = guiFonts[1];
		else GUI.skin.font = guiFonts[0];
		// Bar heights scale with screen width from 108 and 109 pixels at 2048.
		GUI.DrawTexture (new Rect(0, 0, Screen.width, 108*Screen.width/2048), topBarTexture, ScaleMode.StretchToFill, true, 0);
		GUI.DrawTexture (new Rect(0, Screen.height-109*Screen.width/2048, Screen.width, 109*Screen.width/2048), bottomBarTexture, ScaleMode.StretchToFill, true, 0);
		if(mode==0 && tutorialTimer<0)  tutorialShown=true;
		if(mode==0 && tutorialTimer<0)  GUI.DrawTexture (new Rect(0,0, Screen.width, Screen.height),tutorialTexture,ScaleMode.ScaleToFit,true,0);
		// The else branch below pairs with the inner test, so in tour modes either the playback
		// controls or the info text panel is drawn.
		if(mode==3||mode==2||mode==1)
		if(!infoTextActive && !returning){
			// GUI.Button is true only on its click, so each click flips paused.
			if(paused) paused = !GUI.Button (new Rect(10,768*(Screen.height/1536f)-50, Screen.width*0.04f,Screen.width*0.025f), playTexture);
			else paused = GUI.Button (new Rect(10,768*(Screen.height/1536f)-50, Screen.width*0.04f,Screen.width*0.025f), pauseTexture);
			AnimationState tourAnim = mode==1 ? activeITCameraAnim : animation[mode==2 ? "GuidedTour"+(subMode+1) : "FreeTour"]; //the playing clip
			hScrollbarValue=tourAnim.time;
			var temp_length = tourAnim.length;
			// The range is length+5 with a thumb of 5, so the thumb's left edge reaches the clip
			// length; a 120-second clip scrolls from 0 to 120.
			var returnedValue = GUI.HorizontalScrollbar (new Rect(20 + Screen.width*0.05f, 1475*(Screen.height/1536f), Screen.width*0.95f-230, 200), hScrollbarValue, 5.0f, 0.0f, temp_length+5);
			// A scrollbar drag seeks the clip and, for the in-time tour, its objects and audio
			// too; quatT=1 cancels any free-tour blend.
			if(returnedValue != hScrollbarValue){
				hScrollbarValue = returnedValue;
				tourAnim.time=hScrollbarValue;
				if(mode==1){
					SeekObjectAnimations(activeITAnimations,hScrollbarValue);
					activeITAudio.time=hScrollbarValue;
				}
				quatT=1;
			}
			// Within 0.2 s of the end, guided tours move to the next subMode; after the third
			// tour, and for the other tours, the menu opens.
			if(hScrollbarValue>temp_length-0.2f){
				if(mode==2){
					if(subMode<2){
						subMode++;
						EnterMode(2);
					}else EnterMenu();
				}else EnterMenu();
			}
		}else{
			GUI.DrawTexture (new Rect(0*Screen.width,3*Screen.height/4, Screen.width, Screen.height/4),infoBackTexture, ScaleMode.ScaleToFit, true, 0);
			GUILayout.BeginArea(new Rect(0.2f*Screen.width,3*Screen.height/4, 0.6f*Screen.width,Screen.height/4));
			scrollPosition = GUILayout.BeginScrollView(scrollPosition,GUILayout.Width (0.6f*Screen.width),GUILayout.Height (Screen.height/4));
            GUILayout.Label(infoText);
			GUILayout.EndScrollView();
			GUILayout.EndArea();
		}
		if(mode==4 || (mode==-1 && previousMode==4)){ //judgement scene
			// Screen scale is Screen.width/judgeZoomX, and the offset puts judgeCenter at screen
			// centre. On 1024 by 768 at default zoom with centre (1024,875), the image is drawn
			// 2048 by 1750 at (-512,-491).
			var showSizeX = judgeSizeX*Screen.width/judgeZoomX;
			var showSizeY = judgeSizeY*Screen.height/judgeZoomY;
			var showCenterX = -(judgeCenterX*Screen.width/judgeZoomX-Screen.width/2);
			var showCenterY = -(judgeCenterY*Screen.height/judgeZoomY-Screen.height/2);
			// An image narrower than the screen is centred horizontally instead.
			if(showSizeX<Screen.width) showCenterX = (Screen.width-showSizeX)*0.5f;
			GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height),blackTexture,ScaleMode.ScaleToFit,true,0);
			GUI.DrawTexture(new Rect(showCenterX,showCenterY,showSizeX,showSizeY), judgeTextures[judgeMode],ScaleMode.ScaleToFit,true,0);
			// Bars are redrawn because the black fill and the image covered them.
			GUI.DrawTexture(new Rect(0,0,Screen.width,108*Screen.width/2048),topBarTexture,ScaleMode.ScaleToFit,true,0);
			GUI.DrawTexture(new Rect(0,Screen.height-109*Screen.width/2048,Screen.width,109*Screen.width/2048),bottomBarTexture,ScaleMode.ScaleToFit,true,0);
		}
		if(mode==1 && subtitlesOn){
			var currentCaption="";
			var currentTime=activeITCameraAnim.time;
			// Scans every interval and keeps the one containing the clip time; with times
			// [0,62.5,65], time 63 selects text 1.
			for(var n=0;n<srtTimes.length-1;n++){
				float nowTime =(float)srtTimes[n];
				float nextTime =(float)srtTimes[n+1];
				if(nowTime<=currentTime&&nextTime>currentTime) currentCaption = srtTexts[n] as string;
			}
			GUI.Label(new Rect(0,Screen.height*0.8177083f,Screen.width,100), currentCaption, subtitleStyle);
		}
		if(mode==-2)GUI.DrawTexture (new Rect(0,0, Screen.width, Screen.height),museumInfoTexture,ScaleMode.ScaleToFit,true,0);
		if(mode==8)GUI.DrawTexture (new Rect(0,0, Screen.width, Screen.height),aboutTexture,ScaleMode.ScaleToFit,true,0);
		if(mode==3||mode==2|| (mode==-2||(mode==-1 && previousMode!=0 && previousMode!=1 && previousMode!=4))){
            if(mapOn){
				//gui map
                mapState+=mapOpen;
                if(mapState>1)mapState=1;
                if(mapState<0)mapState=0;
                // Size and anchor point are interpolated between the small map (ratio 0.3) and the
                // open map (ratio 1).
                var mapRatio = Mathf.Lerp(0.3f,1.0f,mapState);
                var mapPositionX = Mathf.Lerp(8,432,mapState);
                var mapPositionY = Mathf.Lerp(136,133,mapState);
                var mapWidth = 0.53759976f*Screen.width*mapRatio;
                var mapHeight = 0.7994792f*Screen.height*mapRatio;
                var mapX = (mapPositionX/2048)*Screen.width;
                var mapY = (Screen.height*(1-mapPositionY/1536));
				// mapY is measured from the bottom, so this rect uses Input coordinates for
				// Update's hit test, while the texture is drawn at mapPosY from the top.
				mapRect = new Rect(mapX, (mapY-mapHeight), mapWidth, mapHeight);
                var mapAreaWidth = 0.40576172f*Screen.width*mapRatio;
                var mapAreaHeight = 0.54817708f*Screen.height*mapRatio;
                var mapPosX = (mapPositionX/2048)*Screen.width;
                var mapPosY = (mapPositionY/1536)*Screen.height;
                var mapOffsetX = ((mapPositionX+174*mapRatio)/2048)*Screen.width;
                var mapOffsetY = ((mapPositionY+336*mapRatio)/1536)*Screen.height;
                var mapCameraWidth = 0.081054688f*Screen.width*mapRatio;
                var mapCameraHeight = 0.118489583f*Screen.height*mapRatio;
				
                // Maps the camera's world x and z linearly into the drawn map area, with x
                // reversed, to place the camera marker.
                var mapCamX = ((1195-transform.Find("Camera").position.x)/2663)*mapAreaWidth+mapOffsetX; //get cam pos to scale
                var mapCamLeft = mapCamX-mapCameraWidth/2;
                var mapCamY = (transform.Find("Camera").position.z-(-1030))/2704*mapAreaHeight+mapOffsetY;
                var mapCamTop = mapCamY-mapCameraHeight;
                GUI.DrawTexture(new Rect(mapPosX,mapPosY,mapWidth,mapHeight),mapTexture,ScaleMode.ScaleToFit,true,0);
                var matrixBackup = GUI.matrix;
                var cameraForward = transform.Find("Camera").forward;
                // Rotates the marker by the camera's heading on the ground plane, about the marker
                // point; the saved matrix is restored so later drawing is not rotated.
                GUIUtility.RotateAroundPivot(-Mathf.Atan2(cameraForward.z,cameraForward.x)*Mathf.Rad2Deg-90,new Vector2(mapCamX,mapCamY));
                GUI.DrawTexture(new Rect(mapCamLeft,mapCamTop,mapCameraWidth,mapCameraHeight),mapCameraTexture,ScaleMode.ScaleToFit,true,0);
                GUI.matrix=matrixBackup;
            }
        }
		if(mode==-1 || mode==5 || mode==6 || mode==7){ //drawing the menu (or any other menu like page)
			if(mode==5||mode==7)GUI.DrawTexture (new Rect(0,0, Screen.width, Screen.height),blackTexture,ScaleMode.ZoomToFit,true,0); //black fill behind menu images
			if(mode==5)GUI.DrawTexture (new Rect(0,0, Screen.width, Screen.height),museumInfoTexture,ScaleMode.ScaleToFit,true,0);
			// Each setting is shown as a pair of toggles, the second showing the inverse; values
			// are applied and saved on every call.
			if(mode==6){ //settings
				subtitlesOn = GUILayout.Toggle(subtitlesOn, settingsStrings[6]);
				subtitlesOn = !GUILayout.Toggle(!subtitlesOn, settingsStrings[7]);
				highlightsOn = GUILayout.Toggle(highlightsOn, settingsStrings[6]);
				highlightsOn = !GUILayout.Toggle(!highlightsOn, settingsStrings[7]);
				mapOn = GUILayout.Toggle(mapOn, settingsStrings[6]);
				mapOn = !GUILayout.Toggle(!mapOn, settingsStrings[7]);
				inTimeAudio.volume = voiceVolume;
				backgroundAudio.volume = musicVolume;
				// The culling mask is changed only when settings were entered from the free tour,
				// following highlightsOn.
				if(previousMode==3)if(highlightsOn)transform.Find("Camera").camera.cullingMask=(1<<13)|(1<<12)|(1<<1);
				else transform.Find("Camera").camera.cullingMask=(1<<8)|(1<<1);
				PlayerPrefs.SetInt("SubtitlesOn",!subtitlesOn ? 0 : 1);
				PlayerPrefs.SetInt("HighlightsOn",!highlightsOn ? 0 : 1);
				PlayerPrefs.SetInt("MapOn",!mapOn ? 0 : 1);
				PlayerPrefs.SetFloat("VoiceVolume",voiceVolume);
				PlayerPrefs.SetFloat("MusicVolume",musicVolume);
			}
		}
		// Drawn last so the buttons sit above every other layer.
		DrawNewGUI();
	}
    /// <summary>
    /// Builds the layouts as eight-slot entries. Slot 0 is the action when slot 7 is not true, and
    /// slot 1 the action when it is. Slots 3 and 4 are the normal and selected textures, slot 5 the
    /// rect in GUI coordinates, and slot 6 true makes a tap flip slot 7. Positions are scaled from
    /// 2048-wide or 2048 by 1536 art.
    /// </summary>
    public virtual void Main(){
		Debug.Log(Screen.width);
		widthRatio = Screen.width/2048f;
		topIconWidth = widthRatio*64;
		// Top icons are 64 pixels at 2048 width, vertically centred on a line one twenty-eighth of
		// the way down the screen.
		topIconPlaceY = (Screen.height/28)-(topIconWidth/2);
		
		musicOnArray[0]="musicOn";
		musicOnArray[1]="musicOff";
		musicOnArray[2]=true;
		musicOnArray[3]=musicButtonTexture;
		musicOnArray[4]=musicButtonHighTexture;
		musicOnArray[5]=new Rect(topIconWidth*1.6f,topIconPlaceY,topIconWidth,topIconWidth);
		musicOnArray[6]=true;
		musicOnArray[7]=true;
		mapOnArray[0]="mapOn";
		mapOnArray[1]="mapOff";
		mapOnArray[2]=true;
		mapOnArray[3]=mapButtonTexture;
		mapOnArray[4]=mapButtonHighTexture;
		mapOnArray[5]=new Rect(topIconWidth*5.5f,topIconPlaceY,topIconWidth,topIconWidth);
		mapOnArray[6]=true;
		mapOnArray[7]=false;
		
		generalSceneOverlay[0]=new Array(new object[]{
		"menuButtonAction",null,true,menuButtonTexture,null,new Rect(Screen.width-topIconWidth*1.3f,topIconPlaceY,topIconWidth,topIconWidth),false,null});
		// The same mapOnArray and musicOnArray objects appear in several layouts, so their toggle
		// state is shared.
		generalSceneOverlay[1]=mapOnArray;
		generalSceneOverlay[2]=new Array(new object[]{ //general museum info button
		"museumInfoNonNavigating",null,true,museumLogoTexture,null,new Rect(Screen.width-widthRatio*460,Screen.height-widthRatio*350,widthRatio*478,widthRatio*513),false,null});
		generalSceneOverlay[3]=musicOnArray;
		// The first three main menu entries have no texture; they are hotspots over the
		// full-screen image drawn by entry 3.
		mainMenuLayout[0]=new Array(new object[]{
		"choraInTime",null,false,null,null,new Rect(770*widthRatio,114f*Screen.height/1536f,480*widthRatio,540f*Screen.height/1536f),false,null});
		mainMenuLayout[1]=new Array(new object[]{
		"exteriorView",null,false,null,null,new Rect(62*widthRatio,114f*Screen.height/1536f,480*widthRatio,540f*Screen.height/1536f),false,null});
		mainMenuLayout[2]=new Array(new object[]{
		"museumInfo",null,false,null,null,new Rect(1520*widthRatio,930f*Screen.height/1536f,480*widthRatio,540f*Screen.height/1536f),false,null});
		mainMenuLayout[3]=new Array(new object[]{ //main full-screen menu image
		null,null,false,mainMenuTexture,null,new Rect(0,0,Screen.width,Screen.height),false,null});
		mainMenuLayout[4]=musicOnArray;
		// Each judgement layout's switch entry points to the other layout, so taps alternate
		// between the old and new images.
		judgeOldScene[0]=new Array(new object[]{ //new/old toggle for judagement scene
		"judgeMenuNew",null,false,judgeSwitchTextures[0],null,new Rect(Screen.width*0.82f,Screen.height-Screen.width*0.19f-20,Screen.width*0.13f,Screen.width*0.13f),false,null});
		judgeOldScene[1]=musicOnArray;
		judgeOldScene[2]=new Array(new object[]{
		"menuButtonAction",null,true,menuButtonTexture,null,new Rect(Screen.width-topIconWidth*1.3f,topIconPlaceY,topIconWidth,topIconWidth),false,null});
		judgeNewScene[0]=new Array(new object[]{ //new/old toggle for judagement scene
		"judgeMenuOld",null,false,judgeSwitchTextures[1],null,new Rect(Screen.width*0.82f,Screen.height-Screen.width*0.19f-20,Screen.width*0.13f,Screen.width*0.13f),false,null});
		judgeNewScene[1]=musicOnArray;
		judgeNewScene[2]=new Array(new object[]{
		"menuButtonAction",null,true,menuButtonTexture,null,new Rect(Screen.width-topIconWidth*1.3f,topIconPlaceY,topIconWidth,topIconWidth),false,null});
		minimalMenu[0]=new Array(new object[]{
		"menuButtonAction",null,true,menuButtonTexture,null,new Rect(Screen.width-topIconWidth*1.3f,topIconPlaceY,topIconWidth,topIconWidth),false,null});
		museumInfoMenu[0]=new Array(new object[]{ //museum info page
		"menuButtonAction",null,true,menuButtonTexture,null,new Rect(Screen.width-topIconWidth*1.3f,topIconPlaceY,topIconWidth,topIconWidth),false,null});
		museumInfoMenu[1]=new Array(new object[]{ //museum info page (google map button at bottom)
		"googleMapsAction",null,true,googleMapsTexture,null,new Rect(794*widthRatio,33f*Screen.height/1536f,491*widthRatio,355f*Screen.height/1536f),false,null});
		choraInTimeOverlay[0]=new Array(new object[]{ //chora in time
		"menuButtonAction",null,true,menuButtonTexture,null,new Rect(Screen.width-topIconWidth*1.3f,topIconPlaceY,topIconWidth,topIconWidth),false,null});
		choraInTimeOverlay[1]=musicOnArray;
		freeToureOverlay[0]=new Array(new object[]{ //free tour
		"menuButtonAction",null,true,menuButtonTexture,null,new Rect(Screen.width-topIconWidth*1.3f,topIconPlaceY,topIconWidth,topIconWidth),false,null});
		freeToureOverlay[1]=new Array(new object[]{ //general museum info button
		"museumInfoNonNavigating",null,true,museumLogoTexture,null,new Rect(Screen.width-widthRatio*460,Screen.height-widthRatio*350,widthRatio*478,widthRatio*513),false,null});
		freeToureOverlay[2]=musicOnArray;
		freeToureOverlay[3]=mapOnArray;
	}
}
