using UnityEngine;

/// <summary>
/// The demo character standing on a ground collider.
/// </summary>
public static class BarbarianScene
{
	public static void Build()
	{
		GameObject ground = Kit.Obj("Ground");
		ground.transform.position = new Vector3(0, -0.5f, 0);
		ground.AddComponent<BoxCollider2D>().size = new Vector2(20, 1);
		barbarianScript barbarian = Kit.Add<barbarianScript>("barbarian");
		barbarian.transform.position = new Vector3(0, 0.02f, 0);
		barbarian.gameObject.AddComponent<Animator>();
		barbarian.gameObject.AddComponent<Rigidbody2D>();
		// Its box reaches just below its feet, so its own ground ray starts inside it.
		BoxCollider2D box = barbarian.gameObject.AddComponent<BoxCollider2D>();
		box.size = new Vector2(0.5f, 1);
		box.offset = new Vector2(0, 0.48f);
	}
}
