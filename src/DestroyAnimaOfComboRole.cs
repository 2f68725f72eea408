/*
 * Spawns a combo effect and a combo bar under the falling-role panel when at least two roles were
 * saved and no bar exists yet, and shows the count with digit materials. The object destroys
 * itself once its own animation ends. Pausing freezes that animation, and each destruction drops
 * the first entry of Tools.roleFallingCountList.
 */
using UnityEngine;
using System.Collections.Generic;

public class DestroyAnimaOfComboRole : MonoBehaviour {
	public GameObject roleFallingUIPanel;
	public GameObject comboBarPrefab;
	public GameObject comboEffectPrefab;
	
	public int roleCount;
	
	public List<Material> numMaterialList;
	
	// Use this for initialization
	void Start () {
        roleCount=CubeConst.SavedRoleCount;
        Transform tempTrans=Tools.GetChildByName(roleFallingUIPanel.transform,"comboBar");
        
        // The name "comboBar" given below is what this lookup finds, so a second bar is not
        // spawned while one is still alive.
        if(CubeConst.SavedRoleCount>=2 && tempTrans==null ){
        	GameObject tempObj=(GameObject)Object.Instantiate(comboEffectPrefab,comboEffectPrefab.transform.position,comboEffectPrefab.transform.rotation);
        	tempObj.name="combarEffect";
        	tempObj.transform.parent=roleFallingUIPanel.transform;
        	tempObj.transform.localPosition=new Vector3(5.2f,-288.5f,0);
        	tempObj.transform.localScale=new Vector3(0,0,0);
        	
			GameObject comboBar=(GameObject)Object.Instantiate(comboBarPrefab,comboBarPrefab.transform.position,comboBarPrefab.transform.rotation);
			comboBar.name="comboBar";
			comboBar.transform.parent=roleFallingUIPanel.transform;
			comboBar.transform.localPosition=new Vector3(276f,-31f,0f);
			comboBar.transform.localScale=new Vector3(450f,450f,450f);
			
			DestroyAnimaOfComboBar comboBarScript=comboBar.GetComponent<DestroyAnimaOfComboBar>();
			if(comboBarScript!=null){
				comboBarScript.roleCount=roleCount;
			}
			
			Transform digit1Trans=Tools.GetChildByName(comboBar.transform,"digit1");
			Transform digit2Trans=Tools.GetChildByName(comboBar.transform,"digit2");
			
			int digit1Value=0;
			int digit2Value=-1;
			if(roleCount<10){
				digit1Value=roleCount;
				digit2Value=-1;
			}
			else{
				// Splits a count of 10 or more into its first two decimal digits: for 23, digit1
				// is 2 and digit2 is 3. A count of 100 or more shows only its first two digits, so
				// 123 shows 1 and 2.
				digit1Value=int.Parse(roleCount.ToString().Substring(0,1));
				digit2Value=int.Parse(roleCount.ToString().Substring(1,1));
			}
			
			if(digit1Value>0){
				digit1Trans.renderer.material=numMaterialList[digit1Value];
			}
			
			if(digit2Value>=0){
				digit2Trans.renderer.material=numMaterialList[digit2Value];
			}
		}
	}
	
	void Update () {
		if(CubeConst.IsPause){
			foreach (AnimationState state in animation) {
				state.speed = 0;
			}
		}else{
			foreach (AnimationState state in animation) {
				state.speed = 1;
			}
		}
		
		// Unity carries out the destroy at the end of the frame, so the list removal below still
		// runs in this call.
		if(!gameObject.animation.isPlaying ){
			DestroyObject(gameObject);
			if(Tools.roleFallingCountList.Count>0){
				Tools.roleFallingCountList.RemoveAt(0);
			}
		}
	}
	
}
