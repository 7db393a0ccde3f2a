/*
 * Paints onto a copy of the sprite texture while the left mouse button is held and
 * XManager.currentStep equals myXStep. mode chooses the effect: stamping muc, revealing coverTex,
 * erasing, or painting myColor. Update first moves the pen and eraser objects to the pointer and
 * plays a looping sound during ADD steps, whatever this component's step is. After painting,
 * checkClear runs in DEL and checkFill runs in ADD or PreADD; on success the Finish methods
 * activate objects, may set XManager.currentStep to nextXStep, and spawn winEffect. inReset, set
 * on release, makes each press start a new stroke.
 */
using UnityEngine;

public class DrawnFinal : MonoBehaviour {
	public int R = 30;
	public MODE mode;
	public Texture2D muc;
	public Texture2D coverTex;
	public Color myColor;
	private Vector3 adjust ;
	private SpriteRenderer render;
	private Texture2D eraseTex;
	private Texture2D currentTex;
	private bool isClear, isFill;
	private Vector3 from, to;
	/// <summary>
	/// When set, Start blanks the copy so drawing begins from an empty image.
	/// </summary>
	public bool nullOnStart ;
	public GameObject penObject;
	public GameObject easeObject;


	public GameObject winEffect;
	public GameObject lazeObject;
	public XManager.STEP myXStep;
	
	public bool changeStepOnDone ;
	public XManager.STEP nextXStep;
	public bool 
		ActiveObjectsOnDone ;
	public GameObject[] 
		Objects2Active, ObjectsActiveOnClean,Objects2InActiveOnFill;
	SoundSay say;
	public enum MODE{
		TEXT,
		ADDTEXT,
		CO,
		BIGCO,
		DEL,
		SEVEL,
		YELLOWBOUND
		}
	/// <summary>
	/// The added AudioSource loops, so the sound repeats until Update stops it on release.
	/// </summary>
	void Awake(){
		gameObject .AddComponent(typeof(AudioSource));
		audio.playOnAwake = false;
		audio.loop = true;
		audio .Stop ();
	}
	void Start () {
		// May be null; Finish_Clear and Finish_Fill check it before use.
		say =FindObjectOfType (typeof(SoundSay)) as SoundSay ;
		Debug .Log ("Start Drawn Final");
		myColor . a= 1;
		render = GetComponent <SpriteRenderer> ();
		if(render.sprite == null && coverTex != null){
			currentTex = new Texture2D(coverTex.width ,coverTex.height);
			for (int i = 0; i < coverTex.width; i++) {
				for (int j = 0; j < coverTex.height; j++) {
					currentTex.SetPixel(i,j , new Color(1,1,1, 0.002f) );
				}
			}
			currentTex.Apply();
		}
		else{
			currentTex = render.sprite.texture;
			currentTex.Apply();
		}
		eraseTex = new Texture2D(currentTex.width, currentTex.height);
		
		eraseTex.SetPixels (currentTex.GetPixels ());
		eraseTex.Apply ();
		if(nullOnStart){
			for (int i = 0; i < eraseTex.width; i++) {
				for (int j = 0; j < eraseTex.height; j++) {
					eraseTex.SetPixel(i,j , new Color(1,1,1, 0.002f) );
				}
			}
			eraseTex.Apply();
		}
		render.sprite = Sprite.Create (eraseTex, new Rect (0, 0, currentTex.width, currentTex.height), new Vector2 (.5f, .5f));
	
	}
	
