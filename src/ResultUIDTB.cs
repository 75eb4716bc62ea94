/*
 * Builds the end-of-match results panel for the base-defence challenge. enable activates the panel
 * and calls init_ui_info, which gathers enemy and friendly fight stats, adds the player's own
 * entry to the friendly list, and sorts both lists. It then fills up to five rows per side, sums
 * building kills into the two team scores and decides the win. rewardShow uses that outcome and
 * the player's row index to grant experience, money, diamonds and possibly a piece. It also starts
 * an experience-bar animation, which Update advances each frame through expshow, and saveAchi then
 * records achievement and daily-task progress.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ResultUIDTB : MonoBehaviour
{
	private GameObject pauseobj;

	public UIEventListener mainbtn;

	private List<planefightinfo> enemyfightinfo;

	private List<planefightinfo> frifightinfo;

	public List<UIfightinfo> infoLabelsFri;

	public List<UIfightinfo> infoLabelsAI;

	public UILabel friScore;

	public UILabel aiScore;

	public GameObject titlename;

	public UILabel falsename;

	public UISlider expslider;

	public UISprite currankflag;

	public UISprite nextrankflag;

	public UILabel exp_label;

	/// <summary>
	/// Animated value shown on the bar; Update raises it by rateexp per second until it reaches
	/// endexp while exprunflag is set.
	/// </summary>
	private float curexp;

	private float rateexp;

	private int endexp;

	private bool exprunflag;

	public ChallengeData challdata;

	public UILabel explabel;

	public GameObject[] rewardobj;

	public UILabel moneylabel;

	public UILabel diamondlabel;

	public GameObject diamondobj;

	public GameObject pieceobj;

	public Piece_item pieceitem;

	private bool iswin;

	/// <summary>
	/// Row index of the player's entry in the sorted friendly list, set in init_ui_info and used by
	/// rewardShow to index resultratio; it stays at its previous value (0 by default) if the player
	/// is not among the first five rows.
	/// </summary>
	private int ranknum;

	public UIWidget colliderwi;

	/// <summary>
	/// poprankui, firstlevel and temp_first together make showrankeui remember the first level it
	/// sees and raise the rank popup at most once.
	/// </summary>
	private bool poprankui;

	private int firstlevel;

	private bool temp_first;

	/// <summary>
	/// Hooks the main-menu button and sets the column header labels; each header path is checked
	/// first, so a missing child is skipped instead of throwing.
	/// </summary>
	private void Start()
	{
		Debug.Log("!! ResultUIDTB Start =======");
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
		if (base.transform.Find("Defend the base/midarea/JS_diKuang01/details_enemy/building"))
		{
			base.transform.Find("Defend the base/midarea/JS_diKuang01/details_enemy/building").GetComponentInChildren<UILabel>().text = "建筑";
		}
		if (base.transform.Find("Defend the base/midarea/JS_diKuang01/details_fri/building"))
		{
			base.transform.Find("Defend the base/midarea/JS_diKuang01/details_fri/building").GetComponentInChildren<UILabel>().text = "建筑";
		}
	}

	/// <summary>
	/// Advances the bar animation started by rewardShow; e.g. a gain of 40 exp gives rateexp 20, so
	/// the bar fills in about two seconds, and the final frame clamps curexp to endexp so the last
	/// expshow shows the exact total.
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
	/// Order matters: sorting must happen before rows are filled, and rewardShow needs iswin and
	/// ranknum, which are only set by the loop. The loop is fixed at five rows, so both label lists
	/// need at least five entries, and fight entries beyond the fifth are neither shown nor counted
	/// in the scores.
	/// </summary>
	public void init_ui_info()
	{
		this.enemyfightinfo = AIPool.instance.GetFightInfo();
		this.frifightinfo = FriendPool.instance.GetFightInfo();
		// The player's entry is the one whose planeindex is -1; the row loop uses that to find
		// ranknum.
		this.frifightinfo.Add(plane_smothfollow.instance.GetPlayerFightinfo());
		this.sortinfo();
		int aiS = 0;
		int friS = 0;
		for (int i = 0; i < 5; i++)
		{
			if (i < this.enemyfightinfo.Count)
			{
				aiS += this.enemyfightinfo[i].selfinfo.killnum_build;
				this.infoLabelsAI[i].name.text = string.Concat(new object[]
				{
					i + 1,
					". ",
					GlobalInf.ai_names[this.enemyfightinfo[i].planeindex]
				});
				this.infoLabelsAI[i].kill.text = string.Empty + this.enemyfightinfo[i].selfinfo.killnum_plane;
				this.infoLabelsAI[i].death.text = string.Empty + this.enemyfightinfo[i].selfinfo.diednum;
				this.infoLabelsAI[i].build.text = string.Empty + this.enemyfightinfo[i].selfinfo.killnum_build;
			}
			else
			{
				this.infoLabelsAI[i].name.text = string.Empty;
				this.infoLabelsAI[i].kill.text = string.Empty;
				this.infoLabelsAI[i].death.text = string.Empty;
				this.infoLabelsAI[i].build.text = string.Empty;
			}
			if (i < this.frifightinfo.Count)
			{
				friS += this.frifightinfo[i].selfinfo.killnum_build;
				if (this.frifightinfo[i].planeindex == -1)
				{
					this.ranknum = i;
					this.infoLabelsFri[i].name.text = i + 1 + ". 你";
					this.infoLabelsFri[i].bg.spriteName = "JS_wenZiKuangC_TZ";
				}
				else
				{
					this.infoLabelsFri[i].name.text = string.Concat(new object[]
					{
						i + 1,
						". ",
						GlobalInf.fri_names[this.frifightinfo[i].planeindex]
					});
					// Non-player rows alternate two backgrounds by row parity; empty rows below
					// follow the same pattern so the table keeps its stripes.
					if (i % 2 == 0)
					{
						this.infoLabelsFri[i].bg.spriteName = "JS_wenZiKuangB_TZ";
					}
					else
					{
						this.infoLabelsFri[i].bg.spriteName = "JS_wenZiKuangA_TZ";
					}
				}
				this.infoLabelsFri[i].kill.text = string.Empty + this.frifightinfo[i].selfinfo.killnum_plane;
				this.infoLabelsFri[i].death.text = string.Empty + this.frifightinfo[i].selfinfo.diednum;
				this.infoLabelsFri[i].build.text = string.Empty + this.frifightinfo[i].selfinfo.killnum_build;
			}
			else
			{
				this.infoLabelsFri[i].name.text = string.Empty;
				this.infoLabelsFri[i].kill.text = string.Empty;
				this.infoLabelsFri[i].death.text = string.Empty;
				this.infoLabelsFri[i].build.text = string.Empty;
				if (i % 2 == 0)
				{
					this.infoLabelsFri[i].bg.spriteName = "JS_wenZiKuangB_TZ";
				}
				else
				{
					this.infoLabelsFri[i].bg.spriteName = "JS_wenZiKuangA_TZ";
				}
			}
		}
		this.aiScore.text = "分数:" + aiS;
		this.friScore.text = "分数:" + friS;
		// Win needs a nonzero friendly score at least equal to the AI score: 3 to 3 is a win, 0 to
		// 0 is a loss.
		if (aiS <= friS && friS != 0)
		{
			this.falsename.enabled = false;
			NGUITools.SetActive(this.titlename, true);
			this.iswin = true;
			Platform.flurryEvent_challenge(3, GlobalInf.chanllenge_mode, 4);
			MonoInstance<AudioController>.instance.play(AudioType.UI_gameover_suc, 0f);
		}
		else
		{
			this.falsename.enabled = true;
			NGUITools.SetActive(this.titlename, false);
			this.iswin = false;
			Platform.flurryEvent_challenge(3, GlobalInf.chanllenge_mode, 5);
		}
		this.rewardShow();
		this.saveAchi();
	}

	/// <summary>
	/// Achievement and daily-task data are read before being added to; item 10 is incremented for
	/// every match and item 16 only on a win.
	/// </summary>
	public void saveAchi()
	{
		GamePlayerprefs.instance.readachievement();
		GamePlayerprefs.instance.readdailytask();
		GamePlayerprefs.instance.savefightinfo();
		GamePlayerprefs.instance.additemachi(10, 1);
		if (this.iswin)
		{
			GamePlayerprefs.instance.additemachi(16, 1);
		}
		GamePlayerprefs.instance.savedailytask(2, 1);
	}

	/// <summary>
	/// Each reward is base × resultratio[ranknum] × timeratio, truncated to int, where timeratio is
	/// (300 − TimeCal) / 300. A win forces timeratio to 1. For a loss with falseexp 100, a ratio of
	/// 0.8 and TimeCal 150, timeratio is 0.5 and the gain is 40.
	/// </summary>
	public void rewardShow()
	{
		this.challdata = DataController.instance.dtbdata[GlobalInf.chanllenge_mode].challdata;
		float rankratio = DataController.instance.resultratio[this.ranknum];
		float timeratio = (300f - TasksController.instance.defendthebase.TimeCal) / 300f;
		int showexp = 0;
		int showdiamond = 0;
		int showmoney = 0;
		// cal is the same elapsed amount as timeratio's numerator; it only picks one of three
		// analytics buckets: under 60, under 180, or more.
		float cal = 300f - TasksController.instance.defendthebase.TimeCal;
		if (cal < 60f)
		{
			Platform.flurryEvent_challenge(3, GlobalInf.chanllenge_mode, 1);
		}
		else if (cal < 180f)
		{
			Platform.flurryEvent_challenge(3, GlobalInf.chanllenge_mode, 2);
		}
		else
		{
			Platform.flurryEvent_challenge(3, GlobalInf.chanllenge_mode, 3);
		}
		if (this.iswin)
		{
			timeratio = 1f;
			showexp = (int)(this.challdata.exp * rankratio * timeratio);
			showmoney = (int)(this.challdata.money * rankratio * timeratio);
			showdiamond = (int)(this.challdata.diamond * rankratio * timeratio);
			// Truncation can yield 0 for small bases or ratios, so each shown and granted amount
			// is raised to at least 1.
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
			// The animation starts from the stored total read before add_exp runs at the end of
			// this branch.
			this.curexp = GamePlayerprefs.instance.allexp;
			this.endexp = (int)this.curexp + showexp;
			this.rateexp = showexp / 2f;
			this.expshow((int)this.curexp);
			this.exprunflag = true;
			if (this.challdata.dropitem.dropid != -1)
			{
				// Random.Range with int bounds returns 1 to 100 inclusive, so gailv works as a
				// percentage: a gailv of 30 passes on 30 of the 100 values.
				if (UnityEngine.Random.Range(1, 101) <= this.challdata.dropitem.gailv)
				{
					// Piece data is read before addpiece so the new piece is added to the loaded
					// counts.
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
		}
		else
		{
			// On a loss timeratio keeps its time-based value, no diamonds or piece are granted,
			// and their panels are hidden.
			showexp = (int)(this.challdata.falseexp * rankratio * timeratio);
			showmoney = (int)(this.challdata.falsemoney * rankratio * timeratio);
			if (showexp <= 0)
			{
				showexp = 1;
			}
			if (showmoney <= 0)
			{
				showmoney = 1;
			}
			this.curexp = GamePlayerprefs.instance.allexp;
			this.endexp = (int)this.curexp + showexp;
			this.rateexp = showexp / 2f;
			this.expshow((int)this.curexp);
			this.exprunflag = true;
			this.explabel.text = string.Empty + showexp;
			this.moneylabel.text = string.Empty + showmoney;
			NGUITools.SetActive(this.diamondobj, false);
			NGUITools.SetActive(this.pieceobj, false);
			GamePlayerprefs.instance.add_exp(showexp);
			GamePlayerprefs.instance.add_money(showmoney);
		}
	}

	/// <summary>
	/// Bubble sort of both lists into descending order by building kills, then plane kills, then
	/// ascending deaths. lastindex keeps the position of the last swap, so the next pass stops
	/// there. A pass with no swaps sets i to 0 and ends the loop. Equal entries are never swapped,
	/// so ties keep their incoming order.
	/// </summary>
	public void sortinfo()
	{
		int lastindex;
		for (int i = this.enemyfightinfo.Count - 1; i > 0; i = lastindex)
		{
			lastindex = 0;
			for (int j = 0; j < i; j++)
			{
				if (this.enemyfightinfo[j].selfinfo.killnum_build < this.enemyfightinfo[j + 1].selfinfo.killnum_build)
				{
					lastindex = j;
					planefightinfo temp = this.enemyfightinfo[j];
					this.enemyfightinfo[j] = this.enemyfightinfo[j + 1];
					this.enemyfightinfo[j + 1] = temp;
				}
				else if (this.enemyfightinfo[j].selfinfo.killnum_build == this.enemyfightinfo[j + 1].selfinfo.killnum_build)
				{
					if (this.enemyfightinfo[j].selfinfo.killnum_plane < this.enemyfightinfo[j + 1].selfinfo.killnum_plane)
					{
						lastindex = j;
						planefightinfo temp = this.enemyfightinfo[j];
						this.enemyfightinfo[j] = this.enemyfightinfo[j + 1];
						this.enemyfightinfo[j + 1] = temp;
					}
					else if (this.enemyfightinfo[j].selfinfo.killnum_plane == this.enemyfightinfo[j + 1].selfinfo.killnum_plane && this.enemyfightinfo[j].selfinfo.diednum > this.enemyfightinfo[j + 1].selfinfo.diednum)
					{
						lastindex = j;
						planefightinfo temp = this.enemyfightinfo[j];
						this.enemyfightinfo[j] = this.enemyfightinfo[j + 1];
						this.enemyfightinfo[j + 1] = temp;
					}
				}
			}
		}
		for (int i = this.frifightinfo.Count - 1; i > 0; i = lastindex)
		{
			lastindex = 0;
			for (int k = 0; k < i; k++)
			{
				if (this.frifightinfo[k].selfinfo.killnum_build < this.frifightinfo[k + 1].selfinfo.killnum_build)
				{
					lastindex = k;
					planefightinfo temp = this.frifightinfo[k];
					this.frifightinfo[k] = this.frifightinfo[k + 1];
					this.frifightinfo[k + 1] = temp;
				}
				else if (this.frifightinfo[k].selfinfo.killnum_build == this.frifightinfo[k + 1].selfinfo.killnum_build)
				{
					if (this.frifightinfo[k].selfinfo.killnum_plane < this.frifightinfo[k + 1].selfinfo.killnum_plane)
					{
						lastindex = k;
						planefightinfo temp = this.frifightinfo[k];
						this.frifightinfo[k] = this.frifightinfo[k + 1];
						this.frifightinfo[k + 1] = temp;
					}
					else if (this.frifightinfo[k].selfinfo.killnum_plane == this.frifightinfo[k + 1].selfinfo.killnum_plane && this.frifightinfo[k].selfinfo.diednum > this.frifightinfo[k + 1].selfinfo.diednum)
					{
						lastindex = k;
						planefightinfo temp = this.frifightinfo[k];
						this.frifightinfo[k] = this.frifightinfo[k + 1];
						this.frifightinfo[k + 1] = temp;
					}
				}
			}
		}
	}

	/// <summary>
	/// Time scale is reset to 1 before loading scene 1 so the menu does not inherit a paused or
	/// slowed clock.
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
	/// Converts a total experience value into level data with GetExp and redraws the bar and rank
	/// flags. From level 19 the bar is full and the next flag is hidden. Below that, sprites are
	/// named "level.name". Levels 15 and up use 56×48 and levels under 14 use 40×44. Level 14 shows
	/// a small current flag beside a large next one.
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
		// Called for every redraw, including each animation frame, so showrankeui sees each level
		// the bar passes through.
		this.showrankeui(exp.level);
	}

	/// <summary>
	/// The first call records the starting level. The popup is raised once when a later call
	/// reports exactly one level higher, e.g. start at 7, and the bar crossing into 8 triggers it.
	/// A frame that skips two levels at once does not match.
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
	/// pauseobj defaults to this component's own object; colliderwi is made opaque, then showad
	/// runs 0.5 seconds later.
	/// </summary>
	public void enable()
	{
		if (this.pauseobj == null)
		{
			this.pauseobj = base.gameObject;
		}
		NGUITools.SetActive(this.pauseobj, true);
		this.init_ui_info();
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

	/// <summary>
	/// Depth-first walk that logs every descendant's name with its parent's name.
	/// </summary>
	private void OnShowChild(Transform parent)
	{
		for (int i = 0; i < parent.childCount; i++)
		{
			Debug.Log(string.Concat(new object[]
			{
				"!!父对象的名字是",
				parent.name,
				"子对象的名字是",
				parent.GetChild(i).name
			}));
			this.OnShowChild(parent.GetChild(i));
		}
	}

	/// <summary>
	/// Logs every UILabel under the transform with its parent's name, its own name and its text.
	/// </summary>
	private void OnShowText(Transform transform)
	{
		UILabel[] componentsInChildren = transform.GetComponentsInChildren<UILabel>();
		for (int i = 0; i < componentsInChildren.Length; i++)
		{
			Debug.Log(string.Concat(new object[]
			{
				"!!字体父对象的名字是：",
				componentsInChildren[i].transform.parent.name,
				"字体的名字是：",
				componentsInChildren[i].transform.name,
				"字体是",
				componentsInChildren[i].text
			}));
		}
	}
}
