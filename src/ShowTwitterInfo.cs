/*
 * Fills a user card from a UserInfo with a shortened name, the level, the high score with group
 * separators, and an avatar requested through WeiboBoard.GetPicture. OnGetPicture then builds a
 * new material for each picture and destroys the one it made before.
 */
using UnityEngine;
using JalriTo.Board;
using JalriTo.Board.Database;

public class ShowTwitterInfo : MonoBehaviour {

	// 等级
	public UILabel lblLevel;
	// 积分
	public UILabel lblScore;
	// 用户名
	public UILabel lblName;
	// 用户头像
	public UITexture userTexture;
	
	public UserInfo user;

	// The avatar material OnGetPicture made last; the one it replaces is destroyed.
	private Material m_material;

	//更新信息并显示
	public void UpdateInfo()
	{	
		if (user != null)
		{
			string name = string.Empty;
			// 用户名称
			if (user != null && user.name != null)
			{
				if (user.name.Length > 6)
				{
					// A ten-character name such as "abcdefghij" shows as "abcdef..."; names of six
					// characters or fewer show whole.
					name = user.name.Substring(0, 6) + "...";
				}
				else
				{
					name = user.name;
				}
			}
			lblName.text = name;
			lblLevel.text = "LEVEL " + user.i_extra_0.ToString();
			lblScore.text = user.highscore.ToString("N0");
			
			WeiboBoard.GetPicture(user.picture, false, userTexture, OnGetPicture);	
		}
	}

	private void OnGetPicture(object arg, Texture2D texture)
	{
		// The arg is the userTexture passed to GetPicture, handed back here.
		UITexture ut = (UITexture)arg;

		if (ut != null){

			Material material = new Material(Shader.Find("Unlit/Transparent Colored"));

			if (texture != null){
				material.SetTexture("_MainTex", texture);
			}
			// Destroying the previous material keeps repeated updates from piling up unused
			// materials.
			if (m_material != null){
				Destroy(m_material);
			}
			m_material = material;
			// 主角头像显示
			ut.material = material;
		}
	}
}