	public void setAdjust(Vector3 v){
		adjust=v;
	}
	public void setCoverText( Texture2D cover){
		// The first Start fetches render if it is not set yet. After the sprite is swapped to the
		// cover, the second Start rebuilds eraseTex as a copy of it.
		Start();
		coverTex = cover;
		render.sprite = Sprite.Create (cover, new Rect (0, 0, cover.width, cover.height), new Vector2 (.5f, .5f));

		Start();
	}
	/// <summary>
	/// bo is not read; the call only seeds from at the pointer in texture pixels.
	/// </summary>
	public void setCanClear(bool bo){

		Vector3 vec = Camera.main.ScreenToWorldPoint (Input.mousePosition);
		
		vec = vec - transform.position ;
		int x = (int)(vec.x * 100) + eraseTex.width / 2 - R / 2;
		int y = (int)(vec.y * 100) + eraseTex.height / 2 - R / 2;
		from.x = x;
		from.y = y;
	}
	public void setCanFill(bool bo){
		Vector3 vec = Camera.main.ScreenToWorldPoint (Input.mousePosition);
		
		vec = vec - transform.position ;
		int x = (int)(vec.x * 100) + eraseTex.width / 2 - R / 2;
		int y = (int)(vec.y * 100) + eraseTex.height / 2 - R / 2;
		from.x = x;
		from.y = y;
	}
	public void setFrom(Vector3 v){
		from = v;
	}

	
	void Update () {
		if (Time.timeScale==0)
			return;
				if(XManager.currentStep ==XManager.STEP.ADD ||XManager.currentStep ==XManager.STEP.PreADD){
					if(!penObject.activeSelf){
						penObject.transform.position = XManager.SXObject.transform.position;
						penObject.SetActive(true);
					}
				}
		if(XManager.currentStep ==XManager.STEP.DEL){
			easeObject.transform.position = XManager.SXObject.transform.position;
			easeObject.SetActive(true);
		}
		// On release the sound stops, lazeObject is hidden, and inReset is set so the next press
		// does not join the old stroke.
		if(!Input.GetMouseButton(0)){
			if(audio.isPlaying){
				audio.Stop();
			}
			if(lazeObject!=null){
				lazeObject.SetActive (false);
			}
			if(!inReset){
				inReset=true;
			}
			return;
		}

		if(!audio.isPlaying){
			if(XManager.currentStep ==XManager.STEP.ADD ||XManager.currentStep ==XManager.STEP.PreADD){
			audio.clip = XManager.SSoundMachine;
			audio.volume = 0.4f;
			audio.Play();
			}
		}

		Vector3 vec = Camera.main.ScreenToWorldPoint (Input.mousePosition);
		if(XManager.currentStep ==XManager.STEP.ADD ||XManager.currentStep ==XManager.STEP.PreADD){
		penObject.transform.position = XManager.SXObject.transform.position;
		penObject.SetActive(true);
		penObject.transform.position = vec ;
		}
		else{
			penObject.SetActive(false);
		}
		
		if(XManager.currentStep ==XManager.STEP.DEL){
			easeObject.transform.position = XManager.SXObject.transform.position;
			easeObject.SetActive(true);
			if(lazeObject!=null){
				lazeObject.SetActive(true);
			}
			easeObject.transform.position = vec ;
		}
		else{
			easeObject.SetActive(false);
		}

		if(XManager.currentStep!=myXStep){
			return;
		}

		if (mode==MODE.ADDTEXT) {
			float beGauss=1;
			vec = vec - transform.position ;
			// The stamp is centred on the pointer; the sizes shrink near the edges.
			int _x = (int)(vec.x * 100) + eraseTex.width / 2 - (int)beGauss / 2;
			int _y = (int)(vec.y * 100) + eraseTex.height / 2 - (int)beGauss / 2;
			// Example: width 200, _x 190 and a 64-wide muc give sizeX = min(64, min(10, 190)) =
			// 10, so a 10-pixel strip from muc's left edge is written at x 185..194.
			int sizeX = Mathf.Clamp(muc.width,0,Mathf.Min(eraseTex.width-_x, _x));
			int sizeY = Mathf.Clamp(muc.height,0,Mathf.Min(eraseTex.height-_y, _y));
			Debug.Log(sizeX+","+sizeY);

			Color[] temp=muc.GetPixels(0,0,sizeX,sizeY  ,0);
			Color[] temp2=eraseTex.GetPixels(_x- sizeX/2, _y-sizeY/2, sizeX, sizeY, 0);
			// Fully transparent stamp pixels keep what eraseTex already has.
			for (int i = 0; i < temp.Length; i++) {
				if(temp[i].a==0){
					temp[i]=temp2[i];
					}
			}
			eraseTex.SetPixels(_x- sizeX/2, _y-sizeY/2, sizeX, sizeY, temp, 0);
			eraseTex.Apply ();
		}
		else{
			vec = vec - transform.position +adjust;
			// Dividing by lossyScale keeps the mapping right on a scaled object. Example: scale 2,
			// a point 0.5 units right, width 200, R 30: 0.5 * 50 + 100 = 125, minus 15 gives 110.
			int x = (int)(vec.x * ( 100/transform.lossyScale.x) + eraseTex.width / 2) - R / 2;
			int y = (int)(vec.y * (100/transform.lossyScale.y) + eraseTex.height / 2) - R / 2;

			to.x = x;
			to.y = y;

			// On the first frame of a press, from equals to, so the segment is a single dot.
			if(inReset)
			{
				from.x = to.x;	from.y = to.y;	inReset=false;
			}

			// BIGCO triples both the box margin and the inside radius; GaussFalloff still uses R.
			float beGauss = mode== MODE.BIGCO ? R*3 : R;

			int startY = (int)Mathf.Clamp(Mathf.Min(from.y, to.y) - beGauss, 0, eraseTex.height);
			int startX = (int)Mathf.Clamp(Mathf.Min(from.x, to.x) - beGauss, 0, eraseTex.width);
			float endY = Mathf.Clamp(Mathf.Max(from.y, to.y) + beGauss, 0, eraseTex.height);
			float endX = Mathf.Clamp(Mathf.Max(from.x, to.x) + beGauss, 0, eraseTex.width);
			
			int sizeX = (int)(endX - startX);
			int sizeY = (int)(endY - startY);
			
			float insideRadSq = (R+1)*(R+1);
			if(mode== MODE.BIGCO){
				insideRadSq = (R*3+1)*(R*3+1);
			}

			Color[] getedarray = eraseTex.GetPixels(startX, startY, sizeX, sizeY, 0);
			Color[] grabarray = getedarray;
			// Only TEXT reads coverTex; other modes read and write the same array.
			if(mode==MODE.TEXT){
				grabarray = coverTex.GetPixels(startX, startY, sizeX, sizeY, 0);
			}
			Color clearColor =new Color(0,0,0, 0.002f);
			
			Vector2 bufferV2 = new Vector2(startX, startY);


			for (int j = 0; j < sizeY; j++) {
				for (int i = 0; i < sizeX; i++) {
					Vector2 pixelInTex = new Vector2 (i, j) + bufferV2;
					Vector2 pixelPos = pixelInTex + new Vector2 (.5f, .5f);
					
					float abSDR = (pixelPos - NearestPointStrict (from, to, pixelPos)).sqrMagnitude;
					if (abSDR > insideRadSq) {
						continue;
					}
				
					switch(mode){
						case MODE.TEXT:
							if(grabarray[j*sizeX+i].a!=0){
								getedarray[j*sizeX+i]= grabarray[j*sizeX+i];
							}
							else{
								getedarray[j*sizeX+i]= clearColor;
							}
							break;
						// Erases to black at alpha 0.02, which checkClear counts as clear because
						// it only fails above 0.02.
						case MODE.DEL:
							clearColor =new Color(0,0,0, 0.02f);
							abSDR = GaussFalloff (Mathf.Sqrt (abSDR), R);
							if (abSDR > 0) {
							}
							else{
								clearColor= getedarray[j*sizeX+i];
							}
							getedarray[j*sizeX+i]= clearColor;
							break;

						// Paints myColor. Near the rim, where the falloff drops under 0.01 (beyond
						// about 27 pixels for R = 30), pixels not already close to myColor turn
						// yellow.
						case MODE.YELLOWBOUND:
							myColor.a=1;
							clearColor=myColor;
							clearColor.a=1;
							abSDR = GaussFalloff (Mathf.Sqrt (abSDR), R);
							if (abSDR > 0) {
								if (ColorDes.Compare(getedarray[j*sizeX+i],myColor)){
								}
								else if(abSDR<0.01){	clearColor=Color.yellow;	}
							}
							else{
								clearColor= getedarray[j*sizeX+i];
							}
								
							getedarray[j*sizeX+i]= clearColor;
							break;

						// CO, BIGCO and SEVEL paint opaque myColor only onto pixels whose alpha is
						// above 0.1, so nearly transparent areas stay as they are.
						default:
							clearColor=myColor;
							clearColor.a=1;
							abSDR = GaussFalloff (Mathf.Sqrt (abSDR), R);
							if (abSDR > 0) {
							}
							else{
								clearColor= getedarray[j*sizeX+i];
							}
							if( getedarray[j*sizeX+i].a>.1f)
							getedarray[j*sizeX+i]= clearColor;
							break;


						}
						continue;
				}
			}
			eraseTex.SetPixels(startX, startY, sizeX, sizeY, getedarray);
			eraseTex.Apply ();
			
			from = to;
		}

		// isClear and isFill stop these samplings once they have succeeded.
		if (!isClear && XManager.currentStep ==XManager.STEP.DEL) {
			checkClear ();
		} else if (!isFill) {
			if(XManager.currentStep ==XManager.STEP.ADD ||XManager.currentStep ==XManager.STEP.PreADD){
				checkFill ();
			}
		}
	}
	/// <summary>
	/// In SEVEL mode, picks a random opaque myColor.
	/// </summary>
	void changemMaiCo(){
		if(mode==MODE.SEVEL){
			myColor = new Color(Random.Range(0f,1f),Random.Range(0f,1f),Random.Range(0f,1f), 1);
		}
	}
	public void clearEraseTex(){
		Color clearColor =new Color(1,1,1, 0.002f);
		for (int j = 0; j < eraseTex.height; j++) {
			for (int i = 0; i < eraseTex.width; i++) {
				eraseTex.SetPixel(i,j,clearColor);
			}
		}
		eraseTex.Apply();
	}
	static Vector2 Normalize( Vector2 p )
	{
		float mag = p.magnitude;
		return p / mag;
	}
	
