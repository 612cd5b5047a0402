// 魔石の効果の説明文
public static class AbirtyText {
	//id 7,8,9,11,15 はどの魔石にも付かない
	static string[] texts = {
		"攻撃力 +{0}%", "被ノックバック -{0}%", "ノックバック -{0}%", "空中攻撃ダメージ +{0}%",
		"カウンター確率 +{0}%", "反射弾ダメージ +{0}%", "クリティカル率 +{0}%", "", "", "",
		"アビリティダメージ +{0}%", "", "凍結確率 +{0}%", "炎上確率 +{0}%", "ボスへのダメージ +{0}%", "",
		"パリィダメージ +{0}%"
	};

	/// <summary>
	/// Puts the value into the effect's text. Id 6 is kept in tenths of a percent, so a stored 100
	/// shows as 10%.
	/// </summary>
	public static string BuildAbirtyText (int id, int value) {
		//クリティカル率は千分率
		if (id == 6) {
			return string.Format (texts [id], value / 10f);
		}
		// Ids with an empty entry give an empty string whatever the value.
		return string.Format (texts [id], value);
	}
}
