// 効果音の番号
public static class SoundData {
	/// <summary>
	/// These index into SoundController.clip; some callers pass bare numbers such as 2.
	/// </summary>
	public const int ClickSound = 0;
	public const int LvupSound = 7;
}
