/*
 * Manages the player's props: it toggles which prop is active, adjusts and saves prop counts, and
 * updates the four prop buttons' sprites, labels and scale. Activation lives as a flag on each
 * PropInfo in playerDB.propList, and every method here shares that state. ActivateProp clears
 * every prop whose type differs from the chosen one, and the UI methods read those flags together
 * with the counts from Tools.GetPropCount. Count changes are saved at once through XmlManager,
 * while activation flags are changed only in memory.
 */
using JalriTo.Database;
using JalriTo.Net;
using JalriTo.Board;
using UnityEngine;

public class PropService : CubeDB
{
	public PropService()
	{
	}
	
	/// <summary>
	/// Toggles every prop of the given type and clears all other props. It returns the new state of
	/// the last matching prop, or false if none matches. Example: with bomb active and flame
	/// inactive, ActivateProp(flame) sets bomb false and flame true, then returns true; a second
	/// call returns false and leaves nothing active.
	/// </summary>
	public bool ActivateProp(int propType)
	{
		bool isActivated = false;
		foreach(PropInfo prop in playerDB.propList)
		{
			if(prop.propType == propType)
			{
				prop.isActivate = !prop.isActivate;
				isActivated = prop.isActivate;
			}
			else
			{
				prop.isActivate = false;
			}
		}
		return isActivated;
	}
	
	/// <summary>
	/// Returns the type of the first active prop in list order, or 0 when none is active. Despite
	/// the name, it only reads the flags.
	/// </summary>
	public int StatusBarPropIsActivate()
	{
		foreach(PropInfo prop in playerDB.propList)
		{
			if(prop.isActivate)
			{
				return prop.propType;
			}
		}
		return 0;
	}
	
	public void SetAllPropNotActivate()
	{
		foreach(PropInfo prop in playerDB.propList)
		{
			prop.isActivate = false;
		}
	}
	
	/// <summary>
	/// Clears every activation flag, but only when CubeConst.GAME_MODE is 2; in any other mode the
	/// flags stay as they are.
	/// </summary>
	public void ReleasePropActivate()
	{
		int gameMode = CubeConst.GAME_MODE;
		if(gameMode == 2)
		{
			foreach(PropInfo prop in playerDB.propList)
			{
				prop.isActivate = false;
			}
		}
	}
	
	/// <summary>
	/// Adds count (negative to subtract) to the first prop of the given type, clamps the total at
	/// 0, clears that prop's activation and saves the whole player data. Example: a count of 3 plus
	/// -5 gives -2, which is stored as 0. If no prop matches, nothing is changed or saved.
	/// </summary>
	public void AddOrMinusPropCount(int propType, int count)
	{
		foreach(PropInfo prop in playerDB.propList)
		{
			if(prop.propType == propType)
			{
				prop.isActivate = false;
				prop.currentAllCount = prop.currentAllCount + count;
				if(prop.currentAllCount < 0)
				{
					prop.currentAllCount = 0;
				}
				// Returning right after the save means only the first matching prop is changed,
				// and the data is written once.
				new XmlManager().SavePlayerData(playerDB);
				return;
			}
		}
	}
	
