// 武器・魔装武器・魔石のデータ
public static class ItemData {
	public static string[] WeponNameJp = { "ブラッドソード" };
	public static string[] WeponNameEn = { "Blood Sword" };
	public static string[] MagicItemNameJp = { "血の魔導書" };
	public static string[] MagicItemNameEn = { "Blood Grimoire" };

	//0 基本攻撃力, 1 レベルごとの攻撃力, 2 最大レベル
	public static int[,] WeaponDatas = { { 20, 8, 10 } };
	public static int[,] MagicItemDatas = { { 20, 8, 10 } };

	//魔石の種類（MaterialAtlasの番号）
	public static string[] MaterialNameJp = { "牙", "骨", "血晶", "魔石", "羽根", "鱗", "角", "呪布" };
}
