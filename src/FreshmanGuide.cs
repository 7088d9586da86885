/*
 * A tutorial dialog panel that shows a portrait, a title and a description split into pages, typed
 * out by a typewriter effect. InitGuide stores the guide-detail row and fills AllDes by splitting
 * its translated text on '#'. Start sends progress messages and plays the scale tween, and
 * PlayTweenOver plays the start sound and shows the first page. ClickDown finishes a page still
 * being typed, moves to the next page, or on the last page closes the panel and moves the guide
 * on. Hide fades the panel out, and DestroyMM then clears the manager's state and destroys the
 * object.
 */
using UnityEngine;

public class FreshmanGuide : MonoBehaviour
{
	public TweenAlpha TA;
	public UITexture photo;
	public UILabel title;
	public UILabel Des;
	public UISprite Bg;
	public GameObject SpriteAll;
	public TweenScale TS;
	public UIAnimationCtrl AnimationCtrl;
	public GameObject MoreText;
	public UISprite Marker;
	
	private ExlRow thisline;
	private TypewriterEffect twe;
	private bool PlayTypeOver = false;
	/// <summary>
	/// Pages of the description. A null entry after the last page marks the end, which FinishType
	/// and ClickDown rely on.
	/// </summary>
	private string[] AllDes = new string[10];
	
	void Awake()
	{
		PlayTypeOver = false;
		MoreText.SetActive(false);
		twe = Des.gameObject.GetComponent<TypewriterEffect>();
		AnimationCtrl.SetDepth(50);
		// Typing speed comes from argument 1 of config row 45 and must parse as an integer, or
		// Awake throws.
		twe.charsPerSecond = int.Parse(ExlField_GameConfig.GetArg1(45).ToString());
	}
	public void FinishType()
	{
		for(int i=0; i<AllDes.Length; i++)
		{
			if(Des.text.ToString().Trim() == string.Empty)
				break;
			// True only at the last non-empty page, so the guide-specific progress message is sent
			// once typing ends there.
			if(AllDes[i] != null && AllDes[i] != string.Empty && AllDes[i+1] == null)
			{
				if(UIGuideMgr.Instance.GuideId == 1 && UIGuideMgr.Instance.GuidetailID == 0)
				{
					GameSendMsg.C2SAddNewGuide(-1, 9);
				}

				if(UIGuideMgr.Instance.GuideId == 2 && UIGuideMgr.Instance.GuidetailID == 0)
				{
					GameSendMsg.C2SAddNewGuide(-1, 13);
				}
				
				if(UIGuideMgr.Instance.GuideId == 3 && UIGuideMgr.Instance.GuidetailID == 0)
				{
					GameSendMsg.C2SAddNewGuide(-1, 21);
				}
				
				if(UIGuideMgr.Instance.GuideId == 4 && UIGuideMgr.Instance.GuidetailID == 0)
				{
					GameSendMsg.C2SAddNewGuide(-1, 25);
				}	
				
				if(UIGuideMgr.Instance.GuideId == 5 && UIGuideMgr.Instance.GuidetailID == 0)
				{
					GameSendMsg.C2SAddNewGuide(-1, 27);
				}
				
				if(UIGuideMgr.Instance.GuideId == 8 && UIGuideMgr.Instance.GuidetailID == 0)
				{
					GameSendMsg.C2SAddNewGuide(-1, 29);
				}
				
				if(UIGuideMgr.Instance.GuideId == 11 && UIGuideMgr.Instance.GuidetailID == 0)
				{
					GameSendMsg.C2SAddNewGuide(-1, 31);
				}
			}
		}
		// The "more" hint appears only once PlayTweenOver2 has set PlayTypeOver.
		MoreText.SetActive(PlayTypeOver);
	}
	