	/// <summary>
	/// For each of the four props that exists and is not active, sets its background to a fixed
	/// ingame sprite, shows its label and writes its count. An active or missing prop keeps its
	/// current sprite and label.
	/// </summary>
	public void InitPropLabel(UILabel bombLabel, UILabel starLabel, UILabel flameLabel, UILabel lightningLabel, GameObject bombOneBg, GameObject bombNineBg, GameObject bombLayerBg, GameObject bombColumnBg)
	{
		PropInfo bombOne = Tools.GetPropInfoByType(CubeConst.PROP_BOMB_ONE);
		if(bombOne != null && !bombOne.isActivate)
		{
			int n = Tools.GetPropCount(CubeConst.PROP_BOMB_ONE);
			bombOneBg.GetComponent<UISlicedSprite>().spriteName = "ingame_item1";
			bombLabel.gameObject.SetActiveRecursively(true);
			bombLabel.text = "" + n;
		}
		
		PropInfo bombNine = Tools.GetPropInfoByType(CubeConst.PROP_STAR_NINE);
		if(bombNine != null && !bombNine.isActivate)
		{
			int n = Tools.GetPropCount(CubeConst.PROP_STAR_NINE);
			starLabel.gameObject.SetActiveRecursively(true);
			bombNineBg.GetComponent<UISlicedSprite>().spriteName = "ingame_item2";
			starLabel.text = "" + n;
		}
		
		PropInfo bombLayer = Tools.GetPropInfoByType(CubeConst.PROP_FLAME_LAYER);
		if(bombLayer != null && !bombLayer.isActivate)
		{
			int n = Tools.GetPropCount(CubeConst.PROP_FLAME_LAYER);
			flameLabel.gameObject.SetActiveRecursively(true);
			bombLayerBg.GetComponent<UISlicedSprite>().spriteName = "ingame_item3";
			flameLabel.text = "" + n;
		}
		
		PropInfo bombColumn = Tools.GetPropInfoByType(CubeConst.PROP_LIGHTNING_COLUMN);
		if(bombColumn != null && !bombColumn.isActivate)
		{
			int n = Tools.GetPropCount(CubeConst.PROP_LIGHTNING_COLUMN);
			lightningLabel.gameObject.SetActiveRecursively(true);
			bombColumnBg.GetComponent<UISlicedSprite>().spriteName = "ingame_item4";
			lightningLabel.text = "" + n;
		}
	}
	
