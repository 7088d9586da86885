/*
 * Tints one background sprite and a group of sprites with a given quality colour, skipping any
 * reference that is unassigned.
 */
using UnityEngine;

public class CVSortSpColor : MonoBehaviour
{
	public UISprite DiBg;
	public UISprite[] changeColorObj;
	void Start ()
	{
	
	}
	
	/// <summary>
	/// A null or empty array does nothing, and null entries are skipped.
	/// </summary>
	public void SetPinColor(Color pinzhiColor)
	{
		if(changeColorObj!=null&&changeColorObj.Length>0)
		{
			for(int i = 0; i < changeColorObj.Length;i++)
			{
				if(changeColorObj[i] != null)
				{
					changeColorObj[i].color = pinzhiColor;
				}
			}
		}
	}

	public void SetDiColor(Color pinzhiColor)
	{
		if(DiBg != null)
		{
			DiBg.color = pinzhiColor;
		}
	}
}
