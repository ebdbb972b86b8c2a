/*
 * Draws one level-select button with immediate-mode GUI: a rotated background, a one- or two-digit
 * number from digit textures, and an optional medal. UpdateSettings converts the transform
 * position into screen pixels and computes every rectangle. OnGUI only draws those rectangles, so
 * UpdateSettings must run again after label, selectable or sizes change. In the editor it runs on
 * every GUI pass.
 */
using UnityEngine;

[ExecuteInEditMode]
[System.Serializable]
public class LevelButtonClass : MonoBehaviour
{
	public int label;			
  	public Texture2D textureActive;			
  	public Texture2D textureInactive;		
	public Texture2D[] textureNumbers; 		
	public Texture2D textureMadal;		
	public float corr = 7;		
	
	public bool flipMedal;
	public Vector2 offsetMedal;
	
	Texture2D texture;
		
	public float angle;
	public Vector2 size = new Vector2(128, 128);
	public Vector2 sizeMedal = new Vector2(37, 66);
	public bool selectable;
		
	Rect part = new Rect(0, 0, 64, 64);
	Vector2 pos = new Vector2(0, 0);
	
	Rect rect;
	Vector2 pivot;
	Rect rectNumber;
	Rect rect2Number1;
	Rect rect2Number2;
	Rect rectMedal;
	
	virtual public void Start()
	{	
		UpdateSettings();
	}
	
	virtual public void UpdateSettings()
	{
		if (selectable) texture = textureActive; else texture = textureInactive;
		
		// Transform x and y are read as screen fractions with y flipped for GUI space; for
		// example, x 0.25 on a 1024-pixel screen gives 256.
		pos = new Vector2(transform.position.x*Screen.width, (1 - transform.position.y)*Screen.height);
		
		rect = new Rect(pos.x - size.x*0.5f, pos.y - size.y*0.5f, size.x, size.y);
		
		// The number centre moves by corr along the rotation angle; at angle 0 this is sin 0 and
		// -cos 0, so it shifts straight up by corr pixels.
		pos = pos + corr*new Vector2(Mathf.Sin(angle*Mathf.PI/180f), -Mathf.Cos(angle*Mathf.PI/180f));
				
		// All digit textures are assumed to share the size of the first one.
		float sx = textureNumbers[0].width;
		float sy = textureNumbers[0].height;
				
		rectNumber = new Rect(pos.x - sx/2,
							pos.y - sy/2, 
							sx, 
							sy);	
							
		// Two-digit labels put the tens digit left of the centre and the units digit right of it.
		rect2Number1 = new Rect(pos.x - sx,
							pos.y - sy/2, 
							sx, 
							sy);	
							
		rect2Number2 = new Rect(pos.x,
							pos.y - sy/2, 
							sx, 
							sy);						
								
		pivot = new Vector2(rect.xMin + rect.width*0.5f, rect.yMin + rect.height*0.5f);				
		
		rectMedal = new Rect(pos.x + offsetMedal.x,
							pos.y + offsetMedal.y, 
							sizeMedal.x, 
							sizeMedal.y);	
								
		// A negative width makes DrawTexture draw the medal mirrored horizontally.
		if (flipMedal) rectMedal.width = -rectMedal.width;
	}
	
	virtual public void OnGUI()
	{
		if (Application.isEditor) UpdateSettings();

		Matrix4x4 matrixBackup = GUI.matrix;
		GUI.depth = 0;
		// The rotation is applied only to the background, and the matrix is restored before
		// anything else is drawn.
		GUIUtility.RotateAroundPivot(angle, pivot);
		
		GUI.DrawTexture(rect, texture);
		
		GUI.matrix = matrixBackup;

		// Numbers and medal are drawn under a uniform scale around the button centre, using the
		// factor from ResizeMenu.
		GUIUtility.ScaleAroundPivot(new Vector2(ResizeMenu.GetScaleFactor(), ResizeMenu.GetScaleFactor()), pivot);
	 	matrixBackup = GUI.matrix;	
		
		// The label indexes textureNumbers directly, so 12 draws digits 1 and 2, and a label of
		// 100 or more reads past a ten-entry table.
		if (label < 10) GUI.DrawTexture(rectNumber, textureNumbers[label]);
		else 
		{
			GUI.DrawTexture(rect2Number1, textureNumbers[label/10]);
			GUI.DrawTexture(rect2Number2, textureNumbers[label%10]);
		}
		
		if (textureMadal) GUI.DrawTexture(rectMedal, textureMadal);
		
		GUI.matrix = matrixBackup;
	}
}
