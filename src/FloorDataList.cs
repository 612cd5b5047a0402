// 床の種類（難易度段階）と並べ替え用の乱数
public class FloorDataList {
	public int floorID;
	/// <summary>
	/// Key drawn at random. Sorting with CompareReartyAsc uses it alone, so the floors end up in a
	/// random order.
	/// </summary>
	public int randomKey;

	public FloorDataList (int floorID, int randomKey) {
		this.floorID = floorID;
		this.randomKey = randomKey;
	}

	//乱数の小さい順
	public static int CompareReartyAsc (FloorDataList a, FloorDataList b) {
		// Equal keys compare as 0, so their order after a sort is not fixed.
		return a.randomKey.CompareTo (b.randomKey);
	}
}
