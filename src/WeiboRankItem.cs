/*
 * Displays one leaderboard row: a name, a rank, five score labels and a picture, each of which may
 * be left unassigned in the prefab. setIsBlank and setIsNormal switch the row between a
 * placeholder and filled content. setHighlightMode shows or hides the highlight background and
 * recolours the labels to match. Every setter checks its target for null first.
 */
using UnityEngine;

public class WeiboRankItem : MonoBehaviour {
	public GameObject highlightBg;
    public GameObject blank;
    public UITexture weiboPicture;
    public UILabel weiboID;
    public UILabel weiboRank;
    public UILabel weiboScore;
    public UILabel weiboScore1;
    public UILabel weiboScore2;
    public UILabel weiboScore3;
    public UILabel weiboScore4;

    // The picture material setPicture made last; the one it replaces is destroyed.
    private Material m_pictureMaterial;

    /// <summary>
    /// Shows only the blank object and hides the content and the highlight background.
    /// WeiboBoardPanelController uses it for padding rows.
    /// </summary>
    public void setIsBlank()
    {
        if (blank != null)
        {
            blank.gameObject.SetActiveRecursively(true);
        }
        if (highlightBg != null)
        {
            highlightBg.gameObject.SetActiveRecursively(false);
        }
        if (weiboID != null)
        {
            weiboID.gameObject.SetActiveRecursively(false);
        }
        if (weiboPicture != null)
        {
            weiboPicture.gameObject.SetActiveRecursively(false);
        }
        if (weiboRank != null)
        {
            weiboRank.gameObject.SetActiveRecursively(false);
        }
        if (weiboScore != null)
        {
            weiboScore.gameObject.SetActiveRecursively(false);
        }
        if (weiboScore1 != null)
        {
            weiboScore1.gameObject.SetActiveRecursively(false);
        }
        if (weiboScore2 != null)
        {
            weiboScore2.gameObject.SetActiveRecursively(false);
        }
        if (weiboScore3 != null)
        {
            weiboScore3.gameObject.SetActiveRecursively(false);
        }
        if (weiboScore4 != null)
        {
            weiboScore4.gameObject.SetActiveRecursively(false);
        }
    }

    /// <summary>
    /// The reverse of setIsBlank. It also turns highlightBg on, which a later
    /// setHighlightMode(false) would hide again.
    /// </summary>
    public void setIsNormal()
    {
        if (blank != null)
        {
            blank.gameObject.SetActiveRecursively(false);
        }
        if (highlightBg != null)
        {
            highlightBg.gameObject.SetActiveRecursively(true);
        }
        if (weiboID != null)
        {
            weiboID.gameObject.SetActiveRecursively(true);
        }
        if (weiboPicture != null)
        {
            weiboPicture.gameObject.SetActiveRecursively(true);
        }
        if (weiboRank != null)
        {
            weiboRank.gameObject.SetActiveRecursively(true);
        }
        if (weiboScore != null)
        {
            weiboScore.gameObject.SetActiveRecursively(true);
        }
        if (weiboScore1 != null)
        {
            weiboScore1.gameObject.SetActiveRecursively(true);
        }
        if (weiboScore2 != null)
        {
            weiboScore2.gameObject.SetActiveRecursively(true);
        }
        if (weiboScore3 != null)
        {
            weiboScore3.gameObject.SetActiveRecursively(true);
        }
        if (weiboScore4 != null)
        {
            weiboScore4.gameObject.SetActiveRecursively(true);
        }
    }

    /// <summary>
    /// Names of up to 15 characters are shown whole. Longer names keep their first 14 characters
    /// plus "..", so a 20-character name displays as 16 characters. name must be non-null when
    /// weiboID is assigned.
    /// </summary>
    public void setID(string name)
    {
        if (weiboID != null)
        {
            if (name.Length <= 15)
            {
                weiboID.text = name;
            }
            else
            {
                weiboID.text = name.Substring(0, 14) + "..";
            }
        }
    }

    public void setRank(int rank)
    {
        if (weiboRank != null)
        {
            weiboRank.text = rank.ToString();
        }
    }

    /// <summary>
    /// N0 adds the current culture's digit grouping and no decimals; for example, 8965015 becomes
    /// "8,965,015" under an English culture.
    /// </summary>
    public void setScore(int score)
    {
        if (weiboScore != null)
        {
            weiboScore.text = score.ToString("N0");
        }
    }

    /// <summary>
    /// For example, 4759 is shown as "Level 4759".
    /// </summary>
    public void setScore1(int score)
    {
        if (weiboScore1 != null)
        {
            weiboScore1.text = "Level " + score.ToString();
        }
    }

    public void setScore2(int score)
    {
        if (weiboScore2 != null)
        {
            weiboScore2.text = score.ToString();
        }
    }

    public void setScore3(int score)
    {
        if (weiboScore3 != null)
        {
            weiboScore3.text = score.ToString();
        }
    }

    public void setScore4(int score)
    {
        if (weiboScore4 != null)
        {
            weiboScore4.text = score.ToString();
        }
    }

    /// <summary>
    /// The controller checks this before requesting a picture for the row.
    /// </summary>
    public bool isNeedPicture()
    {
        return weiboPicture != null;
    }

    public UITexture getPicture()
    {
        return weiboPicture;
    }

    /// <summary>
    /// A null texture still produces and assigns a material, just without _MainTex set.
    /// </summary>
    public void setPicture(Texture2D texture)
    {
        if (weiboPicture != null)
        {
            Material material = new Material(Shader.Find("Unlit/Transparent Colored"));
            if (texture != null)
            {
                material.SetTexture("_MainTex", texture);
            }
            // The old material is destroyed only after its replacement exists, so weiboPicture is
            // never left pointing at a material that was just freed.
            if (m_pictureMaterial != null)
            {
                Destroy(m_pictureMaterial);
            }
            m_pictureMaterial = material;
            weiboPicture.material = material;
        }
    }

	/// <summary>
	/// All recolouring sits inside the highlightBg null check, so a row without a highlight
	/// background keeps its label colours in both modes. Highlighted rows get white text, and other
	/// rows get black.
	/// </summary>
	public void setHighlightMode(bool mode)
	{
		if(mode)
		{
			if(highlightBg != null)
			{
                highlightBg.SetActiveRecursively(true);
				if(weiboID != null)
				{
					weiboID.color = Color.white;
				}
				if(weiboRank != null)
				{
					weiboRank.color = Color.white;
				}
                if (weiboScore != null)
                {
                    weiboScore.color = Color.white;
                }
                if (weiboScore1 != null)
                {
                    weiboScore1.color = Color.white;
                }
                if (weiboScore2 != null)
                {
                    weiboScore2.color = Color.white;
                }
                if (weiboScore3 != null)
                {
                    weiboScore3.color = Color.white;
                }
                if (weiboScore4 != null)
                {
                    weiboScore4.color = Color.white;
                }
			}
		}
		else
		{
			if(highlightBg != null)
			{
                highlightBg.SetActiveRecursively(false);
				if(weiboID != null)
				{
					weiboID.color = Color.black;
				}
                if (weiboRank != null)
                {
                    weiboRank.color = Color.black;
                }
                if (weiboScore != null)
                {
                    weiboScore.color = Color.black;
                }
                if (weiboScore1 != null)
                {
                    weiboScore1.color = Color.black;
                }
                if (weiboScore2 != null)
                {
                    weiboScore2.color = Color.black;
                }
                if (weiboScore3 != null)
                {
                    weiboScore3.color = Color.black;
                }
                if (weiboScore4 != null)
                {
                    weiboScore4.color = Color.black;
                }
			}
		}
	}
}