	void Start()
	{
		if(UIGuideMgr.Instance.GuideId == 1 && UIGuideMgr.Instance.GuidetailID == 0)
		{
			GameSendMsg.C2SAddNewGuide(-1, 7);
		}

		if(UIGuideMgr.Instance.GuideId == 2 && UIGuideMgr.Instance.GuidetailID == 0)
		{
			GameSendMsg.C2SAddNewGuide(-1, 11);
		}
		
		if(UIGuideMgr.Instance.GuideId == 3 && UIGuideMgr.Instance.GuidetailID == 0)
		{
			GameSendMsg.C2SAddNewGuide(-1, 19);
		}
		
		if(UIGuideMgr.Instance.GuideId == 4 && UIGuideMgr.Instance.GuidetailID == 0)
		{
			GameSendMsg.C2SAddNewGuide(-1, 23);
		}	
		
		PlayTween();
	}

	void Update()
	{
		SetBgHight();
	}
	void SetBgHight()
	{
		// Example: a description 200 high gives a background of 245, while one 100 high keeps the
		// minimum of 169.
		if(Des.height > 120)
		{
			if(Bg.height != (Des.height + 45))
				Bg.height = Des.height + 45;
		}
		else
		{
			if(Bg.height != 169)
				Bg.height = 169;
		}
	}
	
	public void Show()
	{
		TA.from = 0;
		TA.to = 1;
		TA.ResetToBeginning();
		TA.PlayForward();
	}
	public void Hide()
	{
		string BackSound = thisline.GetRowField(ExlField_GuideDetail.OverSound).ToString();
		// A value of "0" in the sound column means no sound.
		if(BackSound != "0")
		{
			AudioClip EndSound = GameAssetCache.LoadAudioClip(BackSound, false, true, true);
			if(EndSound != null)
				BackSoundMgr_bw.Instance.SoundRes.PlayOneShot(EndSound);
		}
		PlayTypeOver = false;
		TA.from = 1;
		TA.to = 0;
		// DestroyMM is called by name on this object when the fade ends, so the panel removes
		// itself.
		TA.callWhenFinished = "DestroyMM";
		TA.eventReceiver = this.gameObject;
		TA.ResetToBeginning();
		TA.PlayForward();
	}
	public void DestroyMM()
	{
		UIGuideMgr.Instance.GuideMM = null;
		UIGuideMgr.Instance.isShowMM = false;
		// Guide 13 outside the world view goes to judgeType(13, 80); any other case goes to
		// Game.C2CGuide.
		if(UIGuideMgr.Instance.GuideId == 13 && !WorldUIMain.Instance.isInWorld)
		{
			UIGuideMgr.Instance.judgeType(13, 80);
		}
		else
		{
			Game.C2CGuide();
		}
		Destroy(this.gameObject);
	}
	void PlayTween()
	{
		TS.ResetToBeginning();
		TS.PlayForward();
	}

	public void InitGuide(ExlRow line)
	{
		thisline = line;
		ShowMM(line);
	}
	void ShowDes(string text)
	{
		Des.text = text;  
		twe.ReSetText();
		twe.Finish();
		// The hint stays hidden until FinishType shows it again for the new page.
		MoreText.SetActive(false);
	}
	
