// The game's scenes and Resources prefabs as Unity's scene files would hold them: scene 0 the menu,
// scene 1 MidLoading, scene 2 the battle; "obj/garage", "UI/menuui/BattleUI", "UI/menuui/LevelUI".
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public static class Scenes
{
	public static void Register()
	{
		// Build order matters here: the menu's MenuPlayerprefs reads MenuDataController.instance
		// while it wakes, so scene 0 creates its data controller before the save.
		Application.RegisterScene(0, Menu);
		Application.RegisterScene(1, () => new GameObject("MidLoading").AddComponent<MidLoading>());
		Application.RegisterScene(2, Battle);
		// Each factory builds a new tree through Builder, so these prefabs get the same Before and
		// After hooks as the screens in a scene.
		Resources.Register("obj/garage", () => Prefab<JikuCamera>("garage"));
		Resources.Register("UI/menuui/BattleUI", () => Prefab<BattleUI>("BattleUI"));
		Resources.Register("UI/menuui/LevelUI", () => Prefab<LevelUI>("LevelUI"));
	}

	static GameObject Prefab<T>(string name) where T : Component
	{
		return Builder().Add<T>(new GameObject(name)).gameObject;
	}

	// The menu: the controllers, then under "UI Root" one object per screen of MenuUIController, all off but
	// the loading screen and the effect layer; the battle map, level list and garage come from Resources.
	static void Menu()
	{
		SceneBuilder b = Builder();
		// This comes first because MenuPlayerprefs.Awake reads
		// MenuDataController.instance.PlaneData for its default weapons, and that data must
		// already be loaded.
		Root<MenuDataController>(b);
		Root<MenuPlayerprefs>(b);
		Root<MenuBackController>(b);
		MenuUIController ui = Root<MenuUIController>(b);
		// This is set before Screens because Screens creates each screen under UIrootParent.
		ui.UIrootParent = SceneBuilder.Child(null, "UI Root").transform;
		b.Screen<ShowController>(null, "showui", true);
		// The lazy types stay null here and come from Resources later.
		Screens(b, ui, ui.UIrootParent, typeof(BattleUI), typeof(LevelUI), typeof(JikuCamera));
		// Screens creates every screen inactive, so these two are switched on afterwards.
		ui.menuload.gameObject.SetActive(true);
		ui.effectui.gameObject.SetActive(true);
		// This must come after Screens, because mainui only exists once Screens has run.
		b.Fill(b.Screen<UIship>(ui.mainui.transform, "ship", true));	// the ship that sails the main screen
	}

	// The battle: data and bookkeeping objects, then under "UI Root" the HUD (pause button, stick, minimap,
	// speed and height dials) and one object per screen of GameUIController, all off until their enable().
	static void Battle()
	{
		SceneBuilder b = Builder();
		Root<DataController>(b);
		Root<GamePlayerprefs>(b);
		Root<gamebackctl>(b);
		// These controllers each sit active on their own root object, named after their type.
		foreach (Type t in new[] { typeof(TasksController), typeof(AIPool), typeof(FriendPool),
				typeof(PlaneMoveController), typeof(plane_smothfollow) })
			b.Screen(t, null, t.Name, true);
		GameUIController ui = Root<GameUIController>(b);
		Transform root = SceneBuilder.Child(null, "UI Root").transform;
		ui.mainui2d = SceneBuilder.Child(root, "mainui2d").AddComponent<UIWidget>();
		ui.mainui3d = SceneBuilder.Child(root, "mainui3d").AddComponent<UIWidget>();
		Transform hud = ui.mainui2d.transform;
		// The HUD is built before Screens runs at the end, because GameGuideUI's hook looks up
		// Joystick, minimapcontroller and UIController in b.Screens.
		b.Fill(b.Screen<UIController>(hud, "UIController", true));
		b.Screen<Joystick>(hud, "joystick", true).gameObject.AddComponent<BoxCollider>();
		b.Screen<minimapcontroller>(hud, "minimap", true);
		Battle battle = b.Screen<Battle>(null, "Battle", true);
		battle.speedtick = b.Screen<TickMove>(hud, "speed", true);
		battle.speedtick.isspeed = true;
		battle.heighttick = b.Screen<TickMove>(hud, "height", true);
		b.Fill(battle.speedtick);
		b.Fill(battle.heighttick);
		battle.heighttick.maxval = 1000f;	// the height dial's scale (the speed dial's is 100)
		// This runs last so that every HUD part the hooks look up already exists.
		Screens(b, ui, root);
	}

	// A controller on its own root object; the UI controllers' fields are set by Screens.
	static T Root<T>(SceneBuilder b) where T : Component
	{
		T c = b.Screen<T>(null, typeof(T).Name, true);
		// The UI controllers are left to Screens, which sets their screen fields.
		if (c is MenuUIController || c is GameUIController) b.Skip(c);
		// Data controllers are filled and loaded right away, so later controllers can read them in
		// Awake.
		if (c is MenuDataController || c is DataController) { b.Fill(c); GameData.Load(c); }
		return c;
	}

	// One object under parent per field of a screen type of controller (off), then every screen filled.
	static void Screens(SceneBuilder b, Component controller, Transform parent, params Type[] lazy)
	{
		foreach (FieldInfo f in SceneBuilder.Fields(controller.GetType())) {
			Type t = f.FieldType;
			// Fields whose type isn't a game type are skipped, and so are the lazy types, which
			// stay null.
			if (!SceneBuilder.IsOwn(t) || Array.IndexOf(lazy, t) >= 0) continue;
			Component s;
			// A type that is already built, like the HUD's UIController, is reused, so there is
			// never a second copy of it.
			if (!b.Screens.TryGetValue(t, out s)) b.Fill(s = b.Screen(t, parent, f.Name));
			f.SetValue(controller, s);
		}
		b.FillScreens();
	}

	static SceneBuilder Builder()
	{
		SceneBuilder b = new SceneBuilder();
		// The hooks run on every component that this builder fills, prefabs included.
		b.Before = Before;
		b.After = After;
		return b;
	}

	// Paths that the scripts look up with transform.Find (each gets a label).
	static readonly Dictionary<Type, string> Paths = new Dictionary<Type, string> {
		{typeof(GarageUI), "leftanima/left/attarea/{baseatt/{Speed,hp,steering,handing},needrank,weapons}/name"},
		{typeof(UpgradeUI), "scal/infoarea/right/item1_armour/bg/yellowbg/infoarea/right/att1/attname"},
		{typeof(optionUI), "Panel/widgetscal/{dibg/title,credits,dibg/help/Label,rightwi,leftwi/Y/name,leftwi/{music,sfx,Y}/btndi/{left,right}}"},
		{typeof(CreditsUI), "Panel/widgetscal/{dibg/title/name,label1,label2,label3,label4}"},
		{typeof(InterfaceUI), "Panel/option_bg/{title/name,Container1/{minimap/bg,minimap/bg/planeflag,NguiJoystick,speedwiright/accalph,speedwiright/decalph,viewwin/left/speed,viewwin/right/height}/dir/info,Container2/{other/aiaim,other/dirflag,other/yellow,RightWeapon/machinegunBtn,RightWeapon/missilesingleBtn,youdaodan}/dir/info}"},
		{typeof(PauseUIDTB), "Defend the base/midarea/JS_diKuang01/details_{enemy,fri}/{name,kill,death,building}"},
		{typeof(ResultUIDTB), "Defend the base/midarea/JS_diKuang01/details_{enemy,fri}/{name,kill,death,building}"},
		{typeof(ResultUIFFA), "Defend the base/midarea/JS_diKuang01/details_{enemy,fri}/{name,kill,death,Building}"},
		{typeof(ResultUISur), "Defend the base/midarea/JS_diKuang01/details_{enemy,fri}/{name,kill,death,Building}"},
		{typeof(PauseUITDM), "Team death match/midarea/JS_diKuang01/details_{enemy,fri}/{name,kill,death}"},
		{typeof(ResultUITDM), "Teamdeathmatch/midarea/JS_diKuang01/details_{enemy,fri}/{name,kill,death}"},
	};

	// Fields that must share one object, set before the generic rule runs.
	static void Before(SceneBuilder b, Component c)
	{
		if (c is BoxUI) {
			// fixed rewards 0..2 and the pieces: one object each holds widget, piece, fly and scale tweens
			BoxUI box = (BoxUI)c;
			// There are 10 pieces, the same count as MenuPlayerprefs.piecenum. itemanimas gets 3 +
			// 10 = 13 tweens: the fixed rewards use indices 0..2 and piece i uses index 3 + i.
			int n = 10;
			box.fixitem = new UIWidget[3]; box.fixlabel = new UILabel[3]; box.itemanimas = new TweenPosition[3 + n];
			box.pieceitemwi = new UIWidget[n]; box.pieceitem = new Piece_item[n];
			for (int k = 0; k < 3 + n; k++) {
				GameObject go = SceneBuilder.Child(c.transform, k < 3 ? "fix" + k : "piece" + (k - 3));
				UIWidget w = go.AddComponent<UIWidget>();
				w.alpha = 0;	// shown one by one when a box opens
				box.itemanimas[k] = go.AddComponent<TweenPosition>();
				go.AddComponent<TweenScale>();
				if (k < 3) {
					box.fixitem[k] = w;
					box.fixlabel[k] = SceneBuilder.Child(go.transform, "num").AddComponent<UILabel>();
				} else {
					box.pieceitemwi[k - 3] = w;
					// The component is added through the builder so that its own fields get filled
					// too.
					box.pieceitem[k - 3] = b.Add<Piece_item>(go);
				}
			}
		} else if (c is OpenBoxUI) {
			OpenBoxUI open = (OpenBoxUI)c;
			// BoxUI must have been filled before OpenBoxUI, because its arrays are read here.
			BoxUI box = (BoxUI)b.Screens[typeof(BoxUI)];
			List<UIWidget> items = new List<UIWidget>(box.fixitem);
			items.AddRange(box.pieceitemwi);
			// The fixed rewards come first and the pieces after, so itemwi[k], animaitempos[k] and
			// animaitemscales[k] all belong to one object.
			open.itemwi = items.ToArray();
			open.animaitempos = box.itemanimas;
			open.animaitemscales = Array.ConvertAll(open.itemwi, w => w.GetComponent<TweenScale>());
		} else if (c is GetPieceUI) {
			// the template row that the list copies: a prefab, not a row of the screen
			((GetPieceUI)c).orgitem = b.Add<GotoItem>(SceneBuilder.Child(null, "orgitem", false)).gameObject;
		} else if (c is InterfaceUI) {
			// the two help pages are the containers that hold the pages' labels
			InterfaceUI h = (InterfaceUI)c;
			h.contain1 = SceneBuilder.Path(c.transform, "Panel/option_bg/Container1").gameObject.AddComponent<UIWidget>();
			h.contain2 = SceneBuilder.Path(c.transform, "Panel/option_bg/Container2").gameObject.AddComponent<UIWidget>();
		} else if (c is GameGuideUI) {
			GameGuideUI g = (GameGuideUI)c;
			g.fingerwi = SceneBuilder.Child(c.transform, "fingerflag").AddComponent<UISprite>();
			g.fingerflag = g.fingerwi.transform;
			g.dirwi = SceneBuilder.Child(c.transform, "dirflag").AddComponent<UISprite>();
			g.dirflag = g.dirwi.transform;
			((UISprite)g.fingerwi).spriteName = "fingerflag";	// the pictures that point at the HUD part to use
			((UISprite)g.dirwi).spriteName = "dirflag";
			g.dirwi.alpha = 0;	// the direction arrow shows from step 2 on (step2 sets alpha 1)
			// the HUD parts that the guide hides and shows one by one
			Transform hud = ((GameUIController)b.Screens[typeof(GameUIController)]).mainui2d.transform;
			g.joystickobj = b.Screens[typeof(Joystick)].gameObject;
			g.minimapobj = b.Screens[typeof(minimapcontroller)].gameObject;
			// "speed" is the name of the speed dial that Battle creates under the HUD.
			g.speedobj = hud.Find("speed").gameObject;
			g.pauseobj = ((UIController)b.Screens[typeof(UIController)]).pausebtn;
			// Every GameObject field that is still unset gets an empty child of the HUD, named
			// after the field.
			foreach (FieldInfo f in typeof(GameGuideUI).GetFields())
				if (f.FieldType == typeof(GameObject) && f.GetValue(g) == null)
					f.SetValue(g, SceneBuilder.Child(hud, f.Name));
		}
	}

	// What the generic rule can't know: ids, widgets hidden in the prefab, the minimap's marks, Find paths.
	static void After(SceneBuilder b, Component c)
	{
		string paths;
		// Path spelling and case must match each script's Find string exactly; for example, the
		// FFA and Survival results use "Building".
		if (Paths.TryGetValue(c.GetType(), out paths)) SceneBuilder.Labels(c, paths);
		if (c is ChallengeUI) {
			// the carousel holds the cards in the order TDM, DTB, FFA, Survival (MenuUIController.AutoFexdui)
			ChallengeUI ch = (ChallengeUI)c;
			// This is indexed by card order, so challengeitem must have no more than 4 items.
			int[] ids = { 7, 8, 9, 6 };
			for (int i = 0; i < ch.challengeitem.Length; i++) ch.challengeitem[i].ID = ids[i];
		} else if (c is UpgradeUI) {
			UpgradeUI u = (UpgradeUI)c;
			// The tab index becomes the weapon kind, which is the same numbering that
			// MenuPlayerprefs.getlock uses.
			for (int i = 0; i < u.weaponitem.Length; i++) u.weaponitem[i].weapontype = i;
		} else if (c is DailyBonusItem) {
			((DailyBonusItem)c).selectsp.enabled = false;
			((DailyBonusItem)c).yessp.enabled = false;
		} else if (c is Challenge_item) {
			// the red dots of the difficulties: enable() lights only unlocked ones
			foreach (UISprite s in ((Challenge_item)c).backhint) s.enabled = false;
		} else if (c is ResultUI_level_win) {
			ResultUI_level_win w = (ResultUI_level_win)c;
			foreach (UISprite s in w.upstarflag) s.enabled = false;
		} else if (c is ResultUI_level_lose) {
			((ResultUI_level_lose)c).guidepanel.alpha = 0;
		} else if (c is GarageUI) {
			// the "back from the 3D show" button fades in with showAnima only when the show opens
			GarageUI g = (GarageUI)c;
			// The button starts invisible, and showAnima fades it from 0 to 1.
			g.showAnima.gameObject.AddComponent<UIWidget>().alpha = 0;
			g.showAnima.from = 0;
			g.showAnima.to = 1;
			g.showAnima.enabled = false;
			// The button is reparented under showAnima so that the fade applies to it.
			g.backshowbtn.transform.parent = g.showAnima.transform;
			g.planescroll.onChange = g.ChangeScroll;	// the arrows hide at the ends of the list
		} else if (c is ChargeUI) {
			// the third energy item (max energy +10) is the widget that goes once bought 3 times
			ChargeUI ch = (ChargeUI)c;
			// The item is reparented under item3wi, so hiding item3wi hides it as well.
			ch.energyitems[2].transform.parent = ch.item3wi.transform;
		} else if (c is MainUI) {
			// the button hints are off until showhint finds a reason (it only turns some of them on)
			MainUI m = (MainUI)c;
			foreach (UISprite s in new[] { m.moregamehint, m.rewardhint, m.challengehint, m.dailyhint, m.storehint }) s.enabled = false;
			// the last/next arrows are their buttons' pictures
			UnityEngine.Object.Destroy(m.lastsp.gameObject);
			UnityEngine.Object.Destroy(m.nextsp.gameObject);
			m.lastsp = m.lastbtn.GetComponent<UISprite>();
			m.nextsp = m.nextbtn.GetComponent<UISprite>();
		} else if (c is RewardUI) {
			((RewardUI)c).achihint.enabled = false;	// the tabs' red dots: on only when GetHintinfo finds a reward
			((RewardUI)c).dailyhint.enabled = false;
		} else if (c is BattleUI) {
			((BattleUI)c).scrollbar.onChange = ((BattleUI)c).ChangeScroll;	// the arrows hide at the ends of the map
		} else if (c is EffectUI) {
			((EffectUI)c).moveeffect.gameObject.SetActive(false);
		} else if (c is UIController) {
			// the pause button and the stick / tilt control icons are pictures
			UIController u = (UIController)c;
			// Each sprite's name is the name of its object.
			foreach (GameObject go in new[] { u.pausebtn, u.ctrlbtnobj, u.ctrlgraobj }) go.AddComponent<UISprite>().spriteName = go.name;
		} else if (c is ResultUITDM || c is ResultUIDTB) {
			// the won title is a picture, the lost one a text
			GameObject title = (GameObject)c.GetType().GetField("titlename").GetValue(c);
			title.AddComponent<UISprite>().spriteName = "titlename";
			((UILabel)c.GetType().GetField("falsename").GetValue(c)).text = "失败";
		} else if (c is ReliveUI) {
			// the "not enough diamonds" hint that a tap on yes fades in
			SceneBuilder.Child(((ReliveUI)c).hintwi.transform, "hint").AddComponent<UISprite>().spriteName = "hintwi";
		} else if (c is minimapcontroller) {
			// one mark per unit slot, named as findlist_init sorts them
			minimapcontroller m = (minimapcontroller)c;
			// This gives 6 names × 10 = 60 marks, and the ten marks of each kind share one name.
			foreach (string name in new[] { "planeflag", "shipflag", "building", "planeflag_fri", "shipflag_fri", "building_fri" })
				for (int i = 0; i < 10; i++)
					SceneBuilder.Child(m.minimapObj, name).AddComponent<UISprite>();
		}
	}
}
