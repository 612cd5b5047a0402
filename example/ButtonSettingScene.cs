using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The button-layout scene: the five battle buttons at their default places and the question.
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
			bs.Button[i] = Kit.Add<Button>("Button" + i).gameObject;
			bs.Button[i].transform.position = new Vector3(-300 + i * 150, -200, 0);
		}
		bs.yesNoWindow = Kit.Obj("yesNoWindow", null, false);
		bs.yesNowindowText = Kit.Add<Text>("yesNowindowText", bs.yesNoWindow);
		bs.backFeed = Kit.Obj("backFeed", null, false);
	}
}