	void ShowMM(ExlRow line)
	{
		string Body = line.GetRowField(ExlField_GuideDetail.BodyRes).ToString();
		photo.mainTexture = GameAssetCache.LoadTexture("Textures/HeadIcons/"+Body, false, true, true);
		photo.MakePixelPerfect();
		title.text = line.GetRowField(ExlField_GuideDetail.Title).ToString();
		string Text = ExlDataMgr.GetTranslation(line.GetRowField(ExlField_GuideDetail.Text).ToString());
		// Example: "A#B" gives AllDes[0] = "A", AllDes[1] = "B", and the next slot stays null.
		// Twelve pages would need a new array of 13.
		string[] Text1 = Text.Split(new char[]{'#'});
		if(Text1.Length >= AllDes.Length)
			AllDes = new string[Text1.Length + 1];
		for(int i=0; i<Text1.Length; i++)
		{
			AllDes[i] = Text1[i];
		}
	}
	public void PlayTweenOver()
	{
		string BackSound = thisline.GetRowField(ExlField_GuideDetail.StartSound).ToString();
		if(BackSound != "0")
		{
			AudioClip BeginSound = GameAssetCache.LoadAudioClip(BackSound, false, true, true);
			if(BeginSound != null)
				BackSoundMgr_bw.Instance.SoundRes.PlayOneShot(BeginSound);
		}

		PlayTweenOver2();
	}
	void SetMarker()
	{
		if(Marker.enabled == true)
			Marker.enabled = false;
		else 
			Marker.enabled = true;
	}
	public void PlayTweenOver2()
	{
		// Lets ClickDown respond and lets the hint appear.
		PlayTypeOver = true;
		if(UIGuideMgr.Instance.GuideId == 1 && UIGuideMgr.Instance.GuidetailID == 0)
		{
			GameSendMsg.C2SAddNewGuide(-1, 8);
		}

		if(UIGuideMgr.Instance.GuideId == 2 && UIGuideMgr.Instance.GuidetailID == 0)
		{
			GameSendMsg.C2SAddNewGuide(-1, 12);
		}
		
		if(UIGuideMgr.Instance.GuideId == 3 && UIGuideMgr.Instance.GuidetailID == 0)
		{
			GameSendMsg.C2SAddNewGuide(-1, 20);
		}
		
		if(UIGuideMgr.Instance.GuideId == 4 && UIGuideMgr.Instance.GuidetailID == 0)
		{
			GameSendMsg.C2SAddNewGuide(-1, 24);
		}	
		
		ShowDes(AllDes[0]);
	}
	
	public void ClickDown()
	{
		if(!PlayTypeOver)
			return;
		for(int i=0; i<AllDes.Length; i++)
		{
			// A page that contains the current text but is longer is still being typed. For
			// example, page "Hello" with text "Hel" finishes typing instead of advancing.
			if(AllDes[i] != null && AllDes[i] != string.Empty && AllDes[i].Contains(Des.text) && AllDes[i] != Des.text)
			{
				twe.Finish();
				return;
			}
			else if(AllDes[i] != null && AllDes[i] != string.Empty && AllDes[i] == Des.text && i+1 < AllDes.Length && AllDes[i+1] != null)
			{
				ShowDes(AllDes[i+1]);
				return;
			}
		}
		// Reached only when no page matched, meaning the last page is done.
		UIGuideMgr.Instance.isShowMM = false;
		int nextId = (int)thisline.GetRowField(ExlField_GuideDetail.Next);
		// A Next of -1 ends the chain: the box is hidden, the guide is recorded as done, and the
		// next guide type is judged.
		if(nextId == -1)
		{
			UIGuideMgr thisBox = UIGuideMgr.Instance.GetComponent<UIGuideMgr>();
			UIGuideMgr.Instance.Box.SetActive(false);
			UIGuideMgr.Instance.settype(false);
			Hide();
			Game.FreshmanGuideMgr.AddGuide((int)thisline.GetRowField(ExlField_GuideDetail.Guide), -1);
			Game.FreshmanGuideMgr.judge(Game.FreshmanGuideMgr.Nexttype);
			Game.FreshmanGuideMgr.pushOutLevelup();
		}
		else
		{
			int guide = (int)thisline.GetRowField(ExlField_GuideDetail.Guide);
			// Looks for the row in the same guide whose ID equals Next. Hide runs once for each
			// matching row.
			for(int i=0; i<ExlDataMgr.GuideDetail.GetRowCount(); i++)
			{
				ExlRow line = ExlDataMgr.GuideDetail.GetRowByIndex(i);
				if(line != null && (int)line.GetRowField(ExlField_GuideDetail.Guide) == guide
					&& (int)line.GetRowField(ExlField_GuideDetail.ID) == nextId)
				{
					Hide();
				}
			}
		}
	}
}
