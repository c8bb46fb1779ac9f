using UnityEngine;
using System.Collections.Generic;

public class PhoneBackground : MonoBehaviour {
	public List<Texture> textureList;

	private  Material myMaterial;

	void Start(){
		int bgarray = -1;
		// texturecount 1 picks texture 1; any other value picks texture 0. The list needs two
		// entries.
		if(GameMgr.gui.texturecount == 1 ){
			bgarray = 1;
		}else{
			bgarray = 0;
		}
		setTexturenum(bgarray);
	}
	void setTexturenum(int num){
		myMaterial = (Material)this.renderer.material;
		myMaterial.SetTexture("_MainTex", (Texture)textureList[num]); 
	}
	
}
