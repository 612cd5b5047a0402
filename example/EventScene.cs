/*
 * Builds the story scene's objects and hands them to an OpningControoler: three tweened labels
 * under the scene and character holders, the ending window and skip button wired to its handlers,
 * the two characters, fades and a BGM object. Most objects start inactive, and the enemy's
 * Animator starts disabled.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using UnityHost;

/// <summary>
/// The Event scene: the story's labels, the two characters, the ending window and the BGM prefab.
/// </summary>
public static class EventScene
{
	public static void Build()
	{
		OpningControoler op = Kit.Add<OpningControoler>("OpningControoler");
		op.gameObject.AddComponent<AudioSource>();
		op.seenObj = Kit.Obj("seenObj", null, false);
		op.charaText = new[] { Kit.Obj("charaText0", null, false), Kit.Obj("charaText1", null, false) };
		op.TextLabel = new[] { Label("TextLabel0", op.seenObj), Label("TextLabel1", op.charaText[0]), Label("TextLabel2", op.charaText[1]) };
		op.endingWindow = Kit.Obj("endingWindow", null, false);
		Kit.Add<Text>("endingText", op.endingWindow);
		Kit.Button(Kit.Obj("EndingButton", op.endingWindow), op, "EndingButton");
		op.skipButton = Kit.Button(Kit.Obj("skipButton", op.gameObject), op, "SkipButton").gameObject;
		op.enemySprite = Kit.Add<SpriteRenderer>("enemy");
		op.enemyAnime = op.enemySprite.gameObject.AddComponent<Animator>();
		op.enemyAnime.enabled = false;
		op.playerAnime = Kit.Add<Animator>("player");
		op.feed = Kit.Obj("feed", null, false);
		op.backFeed = Kit.Obj("backFeed", null, false);
		op.slashEff = Kit.Obj("slashEff", null, false);
		GameObject bgm = Host.Prefab("BGMObj");
		bgm.tag = "BGMObj";
		bgm.AddComponent<AudioSource>();
		bgm.AddComponent<AudioDontDestroy>();
		op.instanceBGMObj = bgm;
		// Fill runs last, so it only makes children for plain fields still empty; the audioClip
		// and BGM arrays get two elements each, named like audioClip0 and audioClip1.
		Kit.Fill(op, ("audioClip", 2), ("BGM", 2));
	}

	static Text Label(string name, GameObject parent)
	{
		Text text = Kit.Add<Text>(name, parent);
		text.gameObject.AddComponent<DOTweenAnimation>();
		return text;
	}
}
