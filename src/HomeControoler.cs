/*
 * Runs the home screen. On load it either sends a fresh install to the "Event" scene or restores
 * saved progress: it applies a pending data reset, updates the ticket badge and picks a tutorial
 * step or the daily login bonus. Its Open/Close methods share GlobalParam.windowOpenFlg as a lock.
 * Slot 0 marks a home-level window as open, and closes are refused while slot 1 is set. The
 * movement buttons tween the player between three stored positions, and StopMove brings back the
 * matching button group one second later. AreaMoveAnimation plays the teleport effect and fades
 * the player out.
 */
using System;
using System.Collections;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class HomeControoler : MonoBehaviour
{
    public SettingManerger setting;

    public GameObject meinMenuButton;

    public WeaponLevelUpWindow weaponLevelUpWindow;

    public SkillWindow skillWindow;

    /// <summary>
    /// Slot 0 is the badge that shows the "ParkGatyaTcikets" count, paired with bageText[0]. It is
    /// hidden when the count is zero or less.
    /// </summary>
    public GameObject[] bage;

    public Text[] bageText;

    public GameObject backSheet;

    public Text loginBunasTicketText;

    public ScialWindow scialWindow;

    public GameObject loginBunasWindow;

    public GameObject showAdMuviewButton;

    public Text logionBunasSoulText;

    public WeaponLevelUpWindow materialEqipeWindow;

    public SetSkillWindow setSkillWindow;

    public SkillGatyaWindow skillGatyaWindow;

    public HelpControoler helpControoler;

    public SettingWindow settingWindow;

    public DungeonControoler dungeonControoler;

    public DemonsBonusWindow demonsBonusWindow;

    /// <summary>
    /// Destination index of the current walk: 0 is the centre, 1 the dungeon side and 2 the
    /// strengthen side. StopMove uses it to pick which buttonGroop entry to show again.
    /// </summary>
    private int moveType;

    public GameObject[] buttonGroop;

    /// <summary>
    /// Indexed the same way as moveType and buttonGroop: 0 centre, 1 dungeon side, 2 strengthen
    /// side.
    /// </summary>
    public Vector3[] playerPos;

    public TweenPosition playerTween;

    public GameObject areaMoveEff;

    public GameObject player;

    public Animator playerAnime;

    private bool MoveFlg;

    /// <summary>
    /// Alpha used by PlayerAlfa. It is a field, so each step lowers it from where the last step
    /// left it, and nothing in this class sets it back to 1.
    /// </summary>
    private float cahngeAlpha = 1f;

    private float speed = 0.18f;

    private void Awake()
    {
        // When "GameDataInstance" is still 0, GetState.GameDataInstance runs and the "Event" scene
        // loads. None of the home setup below runs in that case.
        if (PlayerPrefs.GetInt("GameDataInstance") == 0)
        {
            GetState.GameDataInstance();
            Application.LoadLevel("Event");
        }
        else
        {
            // Clears the lock first, so a value left by an earlier scene can't block every button
            // here.
            GlobalParam.windowOpenFlg[0] = false;
            bool tyutorealFlg = false;

            // A pending reset is stored as "GameDataDellFlg" == 1. The tutorial check reads
            // WeaponLevel, MagicItemIDLevel and the three skill slots before ResetClearData zeroes
            // them. Running the reset first would hide the upgrades that trigger tutorial 5.
            if (PlayerPrefs.GetInt("GameDataDellFlg") == 1)
            {
                if (PlayerPrefs.GetInt("TrainingTyutorealFlg5") == 0)
                {
                    if (PlayerPrefs.GetInt("TrainingTyutorealFlg4") == 1)
                    {
                        // Tutorial 5 shows only if tutorial 4 is done, tutorial 5 is not, and any
                        // upgrade or equipped skill is still present. The flag it sets keeps the
                        // login bonus from opening on top of it.
                        if (PlayerPrefs.GetInt("WeaponLevel") > 0 || PlayerPrefs.GetInt("MagicItemIDLevel") > 0 || PlayerPrefs.GetInt("EquipeSkill_0") != -1 || PlayerPrefs.GetInt("EquipeSkill_1") != -1 || PlayerPrefs.GetInt("EquipeSkill_2") != -1)
                        {
                            setting.tyutorealControoler.CallShowText(5);

                            tyutorealFlg = true;
                        }
                    }
                }

                // ResetClearData writes 0 back to "GameDataDellFlg", so a reset is applied on only
                // one load.
                ResetClearData();
            }

            // Runs after any reset, so the stats it loads come from the cleared values.
            GetState.GetPlayerStatsu();

            if (PlayerPrefs.GetInt("ParkGatyaTcikets") <= 0)
            {
                bage[0].SetActive(false);
            }
            else
            {
                bage[0].SetActive(true);
                bageText[0].text = PlayerPrefs.GetInt("ParkGatyaTcikets").ToString();
            }

            Application.targetFrameRate = 60;
            QualitySettings.vSyncCount = 0;

            GlobalParam.stageNum = PlayerPrefs.GetInt("NowStageNum");
            GlobalParam.stageAreaNum = PlayerPrefs.GetInt("NowStageAreaNum");

            Resources.UnloadUnusedAssets();

            // These branches are checked in order: tutorial 0 first, then tutorial 4 (only when
            // the player holds soul), then the login bonus. The lock is set before each delayed
            // Invoke, so home buttons stay blocked during the one-second wait.
            if (PlayerPrefs.GetInt("TrainingTyutorealFlg0") == 0)
            {
                GlobalParam.windowOpenFlg[0] = true;
                Invoke("CallTyutoreal0", 1.0f);
            }
            else if (PlayerPrefs.GetInt("TrainingTyutorealFlg4") == 0 && GlobalParam.haveSoul > 0)
            {
                GlobalParam.windowOpenFlg[0] = true;
                Invoke("CallTyutoreal4", 1.0f);
            }
            else if (!tyutorealFlg && PlayerPrefs.GetInt("TrainingTyutorealFlg5") != 0)
            {
                CheckRoginBunas();
            }

            settingWindow.LoadSetting();
        }    
    }

    void CallTyutoreal0()
    {
        setting.tyutorealControoler.CallShowText(0);
    }

    void CallTyutoreal4()
    {
        setting.tyutorealControoler.CallShowText(4);
    }

    /// <summary>
    /// Clears run progress for a new game: stage position, difficulty, play time, equipment levels
    /// and skills. Equipped skill slots are set to -1, which Awake treats as empty. It also clears
    /// the reset flag that triggered it.
    /// </summary>
    private void ResetClearData()
    {

        PlayerPrefs.DeleteKey("ClearDungenNum");
        PlayerPrefs.DeleteKey("NowStageAreaNum");
        PlayerPrefs.DeleteKey("NowStageNum");
        PlayerPrefs.DeleteKey("LittleBossDefeatFlg");
        PlayerPrefs.DeleteKey("difficultLevel");
        PlayerPrefs.DeleteKey("TotalGameTime");
        PlayerPrefs.SetInt("GatyaCount", 0);
        PlayerPrefs.SetInt("WeaponLevel", 0);
        PlayerPrefs.SetInt("MagicItemIDLevel", 0);
        PlayerPrefs.SetInt("EquipeSkill_0", -1);
        PlayerPrefs.SetInt("EquipeSkill_1", -1);
        PlayerPrefs.SetInt("EquipeSkill_2", -1);

        // Deletes the keys "SkillData0" up to "SkillData" + (haveMaxSkillNum - 1). With
        // haveMaxSkillNum = 3, that is SkillData0, SkillData1 and SkillData2.
        for (int i = 0; i < GlobalParam.haveMaxSkillNum; i++)
        {
            PlayerPrefs.DeleteKey("SkillData" + i);
        }

        PlayerPrefs.SetFloat("clearTime", 0);
        PlayerPrefs.SetInt("GameDataDellFlg", 0);

        PlayerPrefs.SetFloat("LastClearTime", 0);
        PlayerPrefs.SetInt("LastClearStage", 0);
        PlayerPrefs.SetInt("LastClearStageArea", 0);

        // The retry count for the new run is copied from the saved "DemonPower7" value.
        PlayerPrefs.SetInt("RetryNum", PlayerPrefs.GetInt("DemonPower7"));
        PlayerPrefs.SetInt("ContenueNum", 0);

        PlayerPrefs.DeleteKey("GameOverAdButtonTime");
    }

    /// <summary>
    /// Grants the bonus when no claim time is stored, or when at least 1440 minutes have passed
    /// since the last claim. A claim 23 hours ago gives 1380 minutes, so no bonus is granted.
    /// </summary>
    void CheckRoginBunas()
    {
        if (PlayerPrefs.HasKey("GetLoginBunasTime"))
        {
            // This key holds DateTime.Now.Ticks as a decimal string, written by GetLoginBunas.
            long loginTime = Convert.ToInt64(PlayerPrefs.GetString("GetLoginBunasTime"));

            // Ticks are 100 ns units, so dividing by 10 and then 1,000,000 gives seconds and by 60
            // gives minutes. One day is 864,000,000,000 ticks, which becomes 86,400 seconds and
            // then 1440 minutes.
            long haveTimeMinute = (DateTime.Now.Ticks - loginTime) / 10 / 1000000 / 60;

            if (haveTimeMinute >= 1440)
            {
                GetLoginBunas();
            }
            else if(PlayerPrefs.GetInt("ReviewWindowFlg") == 0 && PlayerPrefs.GetInt("StartStageNum") >= 1)
            {
                scialWindow.gameObject.SetActive(true);
                scialWindow.ShowReviewWindow();
            }
        }
        else
        {
            GetLoginBunas();
        }
    }

    /// <summary>
    /// Locks the home screen, opens the bonus window and adds 3 tickets. The soul reward is 500
    /// plus 500 per StartStageNum: a StartStageNum of 2 gives 500 + 1000 = 1500. The new soul total
    /// is saved right away.
    /// </summary>
    void GetLoginBunas()
    {
        GlobalParam.windowOpenFlg[0] = true;
        loginBunasWindow.SetActive(true);

        PlayerPrefs.SetInt("ParkGatyaTcikets", PlayerPrefs.GetInt("ParkGatyaTcikets") + 3);

        GlobalParam.haveSoul = GlobalParam.haveSoul + 500 + PlayerPrefs.GetInt("StartStageNum") * 500;
        PlayerPrefs.SetInt("HaveSoul", GlobalParam.haveSoul);
        logionBunasSoulText.text = "x " + (500 + PlayerPrefs.GetInt("StartStageNum")*500).ToString();


        // The current time is stored as the new claim time, which starts the next 24-hour wait in
        // CheckRoginBunas.
        PlayerPrefs.SetString("GetLoginBunasTime", DateTime.Now.Ticks.ToString());

        // The ticket count just went up by 3, so the badge is shown and refreshed here without
        // checking for zero.
        bage[0].SetActive(true);
        bageText[0].text = PlayerPrefs.GetInt("ParkGatyaTcikets").ToString();
    }

    /// <summary>
    /// Sets GlobalParam.loginAdButton and hides this button, then asks the ad controller to show
    /// its ad.
    /// </summary>
    public void ShowAdButton_Login()
    {
        GlobalParam.loginAdButton = true;
        showAdMuviewButton.SetActive(false);
        setting.aDController.ShowAdMoviewButton();
    }

    /// <summary>
    /// Unlocks the home screen that GetLoginBunas locked, then hides the bonus window.
    /// </summary>
    public void CloseLogionButton()
    {
        GlobalParam.windowOpenFlg[0] = false;
        setting.soundController.SoundPlay(2);
        loginBunasWindow.SetActive(false);
    }

    /// <summary>
    /// Works only after tutorial 1 is done and while no home window is open. The banner ad is
    /// hidden before the tutorial check, so the first press shows tutorial 10 instead of the
    /// window. Only later presses open it. seFlg controls whether the click sound plays.
    /// </summary>
    public void OpenWeaponLevelWindow(bool seFlg)
    {
        if (PlayerPrefs.GetInt("TrainingTyutorealFlg1") != 0)
        {
            if (!GlobalParam.windowOpenFlg[0])
            {
                setting.aDController.HideAd();

                if (PlayerPrefs.GetInt("TrainingTyutorealFlg10") == 0)
                {
                    setting.tyutorealControoler.CallShowText(10);
                }
                else
                {
                    if (seFlg)
                    {
                        setting.soundController.SoundPlay(SoundData.ClickSound);
                    }

                    GlobalParam.windowOpenFlg[0] = true;

                    meinMenuButton.SetActive(false);

                    weaponLevelUpWindow.ShowWindow();

                    backSheet.SetActive(true);
                }
            }
        }
    }

    /// <summary>
    /// Refused while slot 1 of the lock is set, so the window stays open until that inner state
    /// clears. It also brings back the banner ad, the main menu button and the back sheet, undoing
    /// the open.
    /// </summary>
    public void CloseLevelWeaponLevelWindow()
    {
        if (!GlobalParam.windowOpenFlg[1])
        {
            setting.aDController.ShowAd();

            setting.soundController.SoundPlay(2);
            weaponLevelUpWindow.CloseWindow();

            GlobalParam.windowOpenFlg[0] = false;
            meinMenuButton.SetActive(true);

            backSheet.SetActive(false);
        }
    }    

    /// <summary>
    /// Same gating as OpenWeaponLevelWindow, using tutorial 9. It opens the material view of a
    /// second WeaponLevelUpWindow instance.
    /// </summary>
    public void OpenMaterialEquipeWindow(bool seFlg)
    {
        if (PlayerPrefs.GetInt("TrainingTyutorealFlg1") != 0)
        {
            if (!GlobalParam.windowOpenFlg[0])
            {
                setting.aDController.HideAd();

                if (PlayerPrefs.GetInt("TrainingTyutorealFlg9") == 0)
                {
                    setting.tyutorealControoler.CallShowText(9);
                }
                else
                {
                    if (seFlg)
                    {
                        setting.soundController.SoundPlay(SoundData.ClickSound);
                    }

                    GlobalParam.windowOpenFlg[0] = true;

                    meinMenuButton.SetActive(false);

                    materialEqipeWindow.ShowMaterialWindow();

                    backSheet.SetActive(true);
                }
            }
        }
    }

    public void CloseMaterialEquipeWindow()
    {
        if (!GlobalParam.windowOpenFlg[1])
        {
            setting.aDController.ShowAd();

            setting.soundController.SoundPlay(2);
            materialEqipeWindow.CloseWindow();

            GlobalParam.windowOpenFlg[0] = false;
            meinMenuButton.SetActive(true);

            backSheet.SetActive(false);
        }
    }

    /// <summary>
    /// Gated on tutorial 1 and the lock like the other windows, but it has no tutorial step of its
    /// own before opening.
    /// </summary>
    public void OpenSkillSetWindow(bool seFlg)
    {
        if (PlayerPrefs.GetInt("TrainingTyutorealFlg1") != 0)
        {
            if (!GlobalParam.windowOpenFlg[0])
            {
                setting.aDController.HideAd();

                if (seFlg)
                {
                    setting.soundController.SoundPlay(SoundData.ClickSound);
                }

                GlobalParam.windowOpenFlg[0] = true;

                meinMenuButton.SetActive(false);

                setSkillWindow.OpenWindow();

                backSheet.SetActive(true);
            }
        }
    }

    public void CloseSkillSetWindow()
    {
        if (!GlobalParam.windowOpenFlg[1])
        {
            setting.aDController.ShowAd();

            setting.soundController.SoundPlay(2);

            setSkillWindow.CloseSetSkillWindow();

            GlobalParam.windowOpenFlg[0] = false;
            meinMenuButton.SetActive(true);

            backSheet.SetActive(false);
        }
    }

    /// <summary>
    /// Takes the lock and hides the main menu button, then passes type and both parameters to the
    /// yes/no controller. Other methods here use type 0 for getting a skill, 1 for a dungeon and 3
    /// for a starting stage.
    /// </summary>
    public void OpenYesNoWindow(int type, int param1, int param2)
    {
        if (!GlobalParam.windowOpenFlg[0])
        {
            setting.soundController.SoundPlay(SoundData.ClickSound);

            GlobalParam.windowOpenFlg[0] = true;

            meinMenuButton.SetActive(false);

            setting.yesNoButtonControoler.ShowYesNoWindow(type,param1,param2);
        }
    }

    /// <summary>
    /// Releases the lock without touching the ad or the back sheet, which this pair never changed.
    /// </summary>
    public void CloseYesNoWindow()
    {
        if (!GlobalParam.windowOpenFlg[1])
        {
            
            GlobalParam.windowOpenFlg[0] = false;
            meinMenuButton.SetActive(true);

            setting.yesNoButtonControoler.CloseYesNoWindow();
        }
    }

    /// <summary>
    /// The first press after tutorial 1 shows tutorial 6. Later presses open the yes/no window with
    /// type 0 directly and take the lock themselves.
    /// </summary>
    public void OpenGetSkillWindow()
    {
        if (PlayerPrefs.GetInt("TrainingTyutorealFlg1") != 0)
        {
            if (!GlobalParam.windowOpenFlg[0])
            {
                setting.aDController.HideAd();

                if (PlayerPrefs.GetInt("TrainingTyutorealFlg6") == 0)
                {
                    setting.tyutorealControoler.CallShowText(6);
                }
                else
                {
                    setting.soundController.SoundPlay(SoundData.ClickSound);

                    GlobalParam.windowOpenFlg[0] = true;
                    meinMenuButton.SetActive(false);

                    setting.yesNoButtonControoler.ShowYesNoWindow(0, 0, 0);
                }
            }
        }
    }

    /// <summary>
    /// Starts the gacha with the index from GetState.GetSkillIndex. Only the lock is set here; the
    /// ad and main menu button are left as they are.
    /// </summary>
    public void OpenGatyaWindow()
    {
        if (!GlobalParam.windowOpenFlg[0])
        {
            setting.soundController.SoundPlay(4);
            skillGatyaWindow.gameObject.SetActive(true);
            skillGatyaWindow.StartGetPark(GetState.GetSkillIndex());

            GlobalParam.windowOpenFlg[0] = true;
        }
    }

    /// <summary>
    /// Besides disabling the gacha object, it also hides its inner window object.
    /// </summary>
    public void CloseGatyaWindow()
    {
        if (!GlobalParam.windowOpenFlg[1])
        {
            setting.aDController.ShowAd();

            setting.soundController.SoundPlay(2);
            skillGatyaWindow.gameObject.SetActive(false);
            skillGatyaWindow.window.SetActive(false);

            GlobalParam.windowOpenFlg[0] = false;
        }
    }

    public void OpenHelpWindow()
    {
        if (PlayerPrefs.GetInt("TrainingTyutorealFlg1") != 0)
        {
            if (!GlobalParam.windowOpenFlg[0])
            {
                setting.aDController.HideAd();

                setting.soundController.SoundPlay(SoundData.ClickSound);
                GlobalParam.windowOpenFlg[0] = true;

                meinMenuButton.SetActive(false);

                helpControoler.ShowHelpList();

                backSheet.SetActive(true);
            }
        }
    }

    public void CloseHelpWindow()
    {
        if (!GlobalParam.windowOpenFlg[1])
        {
            setting.aDController.ShowAd();

            setting.soundController.SoundPlay(2);
            helpControoler.gameObject.SetActive(false);

            GlobalParam.windowOpenFlg[0] = false;
            meinMenuButton.SetActive(true);         
            backSheet.SetActive(false);
        }
    }

    public void OpenSettingWindow()
    {
        if (PlayerPrefs.GetInt("TrainingTyutorealFlg1") != 0)
        {
            if (!GlobalParam.windowOpenFlg[0])
            {
                setting.soundController.SoundPlay(SoundData.ClickSound);

                GlobalParam.windowOpenFlg[0] = true;
                meinMenuButton.SetActive(false);

                settingWindow.gameObject.SetActive(true);

                backSheet.SetActive(true);
            }
        }
    }

    public void CloseSettingWindow()
    {
        if (!GlobalParam.windowOpenFlg[1])
        {

            setting.soundController.SoundPlay(2);
            GlobalParam.windowOpenFlg[0] = false;
            meinMenuButton.SetActive(true);

            settingWindow.gameObject.SetActive(false);
            backSheet.SetActive(false);
        }
    }

    /// <summary>
    /// Hides the main menu button here; OpenYesNoWindow takes the lock. The choice between dialog
    /// types rests only on startStageFlg: true sends type 3, false sends type 1, with stage and num
    /// passed along.
    /// </summary>
    public void OpenDungeonWindow(int stage, int num, bool startStageFlg)
    {
        if (!GlobalParam.windowOpenFlg[0])
        {
            setting.soundController.SoundPlay(SoundData.ClickSound);

            meinMenuButton.SetActive(false);

            if (startStageFlg)
            {
                OpenYesNoWindow(3, stage, num);
            }
            else
            {
                OpenYesNoWindow(1, stage, num);  
            }
        }
    }

    /// <summary>
    /// If tutorial 8 is not done and a clear time is saved, it shows tutorial 8 instead. Otherwise
    /// it opens the dungeon list without taking the lock.
    /// </summary>
    public void OpenDungeonSelectWindow()
    {
        if (!GlobalParam.windowOpenFlg[0])
        {
            setting.aDController.HideAd();

            if (PlayerPrefs.GetInt("TrainingTyutorealFlg8") == 0 && PlayerPrefs.GetFloat("clearTime") != 0)
            {
                setting.tyutorealControoler.CallShowText(8);
            }
            else
            {
                backSheet.SetActive(true);

                meinMenuButton.SetActive(false);
                dungeonControoler.OpenDungeonWindow();

                setting.soundController.SoundPlay(SoundData.ClickSound);
            }            
        }
    }

    /// <summary>
    /// Doesn't touch the lock, matching OpenDungeonSelectWindow, which never took it.
    /// </summary>
    public void CloseDungeonSelectWindow()
    {
        if (!GlobalParam.windowOpenFlg[1])
        {
            setting.aDController.ShowAd();

            backSheet.SetActive(false);
            meinMenuButton.SetActive(true);

            dungeonControoler.gameObject.SetActive(false);

            setting.soundController.SoundPlay(2);
        }
    }

    /// <summary>
    /// The first press after tutorial 1 shows tutorial 7. Later presses open the demon bonus window
    /// behind the back sheet.
    /// </summary>
    public void OpenDemonPowerWindow()
    {
        if (PlayerPrefs.GetInt("TrainingTyutorealFlg1") != 0)
        {
            if (!GlobalParam.windowOpenFlg[0])
            {
                setting.aDController.HideAd();

                if (PlayerPrefs.GetInt("TrainingTyutorealFlg7") == 0)
                {
                    setting.tyutorealControoler.CallShowText(7);
                }
                else
                {
                    backSheet.SetActive(true);

                    GlobalParam.windowOpenFlg[0] = true;
                    meinMenuButton.SetActive(false);

                    demonsBonusWindow.OpenWindow();

                    setting.soundController.SoundPlay(SoundData.ClickSound);
                }
            }
        }
    }

    public void CloseDemonsPowerWindow()
    {
        if (!GlobalParam.windowOpenFlg[1])
        {
            setting.aDController.ShowAd();

            backSheet.SetActive(false);
            setting.soundController.SoundPlay(2);
            meinMenuButton.SetActive(true);

            demonsBonusWindow.gameObject.SetActive(false);

            GlobalParam.windowOpenFlg[0] = false;
        }
    }

    public void OpenShopWindow( bool seFlg)
    {
        if (PlayerPrefs.GetInt("TrainingTyutorealFlg1") != 0)
        {
            if (!GlobalParam.windowOpenFlg[0])
            {
                GlobalParam.windowOpenFlg[0] = true;
            }
        }
    }

    public void CloseShopWindow()
    {
        if (!GlobalParam.windowOpenFlg[1])
        {
            setting.aDController.ShowAd();

            setting.soundController.SoundPlay(2);
            weaponLevelUpWindow.CloseWindow();

            GlobalParam.windowOpenFlg[0] = false;
            meinMenuButton.SetActive(true);

            backSheet.SetActive(false);
        }
    }

    /// <summary>
    /// Runs toward position 1 with the sprite unflipped and hides the centre buttons. The run
    /// animation starts before the tween, and StopMove is scheduled after 1 second.
    /// </summary>
    public void GoDungeonMenuButton()
    {
        if (!GlobalParam.windowOpenFlg[0])
        {
            playerAnime.SetInteger("AnimState", 1);
            playerAnime.PlayInFixedTime("Vampire_Run", -1);
            Invoke("StopMove", 1.0f);

            moveType = 1;

            playerTween.from = player.transform.position;
            playerTween.to = playerPos[1];

            playerTween.ResetToBeginning();
            playerTween.PlayForward();

            buttonGroop[0].SetActive(false);

            player.GetComponent<SpriteRenderer>().flipX = false;
        }
    }

    /// <summary>
    /// Mirrors GoDungeonMenuButton toward position 2, with the sprite flipped.
    /// </summary>
    public void GoStrongMenuButton()
    {
        if (!GlobalParam.windowOpenFlg[0])
        {
            playerAnime.SetInteger("AnimState", 1);
            playerAnime.PlayInFixedTime("Vampire_Run", -1);
            Invoke("StopMove", 1.0f);

            moveType = 2;

            buttonGroop[0].SetActive(false);

            player.GetComponent<SpriteRenderer>().flipX = true;

            playerTween.from = player.transform.position;
            playerTween.to = playerPos[2];

            playerTween.ResetToBeginning();
            playerTween.PlayForward();
        }
    }

    /// <summary>
    /// Hides both side button groups, since either may be showing. It flips the sprite from its
    /// current state, so the player faces back toward the centre from either side.
    /// </summary>
    public void BackCenterButton()
    {
        if (!GlobalParam.windowOpenFlg[0])
        {
            buttonGroop[1].SetActive(false);
            buttonGroop[2].SetActive(false);

            playerAnime.SetInteger("AnimState", 1);
            playerAnime.PlayInFixedTime("Vampire_Run", -1);
            Invoke("StopMove", 1.0f);

            moveType = 0;

            player.GetComponent<SpriteRenderer>().flipX = !player.GetComponent<SpriteRenderer>().flipX;

            playerTween.from = player.transform.position;
            playerTween.to = playerPos[0];

            playerTween.ResetToBeginning();
            playerTween.PlayForward();
        }
    }


    /// <summary>
    /// Runs from the Invoke in the three movement buttons. Any moveType outside 0–2 leaves all
    /// button groups hidden.
    /// </summary>
    void StopMove()
    {
        MoveFlg = false;

        playerAnime.SetInteger("AnimState", 0);
        playerAnime.PlayInFixedTime("Vampire_Idle", -1);

        switch (moveType)
        {
            case 0:
                buttonGroop[0].SetActive(true);
                break;
            case 1:
                buttonGroop[1].SetActive(true);
                break;
            case 2:
                buttonGroop[2].SetActive(true);
                break;
        }
    }

    

    /// <summary>
    /// Timeline from the call: at 0 s the magic start animation, the effect and the fade begin. At
    /// 0.3 s the loop animation starts, and at 1.25 s the effect's DOTween animation plays
    /// backwards. The back sheet and dungeon list are hidden first.
    /// </summary>
    public void AreaMoveAnimation()
    {
        backSheet.SetActive(false);
        dungeonControoler.gameObject.SetActive(false);

        playerAnime.PlayInFixedTime("MagicAnimationStart", -1);
        Invoke("MagicAnimation_Loop", 0.3f);

        areaMoveEff.SetActive(true);
        Invoke("EndAreaMoveAnimation", 1.25f);
        StartCoroutine("PlayerAlfa");

        setting.soundController.SoundPlay(23);
    }

    void EndAreaMoveAnimation()
    {
        areaMoveEff.GetComponent<DOTweenAnimation>().DOPlayBackwards();
    }

    void MagicAnimation_Loop()
    {
        playerAnime.PlayInFixedTime("MagicAnimation_Loop", -1);
    }

    /// <summary>
    /// Lowers alpha by 0.067 every 0.1 s. After 10 steps (1 s) it is 0.33, and after 15 steps it is
    /// about zero. The loop has no exit, so it runs until the coroutine is stopped or its object is
    /// disabled.
    /// </summary>
    IEnumerator PlayerAlfa()
    {
        while (true)
        {
            cahngeAlpha -= 0.067f;
            playerAnime.gameObject.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, cahngeAlpha);

            yield return new WaitForSeconds(0.1f);
        }
    }
}
