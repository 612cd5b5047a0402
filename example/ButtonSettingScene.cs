using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The button-layout scene: the five battle buttons at their default places (a press picks one, a
/// release lets it go), the end and reset buttons and the question.
/// </summary>
public static class ButtonSettingScene
{
	public static void Build()
	{
		ButtonSetting bs = Kit.Add<ButtonSetting>("ButtonSetting");
		bs.soundController = Kit.Fill(Kit.Add<SoundController>("SoundController"), ("clip", 80));
		bs.Button = new GameObject[5];
		for (int i = 0; i < 5; i++)
		{
			bs.Button[i] = Kit.Button(Kit.Obj("Button" + i), bs, "SetButton", i).gameObject;
			Kit.Button(bs.Button[i], bs, "EndSetButton");
			bs.Button[i].transform.position = new Vector3(-300 + i * 150, -200, 0);
		}
		Kit.Button(Kit.Obj("EndButton"), bs, "EndSetting");
		Kit.Button(Kit.Obj("ResetButton"), bs, "ResetSetting");
		bs.yesNoWindow = Kit.Obj("yesNoWindow", null, false);
		bs.yesNowindowText = Kit.Add<Text>("yesNowindowText", bs.yesNoWindow);
		Kit.Button(Kit.Obj("YesButton", bs.yesNoWindow), bs, "YesButton");
		Kit.Button(Kit.Obj("NoButton", bs.yesNoWindow), bs, "NoButton");
		bs.backFeed = Kit.Obj("backFeed", null, false);
	}
}