	static float GaussFalloff(float distance, float inRadius)
	{
		return Mathf.Clamp01(Mathf.Pow(360.0f, -Mathf.Pow(distance/inRadius, 2.5f) - 0.01f));
	}
	
	static Vector2 NearestPointStrict(Vector2 lineStart, Vector2 lineEnd, Vector2 point)
	{
		Vector2 fullLine = lineEnd - lineStart;
		if (fullLine.sqrMagnitude == 0)
			return lineStart;
		Vector2 fullDirection= Normalize(fullLine);
		float projection = Vector2.Dot(point - lineStart, fullDirection) / Vector2.Dot(fullDirection, fullDirection);
		return lineStart + Mathf.Clamp(projection, 0.0f, fullLine.magnitude) * fullDirection;
	}
	/// <summary>
	/// Starts true so the very first press also begins a fresh stroke. Unity also calls a method
	/// named Reset when the component is reset in the editor.
	/// </summary>
	bool inReset = true;
	public void Reset(){
		inReset=true;
	}

	/// <summary>
	/// Samples about every tenth of the width and height; any alpha above 0.02 fails. On success
	/// the texture is blanked and Finish_Clear runs.
	/// </summary>
	public bool checkClear(){
		int divX = eraseTex.width / 10;
		int divY = eraseTex.height / 10;
		isClear = true;

		for (int i = 0; i < eraseTex.width; i+=divX) {
			for (int j = 0; j < eraseTex.height	; j+=divY) {
				if(eraseTex.GetPixel(i,j).a>0.02f){
					isClear=false;
					return false;
				}
			}
		}
		clearEraseTex ();
		Finish_Clear ();
		return true;
	}
	
