/*
 * Central switchboard for the menu scene's panels, reached by other code through the static
 * instance. Each enable_ method shows one panel, and most of them record the new state with
 * MenuBackController.instance.ChangeMenuUIstate. Some disable_ methods pair this with
 * BackMenuUIstate, while others only hide their panel. Panels missing from the scene can be
 * created on demand by loadui_res from Resources prefabs placed under UIrootParent, and
 * enable_mainui and enable_battleui use it to preload the next panel. Start shows the loading
 * panel, and firstshow later picks the opening panels from the static beginshow value.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MenuUIController : MonoBehaviour
{

	/// <summary>
	/// Set by the first Awake only; OnDestroy clears it again.
	/// </summary>
	public static MenuUIController instance;					//this class instance
	/// <summary>
	/// Static, so a value chosen before this scene loads survives into it; firstshow switches on
	/// it.
	/// </summary>
	public static BeginShow beginshow;

	/// <summary>
	/// Parent transform for every panel instantiated by loadui_res.
	/// </summary>
	public Transform UIrootParent;		//UIroot
	
	//planes
	public ShowController showui;			//use for display planes
	/// <summary>
	/// Garage scene object; if left unassigned, initobj instantiates it from obj/garage and takes
	/// jikucam from it.
	/// </summary>
	public GameObject jikuobj;
	public JikuCamera jikucam;			//use for garage to control camera
	public MenuLoad menuload;			//the first UI for load scene
	public UplineUI uplineui;			//for energy money diamond
	public GarageUI garageui;
	public BattleUI battleui;
	public LevelUI levelui;
	public StartUI startui;
	public MainUI mainui;
	public ChallengeUI challengeui;
	public RewardUI rewardui;
	public UpgradeUI upgradeui;
	public hitinfoUI hitinfoui;
	public ChargeUI chargeui;
	public ShowPieceUI showpieceui;
	public JunxianUI junxianui;
	public GetPieceUI getpieceui;
	public Chall_infoUI challinfoui;
	public ExitUI exitui;
	public DailyBonusUI dailybonusui;
	public optionUI optionui;
	public CreditsUI creditsui;
	/// <summary>
	/// Two separate sale panels, tracked as the states sale1 and sale2.
	/// </summary>
	public SaleUI saleui1;
	public SaleUI saleui2;

	public EffectUI effectui;
	public GetRewards getreward;
	public boxinfoUI boxinfoui;
	public ADrewards AdReward;
	public GuideUI guideui;

	/// <summary>
	/// Holds the most recent object instantiated by loadui_res; each load overwrites it.
	/// </summary>
	private GameObject loadobj;

	void Awake()
	{
		// Keeps the first controller as the instance; a later one leaves it unchanged but still
		// runs GlobalInf.SetBegin.
		if(instance == null)
		{
			instance = this;
		}

		GlobalInf.SetBegin();
	}
	
	// Use this for initialization
	void Start ()
	{
		Debug.Log("!! MenuUIController Start ===========");
		Platform.cancleAllNotification();
		// The loading panel is shown and its state recorded before the garage is prepared in the
		// coroutine.
		this.enable_loading();
		StartCoroutine("initobj");

	}

	/// <summary>
	/// Waits about 0.8 seconds, then ensures jikuobj exists and switches it off, so the garage
	/// stays hidden until enable_jiku; enable_garage and disable_garage need jikuobj set, either in
	/// the inspector or by this coroutine.
	/// </summary>
	IEnumerator initobj()
	{
		// Accumulates Time.deltaTime one frame at a time; at 60 frames per second this lasts about
		// 48 frames.
		for(float timer = 0; timer < 0.8f ; timer += Time.deltaTime)
		{
			yield return 0;
		}

		if(jikuobj == null)
		{
			jikuobj = Instantiate(Resources.Load("obj/garage")) as GameObject;
			jikucam = jikuobj.GetComponent<JikuCamera>();
		}

		jikuobj.SetActiveRecursively(false);
	}
	
	//load finish begin
	public void firstshow()
	{
		// Runs when loading finishes: starts the menu music and builds the opening panels for
		// beginshow; a value with no case opens nothing.
		Debug.Log("!! MenuUIController firstshow =============="+beginshow);
		MonoInstance< AudioController>.instance.play(AudioType.Menu_BG,0f);
		switch(beginshow)
		{
		case BeginShow.main:
			enable_upline();
			show_planetime();
			enable_mainui();
			break;
		case BeginShow.level:
			enable_upline();
			// enable_mainui is called before disable_mainui, so its state is pushed and popped
			// and, if battleui is still null, the BattleUI prefab is loaded; enable_battleui then
			// has a panel to show.
			enable_mainui();
			disable_mainui();
			enable_battleui();
			battleui.AutoEnterLevel();
			break;
		case BeginShow.challenge:
			enable_upline();
			enable_mainui();
			// Opens the challenge or store screen through the main panel's own click handlers,
			// passing null as the button.
			mainui.OnClickchallengeBtn(null);
			break;
		case BeginShow.level_energy:
			enable_upline();
			enable_mainui();
			disable_mainui();
			enable_battleui();
			// Opens the charge panel on top of the battle panel in energy mode.
			enable_chargeui((int)CHARGE.ENERGY);
			break;
		case BeginShow.garage:
			enable_upline();
			enable_mainui();
			mainui.OnClickstoreBtn(null);
			break;
		}
	}

	public void  AutoSaleui()
	{
		Debug.Log("!! AutoSaleui ==================");
		// Returns to the home screen through MenuBackController before opening the sale panel via
		// the main panel's handler.
		MenuBackController.instance.HomeFun();
		mainui.OnClicksaleBtn(null);
	}

	public void AutoFexdui(int levelind)
	{
		Debug.Log("!! AutoFexdui ==================");
		// Closes the piece panel first, then tears down the garage or upgrade view if one is
		// current, so the plane display returns before the target panel opens.
		disable_getpieceui();
		//restore ui to show
		if(MenuBackController.instance.curstate == MenuUIState.garageui)
		{
			disable_garage(true);
			show_planetime();
		}
		else if(MenuBackController.instance.curstate == MenuUIState.upgradeui)
		{
			// When the upgrade panel is current, both it and the garage are closed, each popping
			// one state.
			disable_upgradeui();
			disable_garage(true);
			show_planetime();
		}
		
		// Negative values from -5 to -1 select a non-level screen: levelind+5 gives 0 for the
		// reward panel and 1 to 4 for challenge ids 0, 3, 2 and 1. For example, -3 gives case 2
		// and challenge id 3. Values below -5 match no case and open nothing further.
		if(levelind < 0)
		{
			switch(levelind+5)
			{
			case 0:
				enable_rewardui(0);
				break;
			case 1:
				enable_challengeui(0);
				break;
			case 2:
				enable_challengeui(3);
				break;
			case 3:
				enable_challengeui(2);
				break;
			case 4:
				enable_challengeui(1);
				break;
			}
		}
		else
		{
			// Non-negative values are level indexes: the battle panel opens, enters that level,
			// and the start panel is shown for it.
			enable_battleui();
			battleui.AutoEnterFexLevel(levelind);
			enable_startui(levelind);
		}
	}

	//function for UI show and disappear
	public void enable_loading()
	{
		Debug.Log("!! enable_loading ==================");
		menuload.enable();
		MenuBackController.instance.ChangeMenuUIstate(MenuUIState.loading);
	}
	public void show_planetime()
	{
		Debug.Log("!! show_planetime ==================");
		// showui may be unassigned, so both plane display calls are skipped when it is null.
		if(showui != null)
		{
			showui.enable();
		}
	}
	public void disappear_planetime()
	{
		Debug.Log("!! disappear_planetime ==================");
		if(showui != null)
		{
			showui.disable();
		}
	}

	public void enable_effectui(Vector3 start,int type)
	{
		Debug.Log("!! enable_effectui ==================");
		effectui.enable(start,type);
	}

	public void enable_saleui1()
	{
		Debug.Log("!! enable_saleui1 ==================");
		// Skips showing the panel again when sale1 is already the current state, so the same state
		// is not recorded twice; enable_saleui2 does the same for sale2.
		if(MenuBackController.instance.curstate != MenuUIState.sale1)
		{
			saleui1.enable();
			MenuBackController.instance.ChangeMenuUIstate(MenuUIState.sale1);
		}
	}

	public void enable_getreward(int id,bool isone)
	{
		Debug.Log("!! enable_getreward ==================");
		getreward.enable(id,isone);
		MenuBackController.instance.ChangeMenuUIstate(MenuUIState.getreward);
	}

	public void enable_adreward()
	{
		Debug.Log("!! enable_adreward ==================");
		AdReward.enable();
		MenuBackController.instance.ChangeMenuUIstate(MenuUIState.ADReward);
	}

	public void disable_saleui1()
	{
		Debug.Log("!! disable_saleui1 ==================");
		// Only hides the panel; unlike the charge, upgrade and other core panels, it does not call
		// BackMenuUIstate.
		saleui1.disable();
	}
	public void enable_saleui2()
	{
		Debug.Log("!! enable_saleui2 ==================");
		if(MenuBackController.instance.curstate != MenuUIState.sale2)
		{
			saleui2.enable();
			MenuBackController.instance.ChangeMenuUIstate(MenuUIState.sale2);
		}
	}
	public void disable_saleui2()
	{
		Debug.Log("!! disable_saleui2 ==================");
		saleui2.disable();
	}

	public void enable_creditsui()
	{
		Debug.Log("!! enable_creditsui ========== ");
		creditsui.enable();
		MenuBackController.instance.ChangeMenuUIstate(MenuUIState.creditsui);
	}
	public void disable_creditsui()
	{
		Debug.Log("!! disable_creditsui ==================");
		creditsui.disable();
	}

	public void enable_optionui()
	{
		Debug.Log("!! enable_optionui ==================");
		optionui.enable();
		MenuBackController.instance.ChangeMenuUIstate(MenuUIState.optionui);
	}
	public void disable_optionui()
	{
		Debug.Log("!! disable_optionui ==================");
		optionui.disable();
	}

	public void enable_dailybonusui()
	{
		Debug.Log("!! enable_dailybonusui ==================");
		dailybonusui.enable();
		MenuBackController.instance.ChangeMenuUIstate(MenuUIState.bonusui);
	}
	public void disable_dailybonusui()
	{
		Debug.Log("!! disable_dailybonusui ==================");
		dailybonusui.disable();
	}

	public void enable_exitui()
	{
		Debug.Log("!! enable_exitui ==================");
		// Does not touch exitui: it calls the static exit method of an Android Java bridge class
		// with the current Unity activity, and records no state. These AndroidJavaClass calls need
		// an Android player.
		AndroidJavaClass bridge = new AndroidJavaClass("org.roid.sharp.ILBridge");
		AndroidJavaObject activity = new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity");
		bridge.CallStatic("exit", activity);
	}
	public void disable_exitui()
	{
		Debug.Log("!! disable_exitui ==================");
		exitui.disable();
	}

	public void enable_guideui(bool isone)
	{
		Debug.Log("!! enable_guideui ==================");
		// The guide panel is shown without recording a menu state, as is the hit info panel.
		guideui.enable(isone);
	}

	public void enable_boxinfoui()
	{
		Debug.Log("!! enable_boxinfoui ==================");
		boxinfoui.enable();
		MenuBackController.instance.ChangeMenuUIstate(MenuUIState.boxinfo);
	}
	public void disable_boxinfoui()
	{
		Debug.Log("!! disable_boxinfoui ==================");
		boxinfoui.disable();
	}

	public void enable_challinfoui(int id)
	{
		Debug.Log("!! enable_challinfoui ==================");
		challinfoui.enable(id);
		MenuBackController.instance.ChangeMenuUIstate(MenuUIState.challinfo);
	}
	public void disable_challinfoui()
	{
		Debug.Log("!! disable_challinfoui ==================");
		challinfoui.disable();
	}

	public void enable_getpieceui(PieceData pd)
	{
		Debug.Log("!! enable_getpieceui ==================");
		getpieceui.enable(pd);
		MenuBackController.instance.ChangeMenuUIstate(MenuUIState.getpiece);
	}
	public void disable_getpieceui()
	{
		Debug.Log("!! disable_getpieceui ==================");
		getpieceui.disable();
	}

	public void enable_junxianui()
	{
		Debug.Log("!! enable_junxianui ==================");
		junxianui.enable();
		MenuBackController.instance.ChangeMenuUIstate(MenuUIState.showjunxian);
	}
	public void disable_junxianui()
	{
		Debug.Log("!! disable_junxianui ==================");
		junxianui.disable();
	}

	public void enable_pieceui(PieceData pd)
	{
		Debug.Log("!! enable_pieceui ==================");
		showpieceui.enable(pd);
		MenuBackController.instance.ChangeMenuUIstate(MenuUIState.showpieceui);
	}
	public void disable_pieceui()
	{
		Debug.Log("!! disable_pieceui ==================");
		showpieceui.disable();
	}

	public void enable_hitinfoui(hitinfoid curid,string str = null)
	{
		Debug.Log("!! enable_hitinfoui ==================");
		hitinfoui.enable(curid,str);
	}

	public void enable_chargeui(int num)
	{
		Debug.Log("!! enable_chargeui =================="+num);
		// Hides the platform feature view before the charge panel opens; num selects the panel's
		// mode, as when firstshow passes CHARGE.ENERGY.
		Platform.HideFeatureView();
		chargeui.enable(num);
		MenuBackController.instance.ChangeMenuUIstate(MenuUIState.chargeui);
	}
	public void disable_chargeui()
	{
		Debug.Log("!! disable_chargeui ==================");
		chargeui.disable();
		// Pops the state pushed by enable_chargeui; the upgrade, reward, main, challenge, start,
		// battle, level and garage panels follow the same pairing.
		MenuBackController.instance.BackMenuUIstate();
	}

	public void enable_upgradeui(int planeindex)
	{
		Debug.Log("!! enable_upgradeui ==================");
		upgradeui.enable(planeindex);
		MenuBackController.instance.ChangeMenuUIstate(MenuUIState.upgradeui);
	}
	public void disable_upgradeui()
	{
		Debug.Log("!! disable_upgradeui ==================");
		upgradeui.disable();
		MenuBackController.instance.BackMenuUIstate();
	}

	public void enable_rewardui(int item = 1)
	{
		Debug.Log("!! enable_rewardui ==================");
		rewardui.enable(item);
		MenuBackController.instance.ChangeMenuUIstate(MenuUIState.rewardui);
	}
	public void disable_rewardui()
	{
		Debug.Log("!! disable_rewardui ==================");
		rewardui.disable();
		MenuBackController.instance.BackMenuUIstate();
	}

	public void enable_mainui()
	{
		Debug.Log("!! enable_mainui ==================");
		mainui.enable();
		MenuBackController.instance.ChangeMenuUIstate(MenuUIState.mainui);
		// Opening the main panel preloads BattleUI when it is absent, so enable_battleui can use
		// battleui later.
		if(battleui == null)
		{
			this.loadui_res(MenuUIState.battleui);
		}
	}
	public void disable_mainui()
	{
		Debug.Log("!! disable_mainui ==================");
		mainui.disable();
		MenuBackController.instance.BackMenuUIstate();
	}

	public void enable_challengeui(int id = 0)
	{
		Debug.Log("!! enable_challengeui ==================");
		// An id of -1 is treated as 0.
		if(id == -1)
		{
			id = 0;
		}
		// The challenge screen shows the feature view and hides the plane display;
		// disable_challengeui hides the feature view again.
		Platform.ShowFeatureView();
		disappear_planetime();
		challengeui.enable(id);
		MenuBackController.instance.ChangeMenuUIstate(MenuUIState.challengeui);
	}
	public void disable_challengeui()
	{
		Debug.Log("!! disable_challengeui ==================");
		Platform.HideFeatureView();
		challengeui.disable();
		MenuBackController.instance.BackMenuUIstate();
	}

	public void enable_startui(int lvnum)
	{
		Debug.Log("!! enable_startui ==================");
		// The feature view is shown only when GlobalInf.menuuifirst is false; enable_levelui and
		// disable_levelui use the same check.
		if(!GlobalInf.menuuifirst)
		{
			Platform.ShowFeatureView();
		}
		startui.enable(lvnum);
		MenuBackController.instance.ChangeMenuUIstate(MenuUIState.startui);
	}
	public void disable_startui()
	{
		Debug.Log("!! disable_startui ==================");
		startui.disable();
		MenuBackController.instance.BackMenuUIstate();
	}

	public void enable_battleui()
	{
		Debug.Log("!! enable_battleui ==================");
		// Loads LevelUI ahead of time when it is absent, since the battle panel leads to it;
		// battleui itself must already exist here.
		if(levelui == null)
		{
			this.loadui_res(MenuUIState.levelui);
		}
		disappear_planetime();
		battleui.enable();
		MenuBackController.instance.ChangeMenuUIstate(MenuUIState.battleui);
	}
	public void disable_battleui()
	{
		Debug.Log("!! disable_battleui ==================");
		battleui.disable();
		MenuBackController.instance.BackMenuUIstate();
	}

	public void enable_levelui(int lvnum)
	{
		Debug.Log("!! enable_levelui =================="+lvnum);
		if(!GlobalInf.menuuifirst)
		{
			Platform.ShowFeatureView();
		}
		levelui.enable(lvnum);
		MenuBackController.instance.ChangeMenuUIstate(MenuUIState.levelui);
	}
	public void disable_levelui()
	{
		Debug.Log("!! disable_levelui ==================");
		if(!GlobalInf.menuuifirst)
		{
			Platform.HideFeatureView();
		}
		levelui.disable();
		MenuBackController.instance.BackMenuUIstate();
	}

	public void enable_jiku()
	{
		Debug.Log("!! enable_jiku ==================");
		// SetActiveRecursively switches the object and all of its children together.
		jikuobj.SetActiveRecursively(true);
	}
	public void disable_jiku()
	{
		Debug.Log("!! disable_jiku ==================");
		jikuobj.SetActiveRecursively(false);
	}

	public void enable_garage(int planeindex)
	{
		Debug.Log("!! enable_garage ==================");
		// Hides the plane display, activates the garage object and then opens the panel;
		// disable_garage reverses this, passing isres to the panel.
		disappear_planetime();
		enable_jiku();
		garageui.enable(planeindex);
		MenuBackController.instance.ChangeMenuUIstate(MenuUIState.garageui);
	}

	public void disable_garage(bool isres )
	{
		Debug.Log("!! disable_garage ==================");
		garageui.disable(isres);
		disable_jiku();
		MenuBackController.instance.BackMenuUIstate();
	}
	
	public void enable_upline()
	{
		Debug.Log("!! enable_upline ==================");
		uplineui.enable();
	}
	public void disable_upline()
	{
		Debug.Log("!! disable_upline ==================");
		uplineui.disable();
	}
	//update energy
	public void updateenergy()
	{
		Debug.Log("!! updateenergy ==================");
		// Refreshes the top bar and, when the charge panel is loaded, its energy figure.
		uplineui.infoUpdate(false);
		if(chargeui != null)
		{
			chargeui.showenergynum();
		}
	}



	public void nextscene()
	{
		Debug.Log("!! nextscene ==================");
		Platform.HideFeatureView();
		// Loads the scene at build index 1; the statics set after the call belong to no scene
		// object, so they remain for the next scene to read.
		Application.LoadLevel(1);
		MidLoading.loadlevel = 2;
		GlobalInf.gameover = false;
	}

	void OnDestroy()
	{
		Debug.Log("!! OnDestroy ==================");
		// Clears the static reference when this controller is destroyed, so instance stays null
		// until another Awake sets it.
		if(instance != null)
		{
			instance = null;
		}
	}

	public void loadui_res(MenuUIState needstate)
	{
		Debug.Log("!! MenuUIController loadui_res =============="+needstate);
		// Each handled state instantiates a prefab from Resources/UI/menuui, stores its component
		// in the matching field, and leaves the object inactive until that panel's enable is
		// called.
		switch(needstate)
		{
		case MenuUIState.garageui:
			Debug.Log("garageui load......");
			loadobj = Instantiate(Resources.Load("UI/menuui/garageUI")) as GameObject;
			// Setting transform.parent keeps the world position and scale, so both are reset to
			// local zero and one under UIrootParent.
			loadobj.transform.parent = UIrootParent;
			loadobj.transform.localPosition = Vector3.zero;
			loadobj.transform.localScale = new Vector3(1f,1f,1f);
			garageui = loadobj.GetComponent<GarageUI>();
			loadobj.SetActiveRecursively(false);
			return;
		case MenuUIState.chargeui:
			Debug.Log("chargeui load......");
			loadobj = Instantiate(Resources.Load("UI/menuui/ChargeUI")) as GameObject;
			loadobj.transform.parent = UIrootParent;
			loadobj.transform.localPosition = Vector3.zero;
			loadobj.transform.localScale = new Vector3(1f,1f,1f);
			chargeui = loadobj.GetComponent<ChargeUI>();
			loadobj.SetActiveRecursively(false);
			return;
		case MenuUIState.challengeui:
			Debug.Log("challengeui load......");
			loadobj = Instantiate(Resources.Load("UI/menuui/challengeUI")) as GameObject;
			loadobj.transform.parent = UIrootParent;
			loadobj.transform.localPosition = Vector3.zero;
			loadobj.transform.localScale = new Vector3(1f,1f,1f);
			challengeui = loadobj.GetComponent<ChallengeUI>();
			loadobj.SetActiveRecursively(false);
			return;
		case MenuUIState.battleui:
			loadobj = Instantiate(Resources.Load("UI/menuui/BattleUI")) as GameObject;
			loadobj.transform.parent = UIrootParent;
			loadobj.transform.localPosition = Vector3.zero;
			loadobj.transform.localScale = new Vector3(1f,1f,1f);
			battleui = loadobj.GetComponent<BattleUI>();
			loadobj.SetActiveRecursively(false);
			return;
		case MenuUIState.levelui:
			loadobj = Instantiate(Resources.Load("UI/menuui/LevelUI")) as GameObject;
			loadobj.transform.parent = UIrootParent;
			loadobj.transform.localPosition = Vector3.zero;
			loadobj.transform.localScale = new Vector3(1f,1f,1f);
			levelui = loadobj.GetComponent<LevelUI>();
			loadobj.SetActiveRecursively(false);
			return;
		case MenuUIState.startui:
			Debug.Log("startui load......");
			loadobj = Instantiate(Resources.Load("UI/menuui/StartUI")) as GameObject;
			loadobj.transform.parent = UIrootParent;
			loadobj.transform.localPosition = Vector3.zero;
			loadobj.transform.localScale = new Vector3(1f,1f,1f);
			startui = loadobj.GetComponent<StartUI>();
			loadobj.SetActiveRecursively(false);
			return;
		case MenuUIState.rewardui:
			Debug.Log("garageui load......");
			loadobj = Instantiate(Resources.Load("UI/menuui/rewardUI")) as GameObject;
			loadobj.transform.parent = UIrootParent;
			loadobj.transform.localPosition = Vector3.zero;
			loadobj.transform.localScale = new Vector3(1f,1f,1f);
			rewardui = loadobj.GetComponent<RewardUI>();
			loadobj.SetActiveRecursively(false);
			return;
		case MenuUIState.upgradeui:
			Debug.Log("upgradeui load......");
			loadobj = Instantiate(Resources.Load("UI/menuui/upgradeUI")) as GameObject;
			loadobj.transform.parent = UIrootParent;
			loadobj.transform.localPosition = Vector3.zero;
			loadobj.transform.localScale = new Vector3(1f,1f,1f);
			upgradeui = loadobj.GetComponent<UpgradeUI>();
			loadobj.SetActiveRecursively(false);
			return;
		case MenuUIState.showpieceui:
			Debug.Log("showpieceui load......");
			loadobj = Instantiate(Resources.Load("UI/menuui/PieceUI")) as GameObject;
			loadobj.transform.parent = UIrootParent;
			loadobj.transform.localPosition = Vector3.zero;
			loadobj.transform.localScale = new Vector3(1f,1f,1f);
			showpieceui = loadobj.GetComponent<ShowPieceUI>();
			loadobj.SetActiveRecursively(false);
			return;
		case MenuUIState.showjunxian:
			Debug.Log("showjunxian load......");
			loadobj = Instantiate(Resources.Load("UI/menuui/JunxianUI")) as GameObject;
			loadobj.transform.parent = UIrootParent;
			loadobj.transform.localPosition = Vector3.zero;
			loadobj.transform.localScale = new Vector3(1f,1f,1f);
			junxianui = loadobj.GetComponent<JunxianUI>();
			loadobj.SetActiveRecursively(false);
			return;
		case MenuUIState.getpiece:
			Debug.Log("getpiece load......");
			loadobj = Instantiate(Resources.Load("UI/menuui/GetPieceUI")) as GameObject;
			loadobj.transform.parent = UIrootParent;
			loadobj.transform.localPosition = Vector3.zero;
			loadobj.transform.localScale = new Vector3(1f,1f,1f);
			getpieceui = loadobj.GetComponent<GetPieceUI>();
			loadobj.SetActiveRecursively(false);
			return;
		case MenuUIState.challinfo:
				Debug.Log("challinfo load......");
				loadobj = Instantiate(Resources.Load("UI/menuui/chall_infoUI")) as GameObject;
				loadobj.transform.parent = UIrootParent;
				loadobj.transform.localPosition = Vector3.zero;
				loadobj.transform.localScale = new Vector3(1f,1f,1f);
				challinfoui = loadobj.GetComponent<Chall_infoUI>();
				loadobj.SetActiveRecursively(false);
				// Only this case uses break instead of return, so it alone reaches the label log
				// below.
				break;
		// These states have no prefab here and are left as they are.
		case MenuUIState.hitinfoui:
		case MenuUIState.confirm_buyplane:
		case MenuUIState.confirm_unlocklevel:
		case MenuUIState.showplaneui:
		case MenuUIState.openboxui:
				return;
		default:
			return;
		}
		// Logs the text of the first UILabel found in the loaded object, if any.
		UILabel label = loadobj.GetComponentInChildren<UILabel>();
		if(label != null) Debug.Log("!! ------------------------"+label.text);
	}

	void OnShowChild(Transform parent)
	{
		// Recursively logs each child's name with its parent's name, depth first.
		for(int i = 0; i < parent.childCount ; i ++)
		{
			Debug.Log("!!父对象的名字是"+parent.name+"子对象的名字是"+parent.GetChild(i).name);
			OnShowChild(parent.GetChild(i));
		}
	}

	void OnShowText(Transform transform)
	{
		// Logs every UILabel under the transform with its parent name and text;
		// GetComponentsInChildren includes the transform itself.
		UILabel[] labels = transform.GetComponentsInChildren<UILabel>();
		for(int i = 0; i < labels.Length ; i ++)
		{
			Debug.Log("!!字体父对象的名字是："+labels[i].transform.parent.name+"字体的名字是："+labels[i].transform.name+"字体是"+labels[i].text);
		}
	}
}
