// Stand-in for the GUI animation package: only its namespace GUIAnimator, which FloorBuilder imports and does not use.
namespace GUIAnimator
{
	public static class GUIAnimatorPackage { }
}
