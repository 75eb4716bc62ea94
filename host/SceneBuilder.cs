// Builds a scene's objects as Unity's scene files would hold them: every public field of a game script is
// filled by a generic rule (see Fill), with a small table for array lengths, child names and serialized values.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public class SceneBuilder
{
	// Array and list lengths, keyed by Type.field: "N" or "N pattern" ({0} = index, {1} = index+1) or a list of names.
	// Arrays of scene objects not listed here get 3 elements; other arrays stay empty.
	static readonly Dictionary<string, string> Sizes = new Dictionary<string, string> {
		{"BattleUI.*", "8"}, {"BattleUI.islandbtns", "8 btn{1}"},
		{"ChargeUI.moneyitems", "6 money{0}"}, {"ChargeUI.diamonditems", "6 diamond{0}"},
		{"ChargeUI.energyitems", "3 energy{0}"}, {"ChargeUI.adfrees", "6"},
		{"GarageUI.*", "10"}, {"GarageUI.planebtn", "10 item{0}"}, {"GarageUI.weaponbtn", "5 weapon{0}"},
		{"GarageUI.scrollsp", "4"}, {"GarageUI.valuelabel", "4"}, {"GarageUI.weaponflags", "5"},
		{"GarageUI.twoweaponflag", "2"}, {"GarageUI.forstars", "5"},
		{"MainUI.points", "10"}, {"MainUI.forstars", "5"}, {"ShowController.planes", "10 plane{0}"},
		{"Challenge_item.modebtn", "easy medium hard"}, {"Challenge_item.challdata", "3"},
		{"ChallengeUI.challengeitem", "4"}, {"AchievementUI.items", "18"}, {"DailyUI.items", "7"},
		{"DailyBonusUI.bonusitems", "7"}, {"JunxianUI.*", "19"}, {"LevelUI.levelitems", "6 level{1}"},
		{"UpgradeUI.*", "5"}, {"WeaponItem.*", "4"}, {"WeaponItem.itemobj", "4 item{0}"},
		{"StartUI.getobj", "2"}, {"StartUI.getpieceitem", "2"},
		{"ResultUI_level_win.fixobj", "2"}, {"ResultUI_level_win.getobj", "2"}, {"ResultUI_level_win.getpiece", "2"},
		{"PauseUIDTB.*", "5"}, {"PauseUITDM.*", "5"}, {"ResultUIDTB.*", "5"}, {"ResultUITDM.*", "5"},
		{"PauseUIFFA.*", "10"}, {"ResultUIFFA.*", "10"}, {"TickMove.ticks", "12"},
		{"minimapcontroller.*", "0"}, {"GetPieceUI.havelist", "0"},	// filled by the scripts
	};

	// Serialized values that the Inspector would hold, keyed by Type.field.
	static readonly Dictionary<string, object> Values = new Dictionary<string, object> {
		{"MenuBackController.curstate", MenuUIState.mainui},
		{"GetPieceUI.tempgoto", null},	// a working variable
		{"EffectUI.speed", 1500f},
		{"MenuLoad.speed", 600f}, {"MenuLoad.startx", -400f}, {"MenuLoad.endx", 400f},
		{"TickMove.maxval", 100f},
		{"minimapcontroller.showDis", 2000f},
		{"UIship.waypos", new[] { new Vector3(200f, -100f, 0f), new Vector3(400f, -100f, 0f) }},	// the ship's route
		{"Joystick.gravityCurve", AnimationCurve.Linear(-1f, -1f, 1f, 1f)},	// tilt: the phone's tilt to the stick
	};

	// Containers: the fields whose objects sit inside another field's widget (element by element for two
	// arrays, or "field@i" in element i), so that the container's alpha or activity hides them;
	// "0 " first: the container starts at alpha 0.
	static readonly Dictionary<string, string> Inside = new Dictionary<string, string> {
		{"GarageUI.confirmwi", "0 okbtn closebtn spendflag spendnumlabel confirmani"},
		{"GarageUI.buywi", "buybtn buyflag lockflag buybtnflag buynumlabel"}, {"GarageUI.upgradewi", "upgradebtn"},
		{"GarageUI.hotsalewi", "hotsalebtn"}, {"GarageUI.lastwi", "lastbtn"}, {"GarageUI.nextwi", "nextbtn"},
		{"BattleUI.confirmwi", "0 buybtn closebtn reqlabel spendnumlabel confirmani"},
		{"BattleUI.lastwi", "lastbtn"}, {"BattleUI.nextwi", "nextbtn"},
		{"BattleUI.starwis", "starlabels"}, {"BattleUI.requirewi", "requirelabel"},
		{"ChallengeUI.lastwi", "lastbtn"}, {"ChallengeUI.nextwi", "nextbtn"}, {"MainUI.moregamebtn", "moregamehint"},
		{"Challenge_item.area1wi", "picbtn helpbtn forlockwi forchancewi forhint"},
		{"Challenge_item.area2wi", "modebtn closebtn backhint"}, {"Challenge_item.modebtn", "lockwi unlockwi"},
		{"Challenge_item.lockwi", "locklabel"}, {"Challenge_item.unlockwi", "energylabel"},
		{"Challenge_item.forlockwi", "forlockinfo"}, {"Challenge_item.forchancewi", "timelabel numlabel"},
		{"Achi_item.notfinishwi", "rewardflag rewardlabel claimsp claimbtn finishsp"},
		{"Achi_item.finishwi", "completeanima"}, {"level_item_ui.starobj", "startrueflag"},
		{"RewardUI.itemobj", "boxui@0 achiui@1 dailyui@2"}, {"UpgradeUI.itemobj", "weaponitem"},
		{"WeaponItem.itemobj", "namelabel levellabel valuelabel nextlabel pricelabel upgradebtn equipbtn equipflag"},
		{"ResultUI_level_win.ratewi", "0 rateyesbtn rateclosebtn scaleanima"},
		{"OpenBoxUI.GetRewardwi", "0 backbgbtn backflag itemwi"},
		{"ResultUI_level_win.getobj", "getpiece"}, {"ResultUI_level_win.fixobj", "explabel@0 moneylabel@1"},
		{"StartUI.getobj", "getpieceitem"}, {"Chall_infoUI.pieceobj", "pieceitem"},
		{"ChargeUI.chargeitemobj", "moneyitems@0 diamonditems@1 energyitems@2 energylabel@2 timelabel@2 scrollsp@2 item3wi@2"},
		{"ChargeUI.item3wi", "limittimesflag spendlimitlabel"},
		{"ResultUITDM.pieceobj", "pieceitem"}, {"ResultUITDM.diamondobj", "diamondlabel"},
		{"ResultUIDTB.pieceobj", "pieceitem"}, {"ResultUIDTB.diamondobj", "diamondlabel"},
		{"ResultUIFFA.pieceobj", "pieceitem"}, {"ResultUIFFA.diamondobj", "diamondlabel"},
		{"ResultUISur.pieceobj", "pieceitem"}, {"ResultUISur.diamondobj", "diamondlabel"},
	};

	// Widgets and engine parts keep state only: their fields are not filled.
	static readonly HashSet<string> Leaves = new HashSet<string> {
		"UIWidget", "UILabel", "UISprite", "UITexture", "UIPanel", "UIEventListener", "UICamera", "UIScrollBar",
		"UISlider", "UIScrollView", "UIAnchor", "UITweener", "TweenPosition", "TweenAlpha", "TweenScale",
		"TweenRotation", "UIRect", "UIProgressBar",
	};

	// The scene's screens: a field of one of these types gets this object.
	public readonly Dictionary<Type, Component> Screens = new Dictionary<Type, Component>();
	readonly HashSet<Component> filled = new HashSet<Component>();
	// Game types that have many instances (array elements, or listed here).
	static HashSet<Type> many;
	static readonly Type[] Many = { typeof(SaleUI), typeof(TickMove) };

	// Run after a script's fields were filled: the few things the generic rule can't know.
	public Action<SceneBuilder, Component> After;
	// Run before: may set fields that the generic rule then leaves alone.
	public Action<SceneBuilder, Component> Before;

	public static bool IsOwn(Type t)
	{
		for (Type b = t; b != null && b != typeof(MonoBehaviour); b = b.BaseType)
			if (b.Namespace == "UnityEngine" || Leaves.Contains(b.Name)) return false;
		return typeof(Component).IsAssignableFrom(t);
	}

	static bool IsSceneType(Type t)
	{
		return t == typeof(GameObject) || typeof(Component).IsAssignableFrom(t);
	}

	static Type ElementType(Type t)
	{
		if (t.IsArray) return t.GetElementType();
		if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return t.GetGenericArguments()[0];
		return null;
	}

	static bool IsMany(Type t)
	{
		if (many == null) {
			many = new HashSet<Type>(Many);
			foreach (Type o in typeof(MenuUIController).Assembly.GetTypes())
				foreach (FieldInfo f in o.GetFields(BindingFlags.Public | BindingFlags.Instance)) {
					Type e = ElementType(f.FieldType);
					if (e != null) many.Add(e);
				}
		}
		return many.Contains(t);
	}

	public static GameObject Child(Transform parent, string name, bool active = true)
	{
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.parent = parent;
		if (!active) go.SetActive(false);
		return go;
	}

	// A screen: its own object under parent, registered so that every field of its type gets it.
	public Component Screen(Type t, Transform parent, string name, bool active = false)
	{
		GameObject go = Child(parent, name, active);
		Component c = go.AddComponent(t);
		if (!IsMany(t)) Screens[t] = c;
		return c;
	}

	// Marks c as done: its fields are set by hand.
	public void Skip(Component c)
	{
		filled.Add(c);
	}

	// Fills every screen not filled yet.
	public void FillScreens()
	{
		foreach (Component c in new List<Component>(Screens.Values))
			Fill(c);
	}

	public T Screen<T>(Transform parent, string name, bool active = false) where T : Component
	{
		return (T)Screen(typeof(T), parent, name, active);
	}

	// Adds a script to go and fills it.
	public T Add<T>(GameObject go) where T : Component
	{
		T c = (T)go.AddComponent(typeof(T));
		Fill(c);
		return c;
	}

	public static IEnumerable<FieldInfo> Fields(Type t)
	{
		foreach (FieldInfo f in t.GetFields(BindingFlags.Public | BindingFlags.Instance)) {
			if (f.IsInitOnly || f.IsNotSerialized) continue;
			if (typeof(Component).IsAssignableFrom(f.DeclaringType) && !IsOwn(f.DeclaringType)) continue;
			yield return f;
		}
	}

	// Fills every unset public field of a game script: scene objects by the rule, data by Unity's defaults.
	public void Fill(Component c)
	{
		if (!filled.Add(c)) return;
		if (Before != null) Before(this, c);
		foreach (FieldInfo f in Fields(c.GetType())) {
			string key = c.GetType().Name + "." + f.Name;
			object v;
			if (Values.TryGetValue(key, out v)) { f.SetValue(c, v); continue; }
			if (f.FieldType.IsValueType || f.GetValue(c) != null) continue;
			if (IsSceneType(f.FieldType) && f.IsDefined(typeof(HideInInspector), false)) continue;
			f.SetValue(c, Make(f.FieldType, f.Name, key, c.transform));
		}
		Nest(c);
		if (After != null) After(this, c);
	}

	// Moves the contents of c's containers inside them (Inside).
	void Nest(Component c)
	{
		Type t = c.GetType();
		foreach (KeyValuePair<string, string> n in Inside) {
			if (!n.Key.StartsWith(t.Name + ".", StringComparison.Ordinal)) continue;
			object box = t.GetField(n.Key.Substring(t.Name.Length + 1)).GetValue(c);
			foreach (string name in n.Value.Split(' ')) {
				if (name == "0") { foreach (Component w in Parts(box)) ((UIWidget)w).alpha = 0; continue; }
				string[] at = name.Split('@');
				List<Component> boxes = Parts(box), parts = Parts(t.GetField(at[0]).GetValue(c));
				for (int i = 0; i < parts.Count; i++)
					parts[i].transform.parent = boxes[at.Length > 1 ? int.Parse(at[1]) : boxes.Count == parts.Count ? i : 0].transform;
			}
		}
	}

	static List<Component> Parts(object v)
	{
		List<Component> l = new List<Component>();
		if (v is GameObject) l.Add(((GameObject)v).transform);
		else if (v is Component) l.Add((Component)v);
		else if (v is IList) foreach (object o in (IList)v) l.AddRange(Parts(o));
		return l;
	}

	// A value for a field of type t named name on an object under parent.
	public object Make(Type t, string name, string key, Transform parent)
	{
		if (t == typeof(string)) return "";
		if (t == typeof(GameObject)) return Child(parent, name);
		if (t == typeof(Transform)) return Child(parent, name).transform;
		if (typeof(Component).IsAssignableFrom(t)) {
			Component s;
			if (Screens.TryGetValue(t, out s)) return s;
			if (t.IsAbstract) return null;
			Component c = Child(parent, name).AddComponent(t);
			if (c is UIEventListener) {
				// a button: its picture, named as the field, and its caption
				c.gameObject.AddComponent(typeof(UISprite));
				Child(c.transform, "Label").AddComponent(typeof(UILabel));
			}
			UISprite sp = c.GetComponent<UISprite>();
			if (sp != null) sp.spriteName = name;	// the atlas picture the scene would name
			if (IsOwn(t)) {
				if (!IsMany(t)) Screens[t] = c;
				Fill(c);
			}
			return c;
		}
		Type e = ElementType(t);
		if (e != null) {
			string spec;
			if (key == null || !Sizes.TryGetValue(key, out spec) && !Sizes.TryGetValue(key.Split('.')[0] + ".*", out spec))
				spec = IsSceneType(e) ? "3" : "0";
			string[] names = Names(spec, name);
			IList list = t.IsArray ? (IList)Array.CreateInstance(e, names.Length) : (IList)Activator.CreateInstance(t);
			for (int i = 0; i < names.Length; i++) {
				object o = IsSceneType(e) ? Make(e, names[i], null, parent) : Data(e, names[i], parent);
				if (t.IsArray) list[i] = o; else list.Add(o);
			}
			return list;
		}
		return Data(t, name, parent);
	}

	static string[] Names(string spec, string field)
	{
		string[] w = spec.Split(' ');
		int n;
		if (!int.TryParse(w[0], out n)) return w;
		string[] names = new string[n];
		for (int i = 0; i < n; i++)
			names[i] = w.Length > 1 ? string.Format(w[1], i, i + 1) : field + i;
		return names;
	}

	// Serialized plain data as Unity creates it: classes new, their strings "" and arrays empty; a class
	// that holds scene objects (a table row) gets an object of its own, named name, for them.
	object Data(Type t, string name, Transform parent)
	{
		if (t.IsValueType) return Activator.CreateInstance(t);
		if (t == typeof(string)) return "";
		if (t.IsAbstract || typeof(UnityEngine.Object).IsAssignableFrom(t) || t.GetConstructor(Type.EmptyTypes) == null) return null;
		if (!t.IsSerializable && t.Namespace != "UnityEngine" && ElementType(t) == null) return null;
		object o = Activator.CreateInstance(t);
		if (ElementType(t) != null) return o;
		Transform row = null;
		foreach (FieldInfo f in Fields(t)) {
			if (f.FieldType.IsValueType || f.GetValue(o) != null || f.FieldType == t) continue;
			if (IsSceneType(f.FieldType) || ElementType(f.FieldType) != null && IsSceneType(ElementType(f.FieldType))) {
				if (row == null) row = Child(parent, name).transform;
				f.SetValue(o, Make(f.FieldType, f.Name, null, row));
			} else
				f.SetValue(o, f.FieldType.IsArray ? Array.CreateInstance(f.FieldType.GetElementType(), 0) : Data(f.FieldType, f.Name, parent));
		}
		return o;
	}

	// Makes the path a/b/c under t (missing parts created) and returns its end.
	public static Transform Path(Transform t, string path)
	{
		foreach (string part in path.Split('/')) {
			Transform c = t.Find(part);
			t = c != null ? c : Child(t, part).transform;
		}
		return t;
	}

	// Paths the scripts look up with transform.Find, each ending in a label: "a/b/{c,d}/e" style.
	public static void Labels(Component c, string paths)
	{
		foreach (string p in Expand(paths))
			Child(Path(c.transform, p), "Label").AddComponent(typeof(UILabel));
	}

	static IEnumerable<string> Expand(string s)
	{
		int open = s.IndexOf('{');
		if (open < 0) { yield return s; yield break; }
		int depth = 0, close = open;
		for (; close < s.Length; close++) {
			if (s[close] == '{') depth++;
			else if (s[close] == '}' && --depth == 0) break;
		}
		List<string> parts = new List<string>();
		int start = open + 1; depth = 0;
		for (int i = open + 1; i < close; i++) {
			if (s[i] == '{') depth++; else if (s[i] == '}') depth--;
			else if (s[i] == ',' && depth == 0) { parts.Add(s.Substring(start, i - start)); start = i + 1; }
		}
		parts.Add(s.Substring(start, close - start));
		foreach (string p in parts)
			foreach (string rest in Expand(s.Substring(0, open) + p + s.Substring(close + 1)))
				yield return rest;
	}
}
