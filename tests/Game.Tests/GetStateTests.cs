/*
 * Calls GetState's calculations directly, without a scene, and checks the numbers they derive from
 * PlayerPrefs and GlobalParam.abirty. NewSave resets the host, points PlayerPrefs at a fresh
 * temporary file and zeroes the ability array. That array is static, so without the reset it would
 * carry values from one test into the next. Each test then sets keys one at a time and checks how
 * costs, attack, damage, blood points and equipped material abilities respond.
 */
using System.IO;
using UnityEngine;
using UnityHost;
using Xunit;

/// <summary>
/// The rules in GetState that the Home windows and the enemies rest on.
/// </summary>
public class GetStateTests
{
	static void NewSave()
	{
		Host.Reset();
		Host.UsePrefsFile(Path.GetTempFileName());
		System.Array.Clear(GlobalParam.abirty, 0, GlobalParam.abirty.Length);
	}

	[Fact]
	public void LevelUpCostsRiseWithLevelAndSlotsWithTheAltar()
	{
		NewSave();
		Assert.Equal(100, GetState.GetNeedLevelUpSoul());
		PlayerPrefs.SetInt("WeaponLevel", 4);
		PlayerPrefs.SetInt("MagicItemIDLevel", 2);
		// Both costs fit (level + 1) × 100: WeaponLevel 4 gives 500 and MagicItemIDLevel 2 gives
		// 300.
		Assert.Equal(500, GetState.GetNeedLevelUpSoul());
		Assert.Equal(300, GetState.GetNeedMagicLevelUpSoul());
		// blood-altar bonus 3: base 10, +10 a level
		Assert.Equal(10, GetState.NeedDemonPower(3));
		PlayerPrefs.SetInt("DemonPower3", 2);
		Assert.Equal(30, GetState.NeedDemonPower(3));
		// the ability question costs more after each ability
		Assert.Equal(200, GetState.GetNeedGatyaSoul());
		PlayerPrefs.SetInt("GatyaCount", 3);
		// The numbers fit 200 + 100 per ability obtained: 200 + 3 × 100 = 500.
		Assert.Equal(500, GetState.GetNeedGatyaSoul());
		// material slots: bonus 0 level + 1
		Assert.Equal(1, GetState.GetMaterialEpuipeNum());
		PlayerPrefs.SetInt("DemonPower0", 4);
		Assert.Equal(5, GetState.GetMaterialEpuipeNum());
	}

	[Fact]
	public void AttackAddsLevelAndBloodAltarBonus()
	{
		NewSave();
		Assert.Equal(20, GetState.GetWeaponATK(0, 0));
		Assert.Equal(44, GetState.GetWeaponATK(3, 0));
		// Level 3 adds 24 to the base 20, and blood-altar bonus 2 adds 10 more. Bonus 3 over bonus
		// 0 is worth 15, which fits 5 per bonus level.
		Assert.Equal(54, GetState.GetWeaponATK(3, 2));
		Assert.Equal(41, GetState.GetMagicATK(2, 1));
		Assert.Equal(15, GetState.GetWeaponDemonPowerBunas(3) - GetState.GetWeaponDemonPowerBunas(0));
	}

	[Fact]
	public void MeleeDamageFallsWithDistanceSkillDamageScales()
	{
		NewSave();
		Assert.Equal(20, GetState.GetDamage(0f, false, -1));
		// The cases fit a factor of 1 − distance that never drops below 0.4. So 0.25 gives 20 ×
		// 0.75 = 15, and both 0.9 and 3 give 20 × 0.4 = 8.
		Assert.Equal(15, GetState.GetDamage(0.25f, false, -1));
		// far hits keep 0.4 of the attack
		Assert.Equal(8, GetState.GetDamage(0.9f, false, -1));
		Assert.Equal(8, GetState.GetDamage(3f, false, -1));
		// ability 0: attack +50 %
		GlobalParam.abirty[0] = 50;
		// With ability 0 at 50, the attack is 20 × 1.5 = 30, and distance 0.5 halves it to 15.
		Assert.Equal(15, GetState.GetDamage(0.5f, false, -1));
		// skill: magic attack (level 1: 28) times the skill's rate
		PlayerPrefs.SetInt("MagicItemIDLevel", 1);
		GlobalParam.abirty[0] = 0;
		// 42 = 28 × 1.5, with 28 being the level-1 magic attack.
		Assert.Equal(42, GetState.GetDamage(1.5f, true, 0));
	}

	[Fact]
	public void BloodPointsNeedAClearAndGrowWithBonus8()
	{
		NewSave();
		Assert.Equal(0, GetState.GetDemonPoint());
		PlayerPrefs.SetInt("LastClearStage", 1);
		PlayerPrefs.SetInt("LastClearStageArea", 3);
		// A recorded stage and area still give 0 while LastClearTime is unset.
		Assert.Equal(0, GetState.GetDemonPoint());
		PlayerPrefs.SetFloat("LastClearTime", 245.5f);
		// 2*4*10 + (600-245)/20
		Assert.Equal(97, GetState.GetDemonPoint());
		PlayerPrefs.SetInt("DemonPower8", 2);
		// DemonPower8 at 2 raises 97 to 116, which fits 97 × 1.2 = 116.4 cut to a whole number.
		Assert.Equal(116, GetState.GetDemonPoint());
	}

	[Fact]
	public void EquippedMaterialsInOpenSlotsSumTheirAbilities()
	{
		NewSave();
		GetState.GameDataInstance();
		PlayerPrefs.SetInt("HaveSoul", 777);
		// AddMaterial returns the index each material is stored at, 0, 1 and 2 in order.
		Assert.Equal(0, GetState.AddMaterial(new int[] { 2, 0, 7, 0, 1, 0, 0, 3 }));
		Assert.Equal(1, GetState.AddMaterial(new int[] { 5, 13, 4, 0, 3, 0, 0, 6 }));
		Assert.Equal(2, GetState.AddMaterial(new int[] { 1, 0, 5, 0, 0, 0, 0, 1 }));
		Assert.Equal(3, GetState.GetMaterialNum());
		Assert.Equal(new int[] { 5, 13, 4, 0, 3, 0, 0, 6 }, GetState.MaterialIndexData(1));
		PlayerPrefs.SetInt("EpuipeMaterial_0", 1);
		PlayerPrefs.SetInt("EpuipeMaterial_1", 0);
		PlayerPrefs.SetInt("EpuipeMaterial_2", 2);
		// one slot open: only material 1 counts
		GetState.GetPlayerStatsu();
		Assert.Equal(777, GlobalParam.haveSoul);
		// The cases fit a material's second number being the ability index and its third the
		// amount. Material 1 gives ability 13 +4, and materials 0 and 2 give ability 0 +7 and +5.
		Assert.Equal(4, GlobalParam.abirty[13]);
		Assert.Equal(0, GlobalParam.abirty[0]);
		// three slots open: the two attack materials add up, an emptied slot adds nothing
		PlayerPrefs.SetInt("DemonPower0", 2);
		GetState.GetPlayerStatsu();
		Assert.Equal(12, GlobalParam.abirty[0]);
		PlayerPrefs.SetInt("EpuipeMaterial_1", -1);
		GetState.GetPlayerStatsu();
		Assert.Equal(5, GlobalParam.abirty[0]);
		Assert.Equal(4, GlobalParam.abirty[13]);
	}
}