	/// <summary>
	/// Only samples where coverTex alpha is above 0.02 must match. On success the whole cover is
	/// copied in, so both textures must be the same size.
	/// </summary>
	public bool checkFill(){
		int divX = eraseTex.width / 10;
		int divY = eraseTex.height / 10;
		isFill=true;
		
		for (int i = 0; i < eraseTex.width; i+=divX) {
			for (int j = 0; j < eraseTex.height	; j+=divY) {
				if(coverTex.GetPixel(i,j).a > 0.02f && eraseTex.GetPixel(i,j)!=coverTex.GetPixel(i,j)){
					isFill=false;
					return false;
				}
			}
		}
		eraseTex.SetPixels (coverTex.GetPixels ());
		eraseTex.Apply ();
		Finish_Fill ();
		return true;
	}

	public void Finish_Clear(){
		Debug.Log ("Finish clear");
		if (say != null) {
			say.Say();		
		}
		onDoneClear ();
	}

	public void Finish_Fill(){
		Debug.Log ("Finish fill");
		if (say != null) {
			say.Say();		
		}
		onDoneFill ();
	}

	/// <summary>
	/// ObjectsActiveOnClean are shown only when ActiveObjectsOnDone is set; winEffect appears at
	/// the world origin, not at this object.
	/// </summary>
	void onDoneClear(){
		if (ActiveObjectsOnDone) {
			foreach(GameObject item in ObjectsActiveOnClean){
				item.SetActive(true);
			}
		}
		if(changeStepOnDone)
			XManager.currentStep=nextXStep;
		
		Instantiate(winEffect,Vector3.zero,Quaternion.identity);

	}
	void onDoneFill(){
		if(ActiveObjectsOnDone){
			foreach(GameObject item in Objects2Active){
				item.SetActive(true);
			}
		}
		// Objects2InActiveOnFill are hidden even when ActiveObjectsOnDone is off.
		foreach(GameObject item in Objects2InActiveOnFill){
			item.SetActive(false);
		}
		if(changeStepOnDone)
			XManager.currentStep=nextXStep;

		Instantiate(winEffect,Vector3.zero,Quaternion.identity);
		
	}
	/// <summary>
	/// Creates a new sprite on every call.
	/// </summary>
	public Sprite getCover(){
		return Sprite.Create (coverTex, new Rect (0, 0, coverTex.width, coverTex.height), new Vector2 (.5f, .5f));
	}
	
}
