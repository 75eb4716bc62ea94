/*
 * Builds the end-of-match results panel for the free-for-all challenge. enable activates the
 * panel, calls init_ui_info and plays the success sound whatever the placing. init_ui_info puts
 * the AI stats and the player's entry in one list, sorts it by plane kills and fills ten rows.
 * rewardShow then grants experience, money, diamonds and possibly a piece, scaled by placing and
 * remaining time, and starts the experience-bar animation that Update drives through expshow.
 * saveAchi records achievement and daily-task progress.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ResultUIFFA : MonoBehaviour
{
	private GameObject pauseobj;

	public UIEventListener mainbtn;

	private List<planefightinfo> allfightinfo;

	public List<UIfightinfo> rateinfo;

	public UISlider expslider;

	public UISprite currankflag;

	public UISprite nextrankflag;

	public UILabel exp_label;

	private float curexp;

	private float rateexp;

	private int endexp;

	private bool exprunflag;

	public ChallengeData challdata;

	public UILabel explabel;

	public UILabel moneylabel;

	public GameObject[] rewardobj;

	public GameObject diamondobj;

	public UILabel diamondlabel;

	public GameObject pieceobj;

	public Piece_item pieceitem;

	/// <summary>
	/// Player's row in the sorted list, set in init_ui_info and clamped to 4 by rewardShow before
	/// it indexes resultratio.
	/// </summary>
	private int ranknum;

	public UIWidget colliderwi;

	private bool poprankui;

	private int firstlevel;

	private bool temp_first;

	private void Start()
	{
		Debug.Log("!! ResultUIFFA Start =====");
		this.mainbtn.onClick = new UIEventListener.VoidDelegate(this.OnClickmainBtn);
		this.mainbtn.GetComponentInChildren<UILabel>().text = "主菜单";
		if (base.transform.Find("Defend the base/midarea/JS_diKuang01/details_enemy/name"))
		{
			base.transform.Find("Defend the base/midarea/JS_diKuang01/details_enemy/name").GetComponentInChildren<UILabel>().text = "姓名";
		}
		if (base.transform.Find("Defend the base/midarea/JS_diKuang01/details_fri/name"))
		{
			base.transform.Find("Defend the base/midarea/JS_diKuang01/details_fri/name").GetComponentInChildren<UILabel>().text = "姓名";
		}
		if (base.transform.Find("Defend the base/midarea/JS_diKuang01/details_enemy/kill"))
		{
			base.transform.Find("Defend the base/midarea/JS_diKuang01/details_enemy/kill").GetComponentInChildren<UILabel>().text = "杀了";
		}
		if (base.transform.Find("Defend the base/midarea/JS_diKuang01/details_fri/kill"))
		{
			base.transform.Find("Defend the base/midarea/JS_diKuang01/details_fri/kill").GetComponentInChildren<UILabel>().text = "杀了";
		}
		if (base.transform.Find("Defend the base/midarea/JS_diKuang01/details_enemy/death"))
		{
			base.transform.Find("Defend the base/midarea/JS_diKuang01/details_enemy/death").GetComponentInChildren<UILabel>().text = "死亡";
		}
		if (base.transform.Find("Defend the base/midarea/JS_diKuang01/details_fri/death"))
		{
			base.transform.Find("Defend the base/midarea/JS_diKuang01/details_fri/death").GetComponentInChildren<UILabel>().text = "死亡";
		}
		if (base.transform.Find("Defend the base/midarea/JS_diKuang01/details_enemy/Building"))
		{
			base.transform.Find("Defend the base/midarea/JS_diKuang01/details_enemy/Building").GetComponentInChildren<UILabel>().text = "建筑";
		}
		if (base.transform.Find("Defend the base/midarea/JS_diKuang01/details_fri/Building"))
		{
			base.transform.Find("Defend the base/midarea/JS_diKuang01/details_fri/Building").GetComponentInChildren<UILabel>().text = "建筑";
		}
	}

	/// <summary>
	/// Same bar animation as the base-defence panel: rateexp is half the gain per second, so the
	/// bar takes about two seconds and ends clamped to endexp.
	/// </summary>
	private void Update()
	{
		if (this.exprunflag)
		{
			if (this.curexp < this.endexp)
			{
				this.curexp += Time.deltaTime * this.rateexp;
			}
			else
			{
				this.curexp = this.endexp;
				this.exprunflag = false;
			}
			this.expshow((int)this.curexp);
		}
	}

	/// <summary>
	/// Fills exactly ten rows, so rateinfo needs at least ten entries, and only the name, kill and
	/// death columns are written. rewardShow and saveAchi run after the loop because they depend on
	/// ranknum.
	/// </summary>
	public void init_ui_info()
	{
		this.allfightinfo = AIPool.instance.GetFightInfo();
		this.allfightinfo.Add(plane_smothfollow.instance.GetPlayerFightinfo());
		this.sortinfo();
		for (int i = 0; i < 10; i++)
		{
			if (i < this.allfightinfo.Count)
			{
				if (this.allfightinfo[i].planeindex == -1)
				{
					this.ranknum = i;
					this.rateinfo[i].name.text = i + 1 + ". 你";
					this.rateinfo[i].bg.spriteName = "JS_wenZiKuangC_TZ";
				}
				else
				{
					this.rateinfo[i].name.text = string.Concat(new object[]
					{
						i + 1,
						". ",
						GlobalInf.ai_names[this.allfightinfo[i].planeindex]
					});
					// Stripes restart after the fifth row: rows 0–4 get B,A,B,A,B and rows 5–9 get
					// B,A,B,A,B, so each block of five starts on B.
					if (i < 5)
					{
						if (i % 2 == 0)
						{
							this.rateinfo[i].bg.spriteName = "JS_wenZiKuangB_TZ";
						}
						else
						{
							this.rateinfo[i].bg.spriteName = "JS_wenZiKuangA_TZ";
						}
					}
					else if (i % 2 == 0)
					{
						this.rateinfo[i].bg.spriteName = "JS_wenZiKuangA_TZ";
					}
					else
					{
						this.rateinfo[i].bg.spriteName = "JS_wenZiKuangB_TZ";
					}
				}
				this.rateinfo[i].kill.text = string.Empty + this.allfightinfo[i].selfinfo.killnum_plane;
				this.rateinfo[i].death.text = string.Empty + this.allfightinfo[i].selfinfo.diednum;
			}
			else
			{
				this.rateinfo[i].name.text = string.Empty;
				this.rateinfo[i].kill.text = string.Empty;
				this.rateinfo[i].death.text = string.Empty;
				if (i < 5)
				{
					if (i % 2 == 0)
					{
						this.rateinfo[i].bg.spriteName = "JS_wenZiKuangB_TZ";
					}
					else
					{
						this.rateinfo[i].bg.spriteName = "JS_wenZiKuangA_TZ";
					}
				}
				else if (i % 2 == 0)
				{
					this.rateinfo[i].bg.spriteName = "JS_wenZiKuangA_TZ";
				}
				else
				{
					this.rateinfo[i].bg.spriteName = "JS_wenZiKuangB_TZ";
				}
			}
		}
		this.rewardShow();
		this.saveAchi();
	}

	public void saveAchi()
	{
		GamePlayerprefs.instance.readachievement();
		GamePlayerprefs.instance.readdailytask();
		GamePlayerprefs.instance.savefightinfo();
		GamePlayerprefs.instance.additemachi(10, 1);
		// Item 15 is set to the player's contikill value through saveitemachi rather than
		// incremented.
		GamePlayerprefs.instance.saveitemachi(15, plane_smothfollow.instance.contikill);
		GamePlayerprefs.instance.savedailytask(2, 1);
	}

	/// <summary>
	/// There is no win or loss branch, so every call grants experience, money and diamonds. Each is
	/// base × resultratio[ranknum] × (300 − TimeCal) / 300, truncated and raised to at least 1. For
	/// example, exp 200, a ratio of 1.0 and TimeCal 60 gives 160. Placings from fifth to tenth all
	/// share the ratio at index 4.
	/// </summary>
	public void rewardShow()
	{
		this.challdata = DataController.instance.ffadata[GlobalInf.chanllenge_mode].challdata;
		if (this.ranknum > 4)
		{
			this.ranknum = 4;
		}
		float rankratio = DataController.instance.resultratio[this.ranknum];
		float timeratio = (300f - TasksController.instance.freeforall.TimeCal) / 300f;
		int showexp = (int)(this.challdata.exp * rankratio * timeratio);
		int showdiamond = (int)(this.challdata.diamond * rankratio * timeratio);
		int showmoney = (int)(this.challdata.money * rankratio * timeratio);
		float cal = 300f - TasksController.instance.freeforall.TimeCal;
		if (cal < 60f)
		{
			Platform.flurryEvent_challenge(4, GlobalInf.chanllenge_mode, 1);
		}
		else if (cal < 180f)
		{
			Platform.flurryEvent_challenge(4, GlobalInf.chanllenge_mode, 2);
		}
		else
		{
			Platform.flurryEvent_challenge(4, GlobalInf.chanllenge_mode, 3);
		}
		if (showexp <= 0)
		{
			showexp = 1;
		}
		if (showmoney <= 0)
		{
			showmoney = 1;
		}
		if (showdiamond <= 0)
		{
			showdiamond = 1;
		}
		this.explabel.text = string.Empty + showexp;
		this.moneylabel.text = string.Empty + showmoney;
		this.diamondlabel.text = string.Empty + showdiamond;
		this.curexp = GamePlayerprefs.instance.allexp;
		this.endexp = (int)this.curexp + showexp;
		this.rateexp = showexp / 2f;
		this.expshow((int)this.curexp);
		this.exprunflag = true;
		if (this.challdata.dropitem.dropid != -1)
		{
			// A piece needs both a passing 1–100 roll against gailv and a placing in the top three
			// (ranknum 0 to 2).
			if (UnityEngine.Random.Range(1, 101) <= this.challdata.dropitem.gailv && this.ranknum < 3)
			{
				GamePlayerprefs.instance.readpiece();
				PieceData pieceData = DataController.instance.Getpiece(this.challdata.dropitem.dropid);
				this.pieceitem.enable(pieceData, 1);
				GamePlayerprefs.instance.addpiece(pieceData.id, 1);
			}
			else
			{
				NGUITools.SetActive(this.pieceobj, false);
			}
		}
		else
		{
			NGUITools.SetActive(this.pieceobj, false);
		}
		GamePlayerprefs.instance.add_exp(showexp);
		GamePlayerprefs.instance.add_money(showmoney);
		GamePlayerprefs.instance.add_diamond(showdiamond);
		Platform.flurryEvent_ffa(this.ranknum);
	}

	/// <summary>
	/// Bubble sort into descending plane kills, with fewer deaths first on ties. lastindex shortens
	/// each pass to the last swap, and equal entries keep their order.
	/// </summary>
	public void sortinfo()
	{
		int lastindex;
		for (int i = this.allfightinfo.Count - 1; i > 0; i = lastindex)
		{
			lastindex = 0;
			for (int j = 0; j < i; j++)
			{
				if (this.allfightinfo[j].selfinfo.killnum_plane < this.allfightinfo[j + 1].selfinfo.killnum_plane)
				{
					lastindex = j;
					planefightinfo temp = this.allfightinfo[j];
					this.allfightinfo[j] = this.allfightinfo[j + 1];
					this.allfightinfo[j + 1] = temp;
				}
				else if (this.allfightinfo[j].selfinfo.killnum_plane == this.allfightinfo[j + 1].selfinfo.killnum_plane && this.allfightinfo[j].selfinfo.diednum > this.allfightinfo[j + 1].selfinfo.diednum)
				{
					lastindex = j;
					planefightinfo temp = this.allfightinfo[j];
					this.allfightinfo[j] = this.allfightinfo[j + 1];
					this.allfightinfo[j + 1] = temp;
				}
			}
		}
	}

	/// <summary>
	/// Same level display as the base-defence panel: full bar from level 19, "level.name" sprites,
	/// and flag sizes switching at levels 14 and 15.
	/// </summary>
	public void expshow(int expnum)
	{
		expdata exp = GamePlayerprefs.instance.GetExp(expnum);
		if (exp.level >= 19)
		{
			this.expslider.value = 1f;
			this.exp_label.text = string.Empty;
			this.currankflag.spriteName = "19." + exp.name;
			this.nextrankflag.enabled = false;
			this.currankflag.SetDimensions(56, 48);
			this.nextrankflag.SetDimensions(56, 48);
		}
		else
		{
			this.expslider.value = (float)exp.curexp / exp.maxexp;
			this.exp_label.text = string.Concat(new object[]
			{
				string.Empty,
				exp.curexp,
				"/",
				exp.maxexp
			});
			this.currankflag.spriteName = string.Concat(new object[]
			{
				string.Empty,
				exp.level,
				".",
				exp.name
			});
			this.nextrankflag.spriteName = string.Concat(new object[]
			{
				string.Empty,
				exp.level + 1,
				".",
				exp.nextname
			});
			if (exp.level >= 15)
			{
				this.currankflag.SetDimensions(56, 48);
				this.nextrankflag.SetDimensions(56, 48);
			}
			else if (exp.level < 14)
			{
				this.currankflag.SetDimensions(40, 44);
				this.nextrankflag.SetDimensions(40, 44);
			}
			if (exp.level == 14)
			{
				this.currankflag.SetDimensions(40, 44);
				this.nextrankflag.SetDimensions(56, 48);
			}
		}
		this.showrankeui(exp.level);
	}

	/// <summary>
	/// Records the first level seen and raises the rank popup once when a later redraw reports
	/// exactly one level above it.
	/// </summary>
	public void showrankeui(int level)
	{
		if (this.poprankui)
		{
			return;
		}
		if (!this.temp_first)
		{
			this.firstlevel = level;
			this.temp_first = true;
		}
		if (level == this.firstlevel + 1)
		{
			GameUIController.instance.enable_rankui();
			this.poprankui = true;
		}
	}

	/// <summary>
	/// Restores normal time scale before loading scene 1 so the menu does not start paused.
	/// </summary>
	public void OnClickmainBtn(GameObject btn)
	{
		Platform.HideFeatureView();
		MenuUIController.beginshow = BeginShow.main;
		Time.timeScale = 1f;
		Application.LoadLevel(1);
		MidLoading.loadlevel = 0;
	}

	/// <summary>
	/// pauseobj defaults to this object; the success sound plays after the panel is filled, and
	/// showad hides colliderwi 0.5 seconds later.
	/// </summary>
	public void enable()
	{
		if (this.pauseobj == null)
		{
			this.pauseobj = base.gameObject;
		}
		NGUITools.SetActive(this.pauseobj, true);
		this.init_ui_info();
		MonoInstance<AudioController>.instance.play(AudioType.UI_gameover_suc, 0f);
		this.colliderwi.alpha = 1f;
		base.Invoke("showad", 0.5f);
	}

	public void showad()
	{
		this.colliderwi.alpha = 0f;
		Platform.ShowFeatureView();
		Platform.ShowFullScreenSmall();
	}

	/// <summary>
	/// Relies on pauseobj having been set by enable.
	/// </summary>
	public void disable()
	{
		NGUITools.SetActive(this.pauseobj, false);
	}
}
