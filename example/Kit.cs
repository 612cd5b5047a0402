using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using UnityHost;

/// <summary>
/// Small helpers for the scene builders: plain objects, the UI fields an inspector would hold and wired buttons.
/// </summary>
public static class Kit
{
	static readonly Type[] plain = { typeof(GameObject), typeof(Transform), typeof(Text), typeof(Image), typeof(Button), typeof(Slider), typeof(SpriteRenderer), typeof(Animator), typeof(AudioSource), typeof(Rigidbody2D), typeof(Sprite), typeof(AudioClip) };

	public static GameObject Obj(string name, GameObject parent = null, bool active = true)
	{
		GameObject obj = new GameObject(name);
		if (parent != null) obj.transform.parent = parent.transform;
		obj.SetActive(active);
		return obj;
	}

	public static T Add<T>(string name, GameObject parent = null, bool active = true) where T : Component
	{
		return Obj(name, parent, active).AddComponent<T>();
	}

	/// <summary>
	/// Makes obj a button (with an image, if it has no graphic) and adds the call of target's method,
	/// with its fixed argument if any, to the button's On Click, as the editor wires it.
	/// </summary>
	public static Button Button(GameObject obj, MonoBehaviour target, string method, object arg = null)
	{
		Button b = obj.GetComponent<Button>();
		if (b == null)
		{
			if (obj.GetComponent<Graphic>() == null) obj.AddComponent<Image>();
			b = obj.AddComponent<Button>();
		}
		Host.Wire(b, target, method, arg);
		return b;
	}

	/// <summary>
	/// Fills each empty public field of the plain UI and art types with a new child (or a blank
	/// asset); arrays get the length given by name, e.g. ("text", 5), else they are left empty.
	/// </summary>
	public static T Fill<T>(T comp, params (string name, int length)[] lengths) where T : Component
	{
		foreach (FieldInfo f in comp.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
		{
			Type type = f.FieldType.IsArray ? f.FieldType.GetElementType() : f.FieldType;
			if (Array.IndexOf(plain, type) < 0 || f.GetValue(comp) is object v && !(v is UnityEngine.Object o && o == null) && !(v is Array a0 && a0.Length == 0)) continue;
			if (!f.FieldType.IsArray)
			{
				f.SetValue(comp, Make(type, f.Name, comp.gameObject));
				continue;
			}
			int n = 0;
			foreach (var l in lengths) if (l.name == f.Name) n = l.length;
			Array arr = Array.CreateInstance(type, n);
			for (int i = 0; i < n; i++) arr.SetValue(Make(type, f.Name + i, comp.gameObject), i);
			f.SetValue(comp, arr);
		}
		return comp;
	}

	static object Make(Type type, string name, GameObject parent)
	{
		if (type == typeof(Sprite)) return new Sprite { name = name };
		if (type == typeof(AudioClip)) return new AudioClip { name = name };
		GameObject obj = Obj(name, parent);
		if (type == typeof(GameObject)) return obj;
		if (type == typeof(Transform)) return obj.transform;
		if (type == typeof(Button)) obj.AddComponent<Image>();
		return obj.AddComponent(type);
	}

	/// <summary>
	/// The scene's SettingManerger (tag "Setting") with its sound, stone atlas and ads.
	/// </summary>
	public static SettingManerger Setting()
	{
		SettingManerger setting = Add<SettingManerger>("Setting");
		setting.gameObject.tag = "Setting";
		setting.soundController = Fill(Add<SoundController>("Sound"), ("clip", 80));
		setting.MaterialAtlas = Add<Atlas>("MaterialAtlas");
		setting.MaterialAtlas.sprite = Sprites(ItemData.MaterialNameJp.Length);
		setting.aDController = Add<ADController>("AD");
		setting.aDController.setting = setting;
		setting.aDController.unityAdsButton = setting.aDController.gameObject.AddComponent<UnityAdsButton>();
		return setting;
	}

	public static Text T(string name, GameObject parent, string text = "", bool active = true)
	{
		Text t = Add<Text>(name, parent, active);
		t.text = text;
		return t;
	}

	/// <summary>
	/// The dungeon window with its five plates (Home and Main share it); its close button calls closer's close.
	/// </summary>
	public static DungeonControoler DungeonWindow(SettingManerger setting, GameObject canvas, MonoBehaviour closer, string close)
	{
		DungeonControoler dc = Add<DungeonControoler>("DungeonWindow", canvas, false);
		dc.setting = setting;
		dc.clearTimeObj = Obj("ClearTime", dc.gameObject, false);
		dc.clearTimeText = T("Text", dc.clearTimeObj);
		dc.totalClearTimeObj = Obj("TotalClearTime", dc.gameObject, false);
		dc.totalClearTimeText = T("Text", dc.totalClearTimeObj);
		dc.plate = new DungeonPlate[5];
		for (int i = 0; i < 5; i++)
		{
			DungeonPlate p = dc.plate[i] = Add<DungeonPlate>("DungeonPlate" + i, dc.gameObject, false);
			p.button = Button(Obj("Button", p.gameObject), p, "GameStartButton");
			p.buttonImage = p.button.GetComponent<Image>();
			p.textObj = new GameObject[4];
			for (int j = 0; j < 4; j++) p.textObj[j] = Obj("Obj" + j, p.gameObject);
			// 0 name, 1 number, 2 best time, 3 rewards, 4 what opens it
			p.text = new[] { T("Name", p.gameObject), T("Num", p.gameObject), T("Best", p.textObj[1]), T("Reward", p.textObj[2]), T("Order", p.textObj[0]) };
			T("Go", p.textObj[3], "挑戦できます");
		}
		Button(Obj("CloseButton", dc.gameObject), closer, close);
		return dc;
	}

	/// <summary>
	/// The yes/no question and the tutorial window, each over all drawn before it; returns the question.
	/// </summary>
	public static YesNoButtonControoler Dialogs(SettingManerger setting, GameObject canvas)
	{
		YesNoButtonControoler yn = setting.yesNoButtonControoler = Add<YesNoButtonControoler>("YesNo", canvas);
		yn.setting = setting;
		yn.window = Obj("Window", yn.gameObject, false);
		yn.text = T("Text", yn.window);
		Button(Obj("YesButton", yn.window), yn, "YesButton");
		Button(Obj("NoButton", yn.window), yn, "NoButton");
		Host.Cover(yn.window);
		TyutorealControoler tc = setting.tyutorealControoler = Add<TyutorealControoler>("Tyutoreal", canvas);
		tc.setting = setting;
		tc.window = Obj("Window", tc.gameObject, false);
		tc.text = T("Text", tc.window);
		Button(Obj("CloseButton", tc.window), tc, "CloseButton");
		Host.Cover(tc.window);
		return yn;
	}

	public static Sprite[] Sprites(int n)
	{
		Sprite[] s = new Sprite[n];
		for (int i = 0; i < n; i++) s[i] = new Sprite { name = "sprite" + i };
		return s;
	}
}
