/*
 * Wipes or fills in the object's sprite with a round brush drawn each frame from the last point to
 * the pen's position, or to the pointer when pen is unset. Start copies the sprite's texture into
 * eraseTex and shows that copy. setCanClear and setCanFill arm a mode and seed the stroke start.
 * Update then paints, and checkClear or checkFill samples the result and calls the subclass's
 * Finish_Clear or Finish_Fill once it is done.
 */
using UnityEngine;

public abstract class CanEraseable : MonoBehaviour {
	public Texture2D coverTex;
	public bool canClear, canFill;
	public GameObject pen;
	public int R = 30;
	private Vector3 adjust ;
	
	private SpriteRenderer render;
	private Texture2D eraseTex;
	public Texture2D currentTex;
	private bool isClear, isFill;
	private Vector3 from, to;
	
	public abstract void Before_Drawn ();
	public abstract bool Check_bool();
	public abstract void Finish_Fill ();
	public abstract void Finish_Clear ();



	void Start () {
		render = GetComponent <SpriteRenderer> ();
		// Without a sprite, a coverTex-sized texture of almost transparent white (alpha 0.002)
		// becomes the starting image.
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
		}
		if (eraseTex == null) {
			eraseTex = new Texture2D(currentTex.width, currentTex.height);
		}
		// eraseTex is a separate copy, so strokes are written to it and not to the sprite's own
		// texture.
		eraseTex.SetPixels (currentTex.GetPixels ());
		eraseTex.Apply ();
		render.sprite = Sprite.Create (eraseTex, new Rect (0, 0, currentTex.width, currentTex.height), new Vector2 (.5f, .5f));
		// Runs after eraseTex exists because subclass hooks such as setCanClear read its size.
		Before_Drawn ();
	}

	public void setAdjust(Vector3 v){
		adjust=v;
	}
	public void setCoverText( Texture2D cover){
		coverTex = cover;
	}
	/// <summary>
	/// Enabling clears isClear so the check can pass again, and from is seeded so the first segment
	/// starts at the current position.
	/// </summary>
	public void setCanClear(bool bo){
		canClear = bo;
		if (bo)
			isClear = false;
		Vector3 vec = Camera.main.ScreenToWorldPoint (Input.mousePosition);
		if(pen!=null)vec = pen.transform.position ;
		vec = vec - transform.position ;
		// The 100 matches the default pixels per unit of the sprite made by Sprite.Create in
		// Start. Example: texture width 200, R = 30, point 0.5 units right of the object gives x =
		// 50 + 100 - 15 = 135.
		int x = (int)(vec.x * 100) + eraseTex.width / 2 - R / 2;
		int y = (int)(vec.y * 100) + eraseTex.height / 2 - R / 2;
		from.x = x;
		from.y = y;
	}
	public void setCanFill(bool bo){
		canFill = bo;
		if (bo)
			isFill = false;
		Vector3 vec = Camera.main.ScreenToWorldPoint (Input.mousePosition);
		if(pen!=null)vec = pen.transform.position ;
		vec = vec - transform.position ;
		int x = (int)(vec.x * 100) + eraseTex.width / 2 - R / 2;
		int y = (int)(vec.y * 100) + eraseTex.height / 2 - R / 2;
		from.x = x;
		from.y = y;
	}
	public void setFrom(Vector3 v){
		from = v;
	}

	/// <summary>
	/// Runs every frame while a mode is armed and unfinished; no mouse button is checked, so the
	/// pen or pointer position alone drives the stroke.
	/// </summary>
	void Update () {
		if (!Check_bool())
			return;
		if ((canClear && !isClear )||( canFill && !isFill)) {
			Vector3 vec = Camera.main.ScreenToWorldPoint (Input.mousePosition);
			if(pen!=null)vec = pen.transform.position ;
			vec = vec - transform.position +adjust;
			int x = (int)(vec.x * 100) + eraseTex.width / 2 - R / 2;
			int y = (int)(vec.y * 100) + eraseTex.height / 2 - R / 2;
			
			to.x = x;
			to.y = y;
			
			float beGauss = R;
			
			// The segment's bounding box is widened by R and clamped to the texture. Example: from
			// (100,100), to (120,90), R = 30 gives x 70..150 and y 60..130, an 80 by 70 block.
			int startY = (int)Mathf.Clamp(Mathf.Min(from.y, to.y) - beGauss, 0, eraseTex.height);
			int startX = (int)Mathf.Clamp(Mathf.Min(from.x, to.x) - beGauss, 0, eraseTex.width);
			float endY = Mathf.Clamp(Mathf.Max(from.y, to.y) + beGauss, 0, eraseTex.height);
			float endX = Mathf.Clamp(Mathf.Max(from.x, to.x) + beGauss, 0, eraseTex.width);
			
			int sizeX = (int)(endX - startX);
			int sizeY = (int)(endY - startY);
			
			float insideRadSq = (R+1)*(R+1);
			
			
			Color[] getedarray = eraseTex.GetPixels(startX, startY, sizeX, sizeY, 0);
			Color[] grabarray = getedarray;
			if(canFill)
				grabarray = coverTex.GetPixels(startX, startY, sizeX, sizeY, 0);
			Color clearColor =new Color(0,0,0, 0.002f);
			
			Vector2 bufferV2 = new Vector2(startX, startY);
			
			
			for (int j = 0; j < sizeY; j++) {
				for (int i = 0; i < sizeX; i++) {
					Vector2 pixelInTex = new Vector2 (i, j) + bufferV2;
					Vector2 pixelPos = pixelInTex + new Vector2 (.5f, .5f);
					
					// Squared distance from the pixel centre to the nearest point of the segment;
					// pixels beyond R + 1 are skipped, giving a capsule-shaped stroke.
					float abSDR = (pixelPos - NearestPointStrict (from, to, pixelPos)).sqrMagnitude;
					if (abSDR > insideRadSq) {
						continue;
					}

					// Fill is tested first, so with both flags set a pixel takes coverTex's
					// colour, or alpha-0.002 black where the cover is fully transparent.
					if (canFill){
						if(grabarray[j*sizeX+i].a!=0){
							getedarray[j*sizeX+i]= grabarray[j*sizeX+i];
						}
						else{
							getedarray[j*sizeX+i]= clearColor;
						}
						continue;
					}
					else if(canClear){
						// The falloff value chooses between writing clearColor and keeping the
						// pixel's current colour.
						abSDR = GaussFalloff (Mathf.Sqrt (abSDR), R);
						if (abSDR > 0) {
						}
						else{
							clearColor= getedarray[j*sizeX+i];
						}
						getedarray[j*sizeX+i]= clearColor;
						continue;
					}
				}
			}
			eraseTex.SetPixels(startX, startY, sizeX, sizeY, getedarray);
			eraseTex.Apply ();
			
			from = to;
			if (!isClear && canClear) {
				checkClear ();
			} else if (!isFill && canFill) {
				checkFill ();
			}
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
	/// <summary>
	/// A zero vector gives NaN components; NearestPointStrict returns before that when from equals to.
	/// </summary>
	static Vector2 Normalize( Vector2 p )
	{
		float mag = p.magnitude;
		return p / mag;
	}
	
	/// <summary>
	/// Gives about 0.94 at distance 0 and about 0.0026 at distance inRadius.
	/// </summary>
	static float GaussFalloff(float distance, float inRadius)
	{
		return Mathf.Clamp01(Mathf.Pow(360.0f, -Mathf.Pow(distance/inRadius, 2.5f) - 0.01f));
	}
	
	/// <summary>
	/// Projects point onto the segment and clamps it to the ends. Example: segment (0,0) to (10,0)
	/// with point (15,3) gives projection 15, clamped to 10, so (10,0).
	/// </summary>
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
	/// Samples about a 10 by 10 grid (every 20 pixels on a 200-pixel texture); any sample with
	/// alpha above 0.02 fails. On success the texture is blanked and Finish_Clear runs.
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
	/// Only samples where coverTex alpha is above 0.02 must match; on success the whole cover is
	/// copied in, which needs both textures to be the same size.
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
}
