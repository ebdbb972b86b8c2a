/*
 * Plays sprite-sheet animations by moving a material's texture offset. Each element steps through
 * frame indices on a uLength by vLength grid. A pack lists elements to play in turn, looping back
 * to the first and setting isEnd after the last. PlayPack and PlayAnimation restart playback, and
 * Update advances it each frame.
 */
using UnityEngine;

[System.Serializable]
public class UVAnimationElementClass {
	public Texture texture;
	public int uLength = 4;
	public int vLength = 1;
	public float FPS = 4.0f;
	public int[] frames;
	float frameTime;
	int frameCount;
	int frame;
	float t;
	bool isEnd;
	Vector2 textureOffset;
	/// <summary>
	/// Also restarts playback and recomputes frameTime, so FPS changes take effect only here.
	/// </summary>
	public virtual Vector2  GetTextureScale (){
		frameTime = 1.0f/(FPS);
		frameCount = frames.Length;
		t = 0;
		frame = 0;
		isEnd = false;
		return new Vector2(1.0f / uLength, 1.0f / vLength);
	}
	public virtual Vector2  GetTextureOffset (){
		return textureOffset;
	}
	
	public virtual bool  IsEnd (){
		return isEnd;
	}
	
	public virtual void  Update (){
		Update (false);
	}
		
	public virtual void  Update ( bool force  ){
		if (!force){
			t += Time.deltaTime;
			// At most one frame advances per call; leftover time carries over.
			if (t > frameTime){
				t -= frameTime;
				frame++;
			}
			if (frame >= frameCount){
				frame = 0;
				isEnd = true;
			}
		}
		
		// Rows count from the top: with uLength 4 and vLength 2, index 5 gives u 1 and row 2, so
		// the offset is (0.25, 0).
		int uRes = frames[frame]%uLength;
		int vRes = frames[frame]/uLength+1;
		textureOffset = new Vector2(1.0f * uRes / uLength, (1.0f - 1.0f * vRes/vLength));
	}
}
[System.Serializable]
public class AnimationPackClass {
	public int[] list;
}
[System.Serializable]
public class UVAnimationClass : MonoBehaviour {
	public UVAnimationElementClass[] list;
	public AnimationPackClass[] pack;
	Material mat;
	UVAnimationElementClass currentAnimation;
	AnimationPackClass currentPack;
	int currentPackN;
	bool isEnd;
	public virtual bool  IsEnd (){
		return isEnd;
	}
	
	public virtual void  Start (){
		mat = renderer.material; 
		PlayPack (0);
	}
	
	public virtual void  PlayAnimation ( int animationNumber  ){
		mat.mainTexture = list[animationNumber].texture;
		mat.SetTextureScale ("_MainTex",list[animationNumber].GetTextureScale ());
		currentAnimation = list[animationNumber];
		// A forced update shows frame 0 without advancing time.
		currentAnimation.Update (true);
		mat.SetTextureOffset ("_MainTex", currentAnimation.GetTextureOffset ());
	}
	
	public virtual void  PlayPack ( int packNumber  ){
		if (packNumber >= pack.Length)
			return;
		isEnd = false;
		currentPack = pack[packNumber];
		currentPackN = 0;
		PlayAnimation (currentPack.list[currentPackN]);
	}
	
	public virtual void  Update (){
		currentAnimation.Update ();
		if (currentPack != null && currentAnimation.IsEnd ()){
			currentPackN ++;
			if (currentPackN >= currentPack.list.Length){
				currentPackN = 0;
				isEnd = true;
			}
			PlayAnimation (currentPack.list[currentPackN]);
		}
		mat.SetTextureOffset ("_MainTex", currentAnimation.GetTextureOffset ());
	}
	
	public virtual void  SetAnimationFPS ( int animID, float FPS  ){
		list[animID].FPS = FPS;
	}
}
