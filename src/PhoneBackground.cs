/*
 * Sets the material's main texture by GUI variant: variant 1 uses textureList entry 1, and any
 * other variant uses entry 0.
 */
using UnityEngine;
using System.Collections.Generic;

public class PhoneBackground : MonoBehaviour {
	public List<Texture> textureList;

	private  Material myMaterial;

	void Start(){
		int textureIndex = -1;
		if(GameMgr.gui.texturecount == 1 ){
			textureIndex = 1;
		}else{
			textureIndex = 0;
		}
		setTexturenum(textureIndex);
	}
	void setTexturenum(int num){
		myMaterial = this.renderer.material;
		myMaterial.SetTexture("_MainTex", textureList[num]); 
	}
	
}