	/// <summary>
	/// Returns true as soon as any of the four props has a count above 0, checked in a fixed order.
	/// It is false only when all four counts are 0 or less.
	/// </summary>
	public static bool isHasProp()
	{
		int one = Tools.GetPropCount(CubeConst.PROP_BOMB_ONE);
		
		if(one > 0) 
		{
			return true;
		}
		
		int nine = Tools.GetPropCount(CubeConst.PROP_STAR_NINE);
		if(nine > 0) 
		{
			return true;
		}
		
		int fire = Tools.GetPropCount(CubeConst.PROP_FLAME_LAYER);
		if(fire > 0) 
		{
			return true;
		}
		
		int lightning = Tools.GetPropCount(CubeConst.PROP_LIGHTNING_COLUMN);
		if(lightning > 0) 
		{
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// Highlights the button for propType. If isActivated, its background takes the name of the
	/// matching ...Ed texture and its button shrinks to 0.9 scale; otherwise it takes the normal
	/// texture and scale 1. The other three buttons return to scale 1. Their backgrounds are reset
	/// to the normal texture only when their count is above 0, so an empty prop keeps whatever
	/// sprite it had. A propType outside the four cases changes nothing.
	/// </summary>
	public void ProcessPropButton(int propType, bool isActivated, Texture lightningImg, Texture lightningImgEd, Texture fireImg, Texture fireImgEd, Texture bomb3x3Img, Texture bomb3x3ImgEd, Texture bomb1Img, Texture bomb1ImgEd, GameObject bombOneBg, GameObject bombNineBg, GameObject bombLayerBg, GameObject bombColumnBg, GameObject bombOneBtnObj, GameObject bombNineBtnObj, GameObject bombLayerBtnObj, GameObject bombColumnBtnObj)
	{
		string bgImgName = string.Empty;
	    Vector3 spriteSize = Vector3.zero;
		Vector3 normalSize = new Vector3(1f, 1f, 1f);
		Vector3 activeSize = new Vector3(0.9f, 0.9f, 0.9f);
	    // Counts are read once, before the switch, and in every case below they decide which of
	    // the other three backgrounds may be reset.
	    int bombOne = Tools.GetPropCount(CubeConst.PROP_BOMB_ONE);
	    int bombNine = Tools.GetPropCount(CubeConst.PROP_STAR_NINE);
	    int bombLayer = Tools.GetPropCount(CubeConst.PROP_FLAME_LAYER);
	    int bombColumn = Tools.GetPropCount(CubeConst.PROP_LIGHTNING_COLUMN);

        switch(propType)
        {
            case CubeConst.PROP_BOMB_ONE:
                if(isActivated)
				{
				    spriteSize = activeSize;
					bgImgName = bomb1ImgEd.name.ToString();
				}else
				{
				    spriteSize = normalSize;
				    bgImgName = bomb1Img.name.ToString();
				}
				bombOneBg.GetComponent<UISlicedSprite>().spriteName = bgImgName;
				// default
				if(bombNine > 0)
				{
					bombNineBg.GetComponent<UISlicedSprite>().spriteName = bomb3x3Img.name.ToString();
				}
				if(bombLayer > 0)
				{
					bombLayerBg.GetComponent<UISlicedSprite>().spriteName = fireImg.name.ToString();
				}
				if(bombColumn > 0)
				{
					bombColumnBg.GetComponent<UISlicedSprite>().spriteName = lightningImg.name.ToString();
				}
				
				// The chosen button gets spriteSize while the other three go back to full size,
				// which undoes any earlier highlight.
				bombOneBtnObj.transform.localScale = spriteSize;
			    bombNineBtnObj.transform.localScale = normalSize;
			    bombLayerBtnObj.transform.localScale = normalSize;
			    bombColumnBtnObj.transform.localScale = normalSize;
                break;
				
            case CubeConst.PROP_STAR_NINE:
                if(isActivated)
				{
					bgImgName = bomb3x3ImgEd.name.ToString();
				    spriteSize = activeSize;
				}else
				{
				    spriteSize = normalSize;
				    bgImgName = bomb3x3Img.name.ToString();
				}
				if(bombOne > 0)
				{
					bombOneBg.GetComponent<UISlicedSprite>().spriteName = bomb1Img.name.ToString();
				}
                bombNineBg.GetComponent<UISlicedSprite>().spriteName = bgImgName;
				// default
				if(bombLayer > 0)
				{
					bombLayerBg.GetComponent<UISlicedSprite>().spriteName = fireImg.name.ToString();
				}
				if(bombColumn > 0)
				{
					bombColumnBg.GetComponent<UISlicedSprite>().spriteName = lightningImg.name.ToString();
				}
				
				bombNineBtnObj.transform.localScale = spriteSize;
			    bombOneBtnObj.transform.localScale = normalSize;
			    bombLayerBtnObj.transform.localScale = normalSize;
			    bombColumnBtnObj.transform.localScale = normalSize;
                break;
				
            case CubeConst.PROP_FLAME_LAYER:
	            if(isActivated)
				{
				    bgImgName = fireImgEd.name.ToString();
				    spriteSize = activeSize;
				}else
				{
				    bgImgName = fireImg.name.ToString();
				    spriteSize = normalSize;
				}
				if(bombOne > 0)
				{
					bombOneBg.GetComponent<UISlicedSprite>().spriteName = bomb1Img.name.ToString();
				}
				if(bombNine > 0)
				{
					bombNineBg.GetComponent<UISlicedSprite>().spriteName = bomb3x3Img.name.ToString();
				}
				bombLayerBg.GetComponent<UISlicedSprite>().spriteName = bgImgName;
				// default
				if(bombColumn > 0)
				{
					bombColumnBg.GetComponent<UISlicedSprite>().spriteName = lightningImg.name.ToString();
				}
				
				bombLayerBtnObj.transform.localScale = spriteSize;
			    bombOneBtnObj.transform.localScale = normalSize;
			    bombNineBtnObj.transform.localScale = normalSize;
			    bombColumnBtnObj.transform.localScale = normalSize;
                break;

            case CubeConst.PROP_LIGHTNING_COLUMN:
				if(isActivated)
				{
				    bgImgName = lightningImgEd.name.ToString();
				    spriteSize = activeSize;
				}else
				{
				    bgImgName = lightningImg.name.ToString();
					spriteSize = normalSize;
				}
				if(bombOne > 0)
				{
					bombOneBg.GetComponent<UISlicedSprite>().spriteName = bomb1Img.name.ToString();
				}
				if(bombNine > 0)
				{
					bombNineBg.GetComponent<UISlicedSprite>().spriteName = bomb3x3Img.name.ToString();
				}
				if(bombLayer > 0)
				{
					bombLayerBg.GetComponent<UISlicedSprite>().spriteName = fireImg.name.ToString();
				}
				bombColumnBg.GetComponent<UISlicedSprite>().spriteName = bgImgName;
				
				// The order differs here, but the result matches the other cases: only the chosen
				// lightning button takes spriteSize.
				bombOneBtnObj.transform.localScale = normalSize;
			    bombNineBtnObj.transform.localScale = normalSize;
			    bombLayerBtnObj.transform.localScale = normalSize;
			    bombColumnBtnObj.transform.localScale = spriteSize;
                break;
        }
    }

}
