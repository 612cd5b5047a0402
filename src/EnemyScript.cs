/*
 * Runs one 2D enemy. It scales its stats, gets an HP bar from the pool, moves by a table-driven
 * pattern, reacts to player attacks, skills and body contact, and handles its own death and
 * despawn. SetEnemyData copies per-enemy values from EnemyData.EnemyDatas and picks a row of
 * EnemyData.MoveData. DoChangeMoveType applies that row once, and DoMove replays its motion every
 * frame from Update; CheckoMove and GetNewMoveType decide when to move to another row. All damage
 * goes through HitDamage or FlameDamage, which lower HP, update the slider, spawn pooled effects
 * and call DoDead at zero. Timed states are bool fields cleared by Invoke callbacks.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;


/// <summary>
/// The code fetches an Animator, Rigidbody2D, SpriteRenderer and CapsuleCollider2D from this object
/// and uses them without null checks. It also dereferences setting and HPBarPoint freely.
/// </summary>
public class EnemyScript : MonoBehaviour
{

    /// <summary>
    /// Used directly as a row index into EnemyData.EnemyDatas in SetEnemyData, so it must hold a
    /// valid id before Start runs.
    /// </summary>
    public int enemyID = -1;

    /// <summary>
    /// Horizontal speed factor. SetEnemyData makes it negative from the table, and DoChangeMoveType
    /// rebuilds it from defaltSpeed for each row. Move kinds 5 and 6 replace it with the player's
    /// nowSpeed.
    /// </summary>
    private float speed;
    private float defaltSpeed;
    /// <summary>
    /// While true, Update skips DoMove, so the enemy holds still for the attack window that
    /// DoChangeMoveType schedules. OffAttackFlg and HitDamage clear it.
    /// </summary>
    private bool attackFlg;
    /// <summary>
    /// Ramp factor for move kinds 1 to 4 in DoMove. Only the HP-zero idle branch and FoolDown reset
    /// it to 0.
    /// </summary>
    private float addSpeeed;
    public SettingManerger setting;
    private Animator animator;
    private Rigidbody2D body2d;
    public Transform hpBar;
    private Slider hpBarSlider;
    private Transform _transForm;
    private float defaltY;
    /// <summary>
    /// Column 2 of the enemy row divided by 10. A value of zero or less turns off all knockback in
    /// HitDamage, and in HitAttack it rules out both enemy-hit branches, so the player is always
    /// the one hurt.
    /// </summary>
    private float HitBackKeisuu;
    /// <summary>
    /// Push applied to the player on contact, in hundredths of velocity, after the abirty[1]
    /// percent cut made in SetEnemyData.
    /// </summary>
    private int AttackBackKeisuuX;
    private int AttackBackKeisuuY;
    public Transform SpornPoint;

    public Transform HPBarPoint;

    public IsGroundCheker isGroundCheker;

    public GameObject enemyShotObj;

    public int HP;
    public int maxHP;    

    public bool deadFlg = false;
    /// <summary>
    /// True when the body started kinematic. HitDamage turns such bodies dynamic for knockback, and
    /// OffHitDamage turns them back.
    /// </summary>
    private bool kinematicFlg = false;

    /// <summary>
    /// Random size factor between 0.95 and 1.05. It also scales maxHP, speed and the shot height.
    /// </summary>
    private float enemyScal;
    /// <summary>
    /// Accumulates scaled time while fleamFlg is set. Each 0.5 s triggers one FlameDamage tick.
    /// </summary>
    private float AddFlameTime;

    public bool noDeadAnimationFlg;

    /// <summary>
    /// Stays false until the player comes close. Until then Update does nothing else.
    /// </summary>
    private bool isActive;

    private bool deadDoFlg = false;

    /// <summary>
    /// Set by HitDamage and cleared by OffHitDamage only after landing. While set, movement pauses
    /// unless column 0 of the enemy row is -1.
    /// </summary>
    private bool hitDamageFlg;

    private bool fleezeFlg;
    private bool fleamFlg;

    /// <summary>
    /// Set for 1 s when a player attack meets the enemy's live attack collider. It blocks contact
    /// damage to the player, zeroes horizontal motion in DoMove and boosts melee damage in
    /// HitDamage.
    /// </summary>
    private bool paryFlg = false;
    private bool deadMooveEnableFlg = false;
    private bool foolDownFlg = false;

    /// <summary>
    /// Row index into EnemyData.MoveData. Column 0 of the row picks the motion and column 1 the
    /// rule for switching rows.
    /// </summary>
    public int moveType;
    /// <summary>
    /// Time spent in rows whose switch rule is time-based. It is reset only when that rule fires.
    /// </summary>
    private float moveTypeChangeTime = 0;
    private float dakouMoveAddTime = 0;
    /// <summary>
    /// Halts DoMove entirely. It is set by StopPoint triggers and Box collisions.
    /// </summary>
    private bool stopFlg = false;
    /// <summary>
    /// Set for 0.5 s after this enemy damages the player. It suspends DoMove's velocity changes so
    /// the knockback set in HitAttack is not overwritten.
    /// </summary>
    private bool playerHitFlg = false;
    /// <summary>
    /// The sprite's starting flipX. DoChangeMoveType restores it before each row can flip it again.
    /// </summary>
    private bool defaltFlepFlg = false;
    public GameObject attackCollider;

    // Use this for initialization

    void Start()
    {
        // Read before SetEnemyData, which then scales it by enemyScal and fills HP from it.
        maxHP = GetState.GetEnemyHP(enemyID);
        SetEnemyData();

        // These adjustments run after SetEnemyData. Ids 7 and 51 therefore replace the random
        // scale with a fixed one, while their HP and speed still carry the random factor. Id 20
        // multiplies on top of the random scale.
        switch (enemyID)
        {
            case 7:
                transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
                break;
            case 15:
                attackCollider.GetComponent<BoxCollider2D>().offset = new Vector2(-0.08936976f, 0.2949481f);
                attackCollider.GetComponent<BoxCollider2D>().size = new Vector2(0.1510188f, 0.1746436f);
                break;
            case 17:
                GetComponent<CapsuleCollider2D>().offset = new Vector2(-0.004075241f, -0.02147016f);
                GetComponent<CapsuleCollider2D>().size = new Vector2(0.08380337f, 0.1170597f);
                break;
            case 19:
                GetComponent<CapsuleCollider2D>().offset = new Vector2(-0.008011937f, 0.1160702f);
                GetComponent<CapsuleCollider2D>().size = new Vector2(0.1421096f, 0.240693f);
                break;
            case 20:
                GetComponent<CapsuleCollider2D>().offset = new Vector2(-0.001608536f,0);
                GetComponent<CapsuleCollider2D>().size = new Vector2(0.09726712f, 0.16f);
                transform.localScale = new Vector3(transform.localScale.x * 1.2f, transform.localScale.y * 1.2f, transform.localScale.z * 1.2f);
                break;
            case 21:
                GetComponent<CapsuleCollider2D>().offset = new Vector2(0.007833317f, 0.01094167f);
                GetComponent<CapsuleCollider2D>().size = new Vector2(0.0796847f, 0.117235f);           
                break;
            case 29:
                // With no ground checker, OffHitDamage ends hit stun at once instead of waiting
                // for landing.
                isGroundCheker = null;
                break;
            case 51:
                transform.localScale = new Vector3(2, 2, 2);
                break;



        }

    }


    private void SetEnemyData()
    {
        gameObject.isStatic = false;
        enemyScal = Random.Range(0.95f,1.05f);
        transform.localScale = new Vector3(transform.localScale.x * enemyScal, transform.localScale.y * enemyScal, transform.localScale.z * enemyScal);
        animator = GetComponent<Animator>();
        body2d = GetComponent<Rigidbody2D>();
        _transForm = gameObject.transform;
        // The bar comes from the pool and sits under damageCanvas, not under the enemy. Every
        // removal path must hand it back with ObjDestroy3 and keep moving it to HPBarPoint each
        // frame.
        hpBar = setting.Pool.InstangeObj3(HPBarPoint.transform.localPosition, _transForm.rotation).transform;
        hpBar.parent = setting.damageCanvas.transform;
        hpBarSlider = hpBar.gameObject.GetComponent<Slider>();
        hpBar.position = HPBarPoint.position;

        // Example: table HP 100 with enemyScal 1.04 gives 104, with the int cast truncating any
        // fraction.
        maxHP = (int)(maxHP * enemyScal);
        hpBarSlider.maxValue = maxHP;
        HP = maxHP;
        hpBarSlider.value = HP;
        HitBackKeisuu = EnemyData.EnemyDatas[enemyID, 2] / 10f;
        // Example: column 3 of 200 with abirty[1] of 25 gives 200 - 50 = 150, which HitAttack
        // applies to the player as 1.5 velocity.
        AttackBackKeisuuX = (int)(EnemyData.EnemyDatas[enemyID, 3] - EnemyData.EnemyDatas[enemyID, 3] * GlobalParam.abirty[1] / 100f);
        AttackBackKeisuuY = (int)(EnemyData.EnemyDatas[enemyID, 4] - EnemyData.EnemyDatas[enemyID, 4] * GlobalParam.abirty[1] / 100f);
        defaltY = _transForm.position.y;

        // Column 8 is in tenths and is negated, so 15 becomes -1.5, a move toward negative x.
        speed = (float)EnemyData.EnemyDatas[enemyID, 8] / 10 * -1;
        // Larger enemies move slower. With -1.5 and enemyScal 1.05, -1.5 + (-1.5 × -0.05) =
        // -1.425; with 0.95 it becomes -1.575.
        speed = speed + speed *  (1 - enemyScal);
        defaltSpeed = speed;

        defaltFlepFlg = GetComponent<SpriteRenderer>().flipX;

        // A moveType left at 0 takes the enemy's default row from column 9. Any other value set on
        // the component is kept.
        if (moveType == 0)
        {
            moveType = EnemyData.EnemyDatas[enemyID, 9];
        }

        // Must come after animator, body2d, defaltSpeed and defaltFlepFlg are set, because
        // DoChangeMoveType uses all of them.
        DoChangeMoveType();

        if (body2d.bodyType == RigidbodyType2D.Kinematic)
        {
            kinematicFlg = true;
        }


    }


    void Update()
    {
        // Activates once the enemy is less than 3.4 units to the right of the player. An enemy
        // anywhere left of the player activates at once.
        if (!isActive)
        {
            if (_transForm.position.x - setting.playerScript._transForm.position.x < 3.4f)
            {
                isActive = true;
            }
            return;
        }

        // Above y -1.35 the full behaviour runs. Below it only the fall-out check and the HP bar
        // follow run, and that includes death setup.
        if (_transForm.position.y> -1.35f)
        {


            if (setting.playerScript.attackFlg == true)
            {
                body2d.WakeUp();
            }


            // DoDead only sets flags. The physical and visual death setup runs here once, guarded
            // by deadDoFlg.
            if (deadFlg)
            {
                if (deadDoFlg == false)
                {
                    // Without a death animation, the body is released to physics with no collider,
                    // no constraints and a vertically flipped sprite, so it drops out of the
                    // scene.
                    if (noDeadAnimationFlg)
                    {
                        GetComponent<CapsuleCollider2D>().enabled = false;
                        GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Dynamic;
                        GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.None;
                        GetComponent<SpriteRenderer>().flipY = !GetComponent<SpriteRenderer>().flipY;
                        animator.enabled = false;
                    }
                    else
                    {
                        if (!fleezeFlg)
                        {
                            animator.speed = 1;
                        }
                        animator.PlayInFixedTime("Dead");
                        gameObject.layer = LayerMask.NameToLayer("GroundCheker");
                    }

                    gameObject.isStatic = true;


                    deadDoFlg = true;
                    // A kinematic body would keep its horizontal velocity, so it is cleared here.
                    if (kinematicFlg)
                    {
                        body2d.velocity = new Vector2(0, body2d.velocity.y);
                    }




                }




            }
            else
            {
                // Enemies whose column 0 is -1 keep moving through hit stun and are exempt from
                // the despawn window below.
                if (!hitDamageFlg || EnemyData.EnemyDatas[enemyID, 0] == -1)
                {
                    if (!attackFlg)
                    {
                        if (HP != 0)
                        {

                            if (!fleezeFlg)
                            {
                                DoMove();

                                // Outside the window of 4.5 units right of the player to 2 units
                                // left of the player, the enemy is removed and its bar returned to
                                // the pool.
                                if (EnemyData.EnemyDatas[enemyID, 0] != -1)
                                {
                                    float enemyPos = _transForm.position.x - setting.playerScript._transForm.position.x;
                                    if (4.5f < enemyPos)
                                    {
                                        setting.Pool.ObjDestroy3(hpBar.gameObject);
                                        Destroy(gameObject);
                                        // Returning skips the bar update below, since the bar is
                                        // already back in the pool.
                                        return;
                                    }
                                    else if (-2f > enemyPos)
                                    {
                                        setting.Pool.ObjDestroy3(hpBar.gameObject);
                                        Destroy(gameObject);
                                        return;
                                    }


                                }

                            }




                        }
                        else
                        {
                            animator.PlayInFixedTime("Idol");
                            addSpeeed = 0;
                            body2d.velocity = new Vector2(0, body2d.velocity.y);
                        }
                    }

                }
                // The accumulator resets only when a tick fires, so leftover time carries into the
                // next burn.
                if (fleamFlg)
                {
                    AddFlameTime += Time.deltaTime;
                    if (AddFlameTime > 0.5f)
                    {
                        AddFlameTime = 0;
                        FlameDamage();
                    }

                }
                hpBar.position = HPBarPoint.position;

                

            }







        }
        else
        {
            if (!deadFlg)
            {

                // Between -1.5 and -1.35 only the bar follows. A dead enemy below the line is left
                // for DoDead's delayed Destroy.
                if (_transForm.position.y < -1.5f)
                {
                    setting.Pool.ObjDestroy3(hpBar.gameObject);
                    Destroy(gameObject);
                }
                else
                {
                    hpBar.position = HPBarPoint.position;
                }


            }
           
        }
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        if (deadFlg == false)

        {
            if (col.gameObject.tag == "playerAttack")
            {


                if (attackCollider != null)
                {
                    // A player hit that lands while the enemy's own attack collider is live deals
                    // no damage. It switches the attack off, cancels any pending DoNearAttack,
                    // holds paryFlg for 1 s and calls ShowParyEff.
                    if (attackCollider.active)
                    {
                        paryFlg = true;
                        CancelInvoke("OffParyFlg");
                        Invoke("OffParyFlg", 1.0f);
                        attackCollider.SetActive(false);
                        animator.SetBool("Pary", true);
                        ShowParyEff();
                        CancelInvoke("DoNearAttack");
                        animator.PlayInFixedTime("Hit");
                    }
                    else
                    {

                        // Push is the horizontal gap past column 12 (in hundredths), clamped at 0.
                        // Example: enemy x 5.3, player x 5.0 and column 12 of 10 give 0.3 - 0.1 =
                        // 0.2.
                        float hitbackAve = gameObject.transform.position.x - setting.playerObj.position.x - (EnemyData.EnemyDatas[enemyID, 12] / 100f);
                        if (hitbackAve < 0)
                        {
                            hitbackAve = 0;
                        }


                        // The same clamped distance serves as the damage factor and both push
                        // factors.
                        HitDamage(hitbackAve, hitbackAve, hitbackAve, false, false, -1);
                    }
                }
                else
                {

                    float hitbackAve = gameObject.transform.position.x - setting.playerObj.position.x - (EnemyData.EnemyDatas[enemyID, 12] / 100f);
                    if (hitbackAve < 0)
                    {
                        hitbackAve = 0;
                    }


                    HitDamage(hitbackAve, hitbackAve, hitbackAve, false, false, -1);
                }


                


            }

            else if (col.gameObject.tag == "PlayerSkill")
            {
                int[,] skillData = col.gameObject.GetComponent<SkillObj>().skillData;
                // Column 9 of the skill row picks a status effect: 1 for StartFreeze, 2 for
                // StartFream. Each is gated by a percent roll against column 14 of
                // PlayerData.SkillDatas for the skill id held in column 0.
                int skillIndex = col.gameObject.GetComponent<SkillObj>().skillIndex;

                //痺れ。状態異常
                if (skillData[skillIndex, 9] == 1 && Random.Range(0, 100) < (PlayerData.SkillDatas[skillData[skillIndex, 0], 14]))
                {
                  
                    StartFreeze();
                }
                else if (skillData[skillIndex, 9] == 2 && Random.Range(0, 100) < (PlayerData.SkillDatas[skillData[skillIndex, 0], 14]))
                {
                    StartFream();
                }

                //押し出し
                if (skillData[skillIndex, 3] == -1)
                {
                    // Column 3 of -1 pushes by the gap to the skill object, clamped at 0. The
                    // vertical push is column 13 in hundredths.
                    float hitbackAve = gameObject.transform.position.x - col.transform.position.x;
                    if (hitbackAve < 0)
                    {
                        hitbackAve = 0;
                    }
                    HitDamage(skillData[skillIndex, 2] / 100f, hitbackAve, skillData[skillIndex,13] / 100f, false, true, skillData[skillIndex, 0]);
                }
                else if(skillData[skillIndex, 3] < -1)
                {
                    // Values below -1 scale the distance as a percentage: -150 pushes by 1.5 times
                    // the distance. An enemy behind the skill object is clamped to 0.
                    float hitbackAve = ((gameObject.transform.position.x - col.transform.position.x) * -skillData[skillIndex, 3] / 100);
                    if (hitbackAve < 0)
                    {
                        hitbackAve = 0;
                    }
                    HitDamage(skillData[skillIndex, 2] / 100f, hitbackAve, hitbackAve, false, true, skillData[skillIndex, 0]);
                }
                else
                {
                    // Any other column 3 value is a fixed horizontal push in hundredths, and
                    // column 2 gives the damage factor.
                    HitDamage(skillData[skillIndex, 2] / 100f, skillData[skillIndex, 3] / 100f, skillData[skillIndex,13]/100f, false, true, skillData[skillIndex, 0]);
                }

                
            }
            else if (col.gameObject.tag == "Player")
            {
                // Contact is settled 0.01 s later in CheckPlayerHit, which rechecks paryFlg and
                // deadFlg. A deflection or death in between therefore cancels it.
                if (!setting.playerScript.NoDamageFlg && !setting.playerScript.attackFlg)
                {
                    
                    Invoke("CheckPlayerHit", 0.01f);
                   
                }
            }
            else if(col.gameObject.tag == "StopPoint")
            {
                // Kinematic enemies ignore stop points. Others halt until OnTriggerExit2D.
                if (!kinematicFlg)
                {
                    stopFlg = true;
                    animator.SetInteger("AnimState", 0);
                }

            }
        }
        


    }

    void OnTriggerExit2D(Collider2D col)
    {
        if (!deadFlg)
        {
            if (col.gameObject.tag == "StopPoint")
            {

                if (stopFlg)
                {

                    // Re-applying the current row restarts its animation and velocity, which were
                    // left at rest while stopped.
                    stopFlg = false;
                    DoChangeMoveType();
                }

            }
        }
       
    }

    private void ShowParyEff()
    {
        // Time scale drops to 0.07. Invoke delays on this object run on scaled time, so pending
        // timers such as OffParyFlg stretch accordingly.
        Time.timeScale = 0.07f;

        // パーティクルを作成
        Vector2 pos = new Vector2(gameObject.transform.position.x,
                gameObject.transform.position.y + 0.35f);

        GameObject particle = Instantiate(setting.paryEff, pos, setting.paryEff.transform.rotation);
        // 1秒後に消去
        Destroy(particle, 1f);

    }

    private void CheckPlayerHit()
    {
        if (paryFlg == false && !deadFlg)
        {
       
            HitAttack();
        }
    }

    private void OffParyFlg()
    {
        paryFlg = false;
        animator.SetBool("Pary", false);
        // Animator speed stays 0 while frozen, so the end of a deflection does not restart a
        // frozen sprite.
        if (!fleezeFlg)
        {

            animator.speed = 1;
        }
       
    }

    /// <summary>
    /// Stops the body, halts animation and tints the sprite cyan for 2 s. A repeat call restarts
    /// the 2 s. Update skips DoMove while fleezeFlg holds.
    /// </summary>
    private void StartFreeze()
    {
        fleezeFlg = true;
        body2d.velocity = Vector2.zero;
        animator.speed = 0;
        CancelInvoke("OffFleezeFlg");
        Invoke("OffFleezeFlg", 2.0f);
        // _2dxFX_ColorChange, when present, is turned off during the tint and turned back on by
        // the end timer.
        if (GetComponent<_2dxFX_ColorChange>() != null)
        {
            GetComponent<_2dxFX_ColorChange>().enabled = false;
        }
        GetComponent<SpriteRenderer>().color = new Color(0, 1, 1, 1);


        setting.soundController.SoundPlay(72);
    }

    private void StartFream()
    {
        // While fleamFlg holds, Update turns it into FlameDamage ticks every 0.5 s for 2 s, with a
        // red tint. A repeat call restarts the timer.
        fleamFlg = true;
        CancelInvoke("OfffleamFlgFlg");
        Invoke("OfffleamFlgFlg", 2.0f);
        if (GetComponent<_2dxFX_ColorChange>() != null)
        {
            GetComponent<_2dxFX_ColorChange>().enabled = false;
        }
        GetComponent<SpriteRenderer>().color = new Color(1, 0, 0, 1);

        setting.soundController.SoundPlay(73);
    }

    private void OffFleezeFlg()
    {
        if (GetComponent<_2dxFX_ColorChange>() != null)
        {
            GetComponent<_2dxFX_ColorChange>().enabled = true;
        }

        animator.speed = 1;

        fleezeFlg = false;
        // Both end timers reset the colour to white. Whichever status ends first clears the tint
        // even if the other is still running.
        GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1);
    }

    private void OfffleamFlgFlg()
    {
        if (GetComponent<_2dxFX_ColorChange>() != null)
        {
            GetComponent<_2dxFX_ColorChange>().enabled = true;
        }

       
        fleamFlg = false;
        GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1);
    }

    /// <summary>
    /// Handles melee hits (both flags false), shots (shotFlg) and skills (SkillAttackFlg, with
    /// skillID as a PlayerData.SkillDatas row, otherwise -1). damageKeisuu feeds GetState.GetDamage
    /// and the text size. The two push factors scale knockback and the damage text's flight.
    /// </summary>
    public void HitDamage(float damageKeisuu, float hitBackKeisuuX,  float hitBackKeisuuY,bool shotFlg,bool SkillAttackFlg,int skillID)
    {
        if (!fleezeFlg)
        {

            animator.speed = 1;
        }
      

        // Both push factors are cut by abirty[2] percent. Example: 0.5 with 20 gives 0.4.
        hitBackKeisuuX = hitBackKeisuuX - hitBackKeisuuX * GlobalParam.abirty[2] / 100;
        hitBackKeisuuY = hitBackKeisuuY - hitBackKeisuuY * GlobalParam.abirty[2] / 100;
        if (HitBackKeisuu > 0)
        {

            if (kinematicFlg)
            {
                // A kinematic body is made dynamic so the velocity takes effect. OffHitDamage
                // restores it once grounded.
                body2d.bodyType = RigidbodyType2D.Dynamic;
                // Only a skill whose column 3 is negative uses the computed horizontal push here.
                // Every other hit uses fixed multiples of HitBackKeisuu.
                if (SkillAttackFlg && PlayerData.SkillDatas[skillID,3] < 0)
                {
                    body2d.velocity = new Vector2(HitBackKeisuu * hitBackKeisuuX, HitBackKeisuu * 0.5f);
                }
                else
                {
                    body2d.velocity = new Vector2(HitBackKeisuu * 0.5f, HitBackKeisuu * 1.5f);
                }
               
            }
            else if (setting.playerScript.IsGrounded() && !SkillAttackFlg || shotFlg || SkillAttackFlg)
            {
                body2d.velocity = new Vector2(HitBackKeisuu * hitBackKeisuuX, HitBackKeisuu * hitBackKeisuuY);
            }
            else {
                body2d.velocity = new Vector2(HitBackKeisuu * 0.5f * hitBackKeisuuX, HitBackKeisuu * 0.5f * hitBackKeisuuY);
            }


        }
        // Hit stun lasts at least 0.6 s. OffHitDamage may extend it until landing.
        hitDamageFlg = true;
        attackFlg = false;
        CancelInvoke("OffHitDamage");
        Invoke("OffHitDamage", 0.6f);

        // A hit during a wind-up cancels the scheduled attack callbacks, so that attack never
        // fires.
        CancelInvoke("OffAttackFlg");
        CancelInvoke("DoJyuoutyuuAttack");
        CancelInvoke("DoLongAttack");
        CancelInvoke("DoNearAttack");


        animator.PlayInFixedTime("Hit");

        // GetState.GetDamage gives the base. The bonuses below apply in order to the running
        // total, each truncated to int.
        int damage = GetState.GetDamage(damageKeisuu, SkillAttackFlg, skillID);


        bool clitical = false;
        if (SkillAttackFlg)
        {
            damage = damage + (int)(damage * GlobalParam.abirty[10] / 100f);
        }
        else if (shotFlg)
        {
            damage = damage + (int)(damage * GlobalParam.abirty[5] / 100f);
        }
        else
        {
            damage = damage + (int)(damage * GlobalParam.ATKUP);
            if (EnemyData.EnemyDatas[enemyID, 0] == -1)
            {
                damage = damage + (int)(damage * GlobalParam.abirty[14] / 100f);
            }

            
            // Critical chance is per mille. With abirty[6] at 0 the roll is under 10 of 1000, a 1%
            // chance, and damage is tripled (damage + damage × 2).
            if (Random.Range(0, 1000) < (GlobalParam.abirty[6] + 10))
            {
                clitical = true;
                setting.soundController.SoundPlay(71);
                damage = damage + damage * 2;
            }

            

            // A hit landing within a deflection window adds 50%, then abirty[16] percent on that
            // total.
            if (paryFlg)
            {
                setting.soundController.SoundPlay(71);
                damage = damage + (int)(damage * 0.5f);
                damage = damage + (int)(damage * GlobalParam.abirty[16] / 100f);
            }
            if (!setting.playerScript.isGroundCheker.IsGround())
            {
                damage = damage + (int)(damage * GlobalParam.abirty[3] / 100f);
            }
            // The freeze roll uses abirty[12] percent. Only if it fails is a separate abirty[13]
            // roll made for StartFream, so one hit starts at most one of them.
            if(Random.Range(0,100) < GlobalParam.abirty[12]){
                StartFreeze();
            }
            else if (Random.Range(0, 100) < GlobalParam.abirty[13])
            {
                StartFream();
            }


        }

        // At least 1 damage always lands, even when bonuses or the base round to 0.
        if (damage < 1)
        {
            damage = 1;
        }

        HP = HP - damage;

        // DoDead returns the HP bar to the pool, yet the slider value, effect and damage text
        // below still run for the killing blow.
        if (HP <= 0)
        {
            DoDead();
        }


        hpBarSlider.value = HP;


       
        // The effect and text appear at column 11 of the enemy row, in hundredths, above the
        // enemy's origin.
        Vector2 pos = new Vector2(gameObject.transform.position.x,
            gameObject.transform.position.y + (EnemyData.EnemyDatas[enemyID, 11] / 100f));

        if (shotFlg || SkillAttackFlg)
        {
            setting.Pool.InstangeObj6(pos, gameObject.transform.rotation);
          
        }
        else
        {
            setting.Pool.InstangeObj2(pos, gameObject.transform.rotation);
           
        }


        GameObject damageText = setting.Pool.InstangeObj1(pos, gameObject.transform.rotation);

        damageText.GetComponent<Text>().text = damage.ToString();

        // Text shrinks as damageKeisuu grows. Example: 0.3 gives 0.7 × 0.0035; 0.8 would give 0.2,
        // which is raised to 0.4. Skill hits always use 0.6.
        float sizeKagen = 1 - damageKeisuu;

        if (SkillAttackFlg)
        {
            sizeKagen = 0.6f;
        }
        else
        {

            if (sizeKagen < 0.4f)
            {
                sizeKagen = 0.4f;
            }
        }


        if (clitical)
        {

            damageText.transform.localScale = new Vector3(0.0055f * sizeKagen, 0.0055f * sizeKagen, 0.0055f * sizeKagen);
            damageText.GetComponent<Text>().color = setting.battleViwe.damageTextColor[1];
        }
        else if (paryFlg)
        {
            damageText.transform.localScale = new Vector3(0.0055f * sizeKagen, 0.0055f * sizeKagen, 0.0055f * sizeKagen);
            damageText.GetComponent<Text>().color = setting.battleViwe.damageTextColor[2];
        }
        else
        {

            damageText.transform.localScale = new Vector3(0.0035f * sizeKagen, 0.0035f * sizeKagen, 0.0035f * sizeKagen);
            damageText.GetComponent<Text>().color = setting.battleViwe.damageTextColor[0];
        }




        if (SkillAttackFlg)
        {
            damageText.GetComponent<Rigidbody2D>().AddForce(new Vector2(50, 125));
        }
        else
        {
            // Melee text is launched by the reduced push factors. Example: 0.4 and 0.4 give a
            // force of (40, 100).
            damageText.GetComponent<Rigidbody2D>().AddForce(new Vector2(100 * hitBackKeisuuX, 250 * hitBackKeisuuY));
        }
        damageText.transform.parent = setting.damageCanvas.transform;
        // Rows whose switch rule (column 1) is 6 change only here, on being hit. CheckoMove does
        // nothing for that rule.
        if (EnemyData.MoveData[moveType, 1] == 6)
        {
            GetNewMoveType();
        }
    }

    private void FlameDamage()
    {
        setting.soundController.SoundPlay(73);

        // Deals 5% of maxHP, truncated. Example: maxHP 104 loses 5 per tick; a maxHP below 20
        // gives ticks of 0.
        int damage = (int)(maxHP * 0.05f);
        HP = HP - damage;

        if (HP <= 0)
        {
            DoDead();
        }


        hpBarSlider.value = HP;



        Vector2 pos = new Vector2(gameObject.transform.position.x,
            gameObject.transform.position.y + 0.35f);

        setting.Pool.InstangeObj2(pos, gameObject.transform.rotation);



        GameObject damageText = setting.Pool.InstangeObj1(pos, gameObject.transform.rotation);

        damageText.GetComponent<Text>().text = damage.ToString();

        // Burn text uses a fixed size and force, whatever hit caused the burn.
        float sizeKagen = 0.65f;

        damageText.transform.localScale = new Vector3(0.0035f * sizeKagen, 0.0035f * sizeKagen, 0.0035f * sizeKagen);
        damageText.GetComponent<Text>().color = setting.battleViwe.damageTextColor[0];

        damageText.GetComponent<Rigidbody2D>().AddForce(new Vector2(50, 100));

        damageText.transform.parent = setting.damageCanvas.transform;
    }

    public void DoDead()
    {

        HP = 0;

        deadFlg = true;

        setting.Pool.ObjDestroy3(hpBar.gameObject);
        animator.speed = 1;
        // Souls come from column 1 in hundredths times 4. Example: 250 gives 2.5 × 4 = 10 pickups,
        // each valued by GetState.GetSoul.
        int soul = (int)(EnemyData.EnemyDatas[enemyID,1] / 100f * 4);
        if (enemyID == 33)
        {
            soul = 10;
        }

        for (int i = 0; i < soul; i++)
        {

            GameObject soulObj = setting.Pool.InstangeObj4(gameObject.GetComponent<SpriteRenderer>().bounds.center, gameObject.transform.rotation);
            soulObj.GetComponent<SoulScript>().soulNum = GetState.GetSoul(soul, enemyID);
            soulObj.GetComponent<SoulScript>().DoStart();
            soulObj.GetComponent<Rigidbody2D>().velocity = new Vector2(Random.Range(-1.5f, 1.5f), Random.Range(1.0f, 2.5f));

        }

        // Id 33 always drops a material. Other ids drop one when GetState.CheckMaterialDrop
        // allows.
        if(GetState.CheckMaterialDrop() || enemyID == 33)
        {
            GameObject Drop = Instantiate(setting.dropMaterial, gameObject.GetComponent<SpriteRenderer>().bounds.center, setting.dropMaterial.transform.rotation);
            Drop.GetComponent<DropMaterial>().setting = setting;
            setting.soundController.SoundPlay(76);
        }

        gameObject.tag = "Untagged";
        Invoke("OnDeadMooveEnableFlg", 0.1f);
        // Id 43 sets the game-clear step and puts the player into idle, and its object is not
        // destroyed. All other ids are destroyed 5 s later.
        if (enemyID == 43)
        {
            GlobalParam.nextStep = GlobalParam.STEP.GAMECLEAR;
            setting.playerScript.animator.SetInteger("AnimState", 0);
            setting.playerScript.animator.PlayInFixedTime("Vampire_Idle");
        }
        else {
            Destroy(gameObject, 5f);
        }


    }

    private void ResetScal()
    {
        Time.timeScale = 1;
    }

    private void OnDeadMooveEnableFlg()
    {
        deadMooveEnableFlg = true;
    }

    private void OnCollisionEnter2D(Collision2D col)
    {

        if (col.gameObject.tag == "Player")
        {
            // Unlike the trigger path, body contact does not check the player's attackFlg. It
            // still goes through the delayed CheckPlayerHit.
            if (deadFlg == false)
            {
                if (paryFlg == false)
                {
                    if (setting.playerScript.NoDamageFlg == false)
                    {
                        
                        Invoke("CheckPlayerHit", 0.01f);
                    }
                }
            }

        }
        else if (col.gameObject.tag == "Block" && col.gameObject.layer == 18 && !deadFlg)
        {
            // The layer is chosen by comparing SpornPoint's height with the block's height.
            if (SpornPoint.position.y >= col.transform.position.y)
            {
                gameObject.layer = 9;
            }
            else
            {
                gameObject.layer = 23;
            }
               
        }else if(col.gameObject.tag == "Box")
        {
            stopFlg = true;



        }
    }

    void OnCollisionExit2D(Collision2D other)
    {
        // foolDownFlg keeps stopFlg set after leaving a box, so an enemy dropped by FoolDown stays
        // halted.
        if (other.gameObject.tag == "Box" && !foolDownFlg)
        {
            stopFlg = false;



        }


    }

    private void OffHitDamage()
    {
        // Hit stun ends only on the ground. While airborne this re-checks every 0.1 s.
        if (isGroundCheker != null)
        {
      
            if (isGroundCheker.IsGround())
            {
           
                hitDamageFlg = false;
            }
            else
            {
             
                Invoke("OffHitDamage", 0.1f);
            }
        }
        else {
            hitDamageFlg = false;
        }




        // Runs on every call, airborne re-checks included. It returns a kinematic enemy to
        // kinematic with vertical velocity cleared.
        if (kinematicFlg && !deadFlg)
        {

            body2d.bodyType = RigidbodyType2D.Kinematic;
            body2d.velocity = new Vector2(body2d.velocity.x,0);

        }

    }
    private void DoLongAttack()
    {
        if (!deadFlg)
        {
            float shotOffsetX = 0;
            if (enemyID == 27)
            {
                shotOffsetX = -1;
            }
            // The shot spawns at the sprite's centre, raised by column 10 of the enemy row (in
            // hundredths, scaled by enemyScal), slightly nearer in z. Id 27 is shifted 1 unit
            // left.
            Vector3 shotpos = new Vector3(gameObject.GetComponent<SpriteRenderer>().bounds.center.x + shotOffsetX, gameObject.GetComponent<SpriteRenderer>().bounds.center.y + ((EnemyData.EnemyDatas[enemyID, 10] / 100f) * enemyScal), transform.position.z - 0.01f);
            GameObject Shot = Instantiate(enemyShotObj, shotpos, enemyShotObj.transform.rotation);
            Shot.GetComponent<EnemyShot>().setting = setting;
            Shot.GetComponent<EnemyShot>().EnemyID = enemyID;

            // Shot speed comes from column 10 of the current move row. Move kind 10 sets
            // hormingFlg on the shot, the only difference from kind 9.
            Shot.GetComponent<EnemyShot>().moveSpeed = EnemyData.MoveData[moveType, 10] / 100f;
            if (EnemyData.MoveData[moveType, 0] == 10)
            {
                Shot.GetComponent<EnemyShot>().hormingFlg = true;
            }
        }

      

    }


    private void OffAttackFlg()
    {
        attackFlg = false;
    }

    private void HitAttack()
    {
        // Contact has three outcomes. If the player's skillMoveFlg is set, the enemy takes the
        // hit. Otherwise an abirty[4] percent roll lets the player counter. Otherwise the player
        // is hurt.
        if (setting.playerScript.skillMoveFlg && HitBackKeisuu > 0)
        {
            HitDamage(1,0.6f,1,false,false,-1);
        }
        else if(Random.Range(0,100) < GlobalParam.abirty[4] && HitBackKeisuu > 0)
        {
            // The counter passes the raw horizontal gap as damage and push factors. The velocity
            // set after HitDamage replaces its knockback.
            float hitbackAve = gameObject.transform.position.x - setting.playerObj.position.x;
            HitDamage(hitbackAve, hitbackAve, hitbackAve, false, false,-1);
            body2d.velocity = new Vector2(2, 2);
            setting.playerScript.DoCounter();
        }
        else
        {

            setting.soundController.SoundPlay(15);
            // Player knockback is stored in hundredths. Example: 150 becomes a velocity of 1.5.
            setting.playerScript.body2d.velocity = new Vector2((float)AttackBackKeisuuX / 100, (float)AttackBackKeisuuY / 100);
            attackFlg = false;
            setting.playerScript.hitDamageFlg = true;
            setting.playerScript.addRecoverTime = 0;
            setting.playerScript.animator.SetTrigger("Hurt");
            setting.playerScript.animator.PlayInFixedTime("Vampire_Hurt");
            setting.playerScript.CancelSkillDo();

            //踏まれた際のダメージ
            setting.playerScript.HitDamage();


            //ノックバック
            body2d.velocity = new Vector2(0.25f, 0);
            // For 0.5 s DoMove leaves velocity alone so the enemy's small push-back plays out.
            playerHitFlg = true;
            Invoke("OffStopFlg", 0.5f);
        }
        


    }


    private void OffStopFlg()
    {
        playerHitFlg = false;
    }

    public void FoolDown()
    {
        // Only dynamic bodies drop. The capsule becomes a trigger so the enemy falls through what
        // it stood on.
        if(body2d.bodyType == RigidbodyType2D.Dynamic)
        {
            foolDownFlg = true;
            addSpeeed = 0;
            body2d.velocity = new Vector2(0, body2d.velocity.y);
            gameObject.GetComponent<CapsuleCollider2D>().isTrigger = true;
        }

       

    }

    private void DoMove()
    {
        if(!stopFlg)
        {
         
            // Runs first, so a row switch made here already shapes this frame's motion.
            CheckoMove();
            if (paryFlg)
            {
                body2d.velocity = new Vector2(0, body2d.velocity.y);
            }
            else if(!playerHitFlg)
            {
                
                
                // Column 0 of the current row picks the per-frame motion. Kinds without a case
                // here keep whatever velocity DoChangeMoveType or physics left.
                switch (EnemyData.MoveData[moveType, 0])
                {
                    case 0:
                        //動かない
                        body2d.velocity = new Vector2(0, body2d.velocity.y);
                        break;
                    // Kinds 1 to 4 share one ramp. addSpeeed grows 25% plus 0.05 each frame (0.05,
                    // 0.1125, 0.19…), and the factor is capped at 0.9 of speed. Because the reset
                    // is rare, later rows start at the cap.
                    case 1:
                        //移動。　自分と-からの距離
                        addSpeeed += addSpeeed * 0.25f + 0.05f;
                        body2d.velocity = new Vector2(Mathf.Min(addSpeeed, 0.9f) * speed, body2d.velocity.y);

                        break;
                    case 2:
                        //移動。　自分と-からの距離
                        addSpeeed += addSpeeed * 0.25f + 0.05f;
                        body2d.velocity = new Vector2(Mathf.Min(addSpeeed, 0.9f) * speed, body2d.velocity.y);

                        break;
                    case 3:
                        //移動。　自分と-からの距離
                        addSpeeed += addSpeeed * 0.25f + 0.05f;
                        body2d.velocity = new Vector2(Mathf.Min(addSpeeed, 0.9f) * speed, body2d.velocity.y);

                        break;
                    case 4:
                        //移動。　自分と-からの距離
                        addSpeeed += addSpeeed * 0.25f + 0.05f;
                        body2d.velocity = new Vector2(Mathf.Min(addSpeeed, 0.9f) * speed, body2d.velocity.y);

                        break;
                    case 5:
                        //主人公へ向けて直線移動
                        speed = setting.playerScript.nowSpeed;
                        // Aims at the player's x offset by column 9 in hundredths, at the enemy's
                        // own height, moving at the player's current speed.
                        Vector3 target = new Vector3(setting.playerObj.position.x + (EnemyData.MoveData[moveType,9] / 100f),_transForm.position.y,_transForm.position.z);

                        Vector2 direction = (target - transform.position).normalized;

                        body2d.velocity = new Vector2(direction.x * speed, direction.y * speed);
                        break;
                    case 6:
                        speed = setting.playerScript.nowSpeed;
                        body2d.velocity = new Vector2(speed, body2d.velocity.y);
                        break;
                    case 7:
                        // Vertical motion follows a cosine of twice the elapsed time, so one cycle
                        // takes about 3.14 s. Column 10 in hundredths sets the amplitude; 50 gives
                        // ±0.5.
                        dakouMoveAddTime += Time.deltaTime * 2;
                        float dakouY = Mathf.Cos(dakouMoveAddTime) * EnemyData.MoveData[moveType, 10] / 100;
                        body2d.velocity = new Vector2(speed, dakouY);
                        break;
                    case 8:
                        // Once the player passes to the right, the enemy switches to row 1. Until
                        // then it homes on a point 0.1 right of and 0.25 above the player.
                        if(setting.playerObj.position.x > _transForm.position.x)
                        {
                            moveType = 1;
                            DoChangeMoveType();
                        }
                        else
                        {

                            Vector3 target3 = new Vector3(setting.playerObj.position.x + 0.1f, setting.playerObj.position.y + 0.25f, setting.playerObj.position.z);

                            Vector2 direction3 = (target3 - transform.position).normalized;

                            body2d.velocity = new Vector2(direction3.x * speed, direction3.y * speed);
                        }
                        break;

                }
            }
          
           
        }
        
    }

    /// <summary>
    /// Column 1 of the current row picks the rule for leaving it. Any value without a case rolls
    /// GetNewMoveType every frame.
    /// </summary>
    private void CheckoMove()
    {
        //移動タイプを切り替えるためには


        switch (EnemyData.MoveData[moveType, 1])
        {
            case 0:
                //切り替えない
                break;
            // Switches once the enemy is less than column 2 ÷ 100 units to the right of the
            // player, or anywhere to the player's left.
            case 1:
                //距離
                if((_transForm.position.x - setting.playerObj.position.x) < EnemyData.MoveData[moveType,2] / 100f)
                {
                    GetNewMoveType();
                }

                break;
            case 2:
                // 時間
                moveTypeChangeTime += Time.deltaTime;
                // Column 2 is in hundredths of a second. Example: 250 switches after 2.5 s of
                // active movement.
                if (moveTypeChangeTime > EnemyData.MoveData[moveType, 2] / 100f)
                {
                    GetNewMoveType();
                    moveTypeChangeTime = 0;
                }
                break;
            case 3:
                //主人公の攻撃に当たりそうだったら
                if (setting.playerScript.attackCollider[0].isActiveAndEnabled || setting.playerScript.attackCollider[1].isActiveAndEnabled)
                {
                    GetNewMoveType();
                }
                break;
            case 4:
                //主人公のスキル範囲内だったら
                if (setting.playerScript.skillDoFlg)
                {
                    GetNewMoveType();
                }
                break;
            case 5:
                //主人公が地面にいない
                if (!setting.playerScript.isGroundCheker.IsGround())
                {
                    GetNewMoveType();
                }
                break;
            // Rule 6 is handled by HitDamage, which switches rows on each hit.
            case 6:
                //壁に当たったらチェンジ


                break;


            default:
                GetNewMoveType();
                break;
        }
    }

    private void GetNewMoveType()
    {
        // Columns 3, 5 and 7 hold candidate rows and columns 4, 6 and 8 their percent weights,
        // with -1 marking an empty slot. Example: slot one is row 2 at 30 and slot two is empty.
        // Then a roll of 20 picks row 2, and a roll of 90 leaves moveType unchanged until the next
        // check.
        int sumpro = 0;

        int questionNum = Random.Range(0, 100);
        for (int i = 0; i < 3; i++)
        {
            //移動タイプがなかったなら飛ばす
            if (EnemyData.MoveData[moveType, i*2+3] != -1)
            {
                //プロバビリティを合算
                sumpro += EnemyData.MoveData[moveType, i * 2 + 4];
                if(questionNum < sumpro)
                {
                    // Returns at once because moveType now points to a different row.
                    moveType = EnemyData.MoveData[moveType, i * 2 + 3];
                    DoChangeMoveType();
                    return;
                }
                
            }
            
        }

    }

    private void DoChangeMoveType()
    {
        // Speed, facing and animation speed are reset before each row is applied, so no earlier
        // row's changes carry over.
        speed = defaltSpeed;
        GetComponent<SpriteRenderer>().flipX = defaltFlepFlg; 
        animator.speed = 1;
        switch (EnemyData.MoveData[moveType, 0])
        {
            case 0:
                //動かない
                animator.SetInteger("AnimState", 0);
                animator.PlayInFixedTime("Idol");
                body2d.velocity = new Vector2(0,0);
                break;
            case 1:
                //移動。　右上
                animator.SetInteger("AnimState", 1);
                animator.PlayInFixedTime("Walk");
                // Column 9 is a percent of the base speed and also sets the animation rate.
                // Example: 150 gives 1.5 × defaltSpeed and animator speed 1.5.
                speed = defaltSpeed * EnemyData.MoveData[moveType, 9] / 100;
                animator.speed = (EnemyData.MoveData[moveType, 9] / 100f);

                break;
            case 2:
                //移動。　左上
                animator.SetInteger("AnimState", 1);
                animator.PlayInFixedTime("Walk");
                // Reverses direction. A nonzero column 10 also mirrors the sprite.
                if (EnemyData.MoveData[moveType, 10] != 0)
                {
                    GetComponent<SpriteRenderer>().flipX = !defaltFlepFlg;
                }
                speed = defaltSpeed * EnemyData.MoveData[moveType, 9] / 100;
                speed = speed * -1;
                animator.speed = (EnemyData.MoveData[moveType, 9] / 100f);

                break;
            case 3:
                //垂直飛行
                animator.PlayInFixedTime("Jump");
                // One-shot launch. Horizontal is column 10 percent of the base speed and vertical
                // is column 9 in hundredths. DoMove then drives x with the shared ramp.
                speed = defaltSpeed * EnemyData.MoveData[moveType, 10] / 100;
                body2d.velocity = new Vector2(speed, EnemyData.MoveData[moveType, 9] / 100f);
                break;
            case 4:
                //垂直飛行
                animator.PlayInFixedTime("Jump");
                speed = defaltSpeed * EnemyData.MoveData[moveType, 10] / 100;
                speed = speed * -1;
                body2d.velocity = new Vector2(speed, EnemyData.MoveData[moveType, 9] / 100f);
                break;
            case 5:
                //主人公へ向けて直線移動
                speed = setting.playerScript.nowSpeed;

                break;
            case 6:
                speed = setting.playerScript.nowSpeed;
                body2d.velocity = new Vector2(body2d.velocity.x, EnemyData.MoveData[moveType, 9] / 100f);
                break;
            case 7:
                speed = defaltSpeed * EnemyData.MoveData[moveType, 9] / 100;
                break;
            case 8:
                speed = defaltSpeed * EnemyData.MoveData[moveType, 9] / 100 * -1;
                break;
            case 9:
                // Fires only when the player is at or left of the enemy. Otherwise nothing is set.
                // attackFlg pauses movement for column 9 ÷ 100 s, and the shot fires as that pause
                // ends.
                if(setting.playerScript.body2d.transform.position.x <= _transForm.position.x)
                {
                    animator.SetInteger("AnimState", 0);
                    animator.PlayInFixedTime("LongAttack");

                    attackFlg = true;
                    CancelInvoke("OffAttackFlg");
                    Invoke("OffAttackFlg", EnemyData.MoveData[moveType, 9] / 100f);
                    Invoke("DoLongAttack", EnemyData.MoveData[moveType, 9] / 100f);
                }
                break;
            case 10:
                if (setting.playerScript.body2d.transform.position.x <= _transForm.position.x)
                {
                    animator.SetInteger("AnimState", 0);
                    animator.PlayInFixedTime("LongAttack");

                    attackFlg = true;
                    CancelInvoke("OffAttackFlg");
                    Invoke("OffAttackFlg", EnemyData.MoveData[moveType, 9] / 100f);
                    Invoke("DoLongAttack", EnemyData.MoveData[moveType, 9] / 100f);
                }
                break;
            case 11:
                // Melee wind-up of column 9 ÷ 100 s, then DoNearAttack. The enemy drifts at column
                // 10 percent of base speed, but Update will not move it further while attackFlg
                // holds.
                animator.SetInteger("AnimState", 0);
                animator.PlayInFixedTime("Attack");

                attackFlg = true;
                CancelInvoke("OffAttackFlg");
                Invoke("OffAttackFlg", EnemyData.MoveData[moveType, 9] / 100f);
                Invoke("DoNearAttack", EnemyData.MoveData[moveType, 9] / 100f);
                speed = defaltSpeed * EnemyData.MoveData[moveType, 10] / 100;
                body2d.velocity = new Vector2(speed, body2d.velocity.y);
                break;
            case 12:
                animator.PlayInFixedTime("Jump");
                speed = defaltSpeed * EnemyData.MoveData[moveType, 10] / 100;
                speed = speed * -1;
                body2d.velocity = new Vector2(speed, EnemyData.MoveData[moveType, 9] / 100f);
                GetComponent<SpriteRenderer>().flipX = !defaltFlepFlg;
                break;
            case 13:
                // The attack becomes active at column 9 ÷ 100 s. The collider and the movement
                // pause both end at column 10 ÷ 100 s, so column 10 should exceed column 9.
                animator.SetInteger("AnimState", 0);
                animator.PlayInFixedTime("Attack");

                attackFlg = true;
                CancelInvoke("OffAttackFlg");
                Invoke("OffAttackFlg", EnemyData.MoveData[moveType, 10] / 100f);
                CancelInvoke("EndJyoutyuuCollider");
                Invoke("EndJyoutyuuCollider", EnemyData.MoveData[moveType, 10] / 100f);

                Invoke("DoJyuoutyuuAttack", EnemyData.MoveData[moveType, 9] / 100f);
                break;
        }
    }

    private void DoNearAttack()
    {
        if (!deadFlg)
        {
            attackCollider.SetActive(true);
            // The hitbox stays live for 0.15 s. A player attack landing in that time is deflected
            // in OnTriggerEnter2D.
            Invoke("OffAttackCollider", 0.15f);
            // Tutorial text 11 is shown while the PlayerPrefs key TrainingTyutorealFlg4 is nonzero
            // and TrainingTyutorealFlg11 is still zero.
            if (PlayerPrefs.GetInt("TrainingTyutorealFlg4") != 0 && PlayerPrefs.GetInt("TrainingTyutorealFlg11") == 0)
            {
                setting.tyutorealControoler.CallShowText(11);
            }
        }

      
    }
    private void DoJyuoutyuuAttack()
    {
        if (!deadFlg)
        {
            // Turns on both the attack collider and the body capsule. EndJyoutyuuCollider turns
            // both off at the scheduled end.
            attackCollider.SetActive(true);
            GetComponent<CapsuleCollider2D>().enabled = true;
        }
       
    }
    private void EndJyoutyuuCollider()
    {
        attackCollider.SetActive(false);
        GetComponent<CapsuleCollider2D>().enabled = false;
    }

    private void OffAttackCollider()
    {
        attackCollider.SetActive(false);
    }

}
