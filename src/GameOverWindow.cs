/*
 * Shows the end-of-run screen: ShowWindow(false) first checks for a way to keep playing (an ad
 * button, a stored retry count or a one-time continue that costs half the collected souls) and, if
 * one applies, opens the retry window instead. CloseRetryWindow re-enters ShowWindow with true,
 * which skips those checks and shows the results. The three result texts appear one by one by
 * timed Invoke calls, and only after the last one has appeared does GameendButton bank the demon
 * points and return home. RetryButton spends a retry first, else the continue.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameOverWindow : MonoBehaviour
{
    public GameControoler gameControooler;
    public Text[] text;
    public GameObject retryButton;
    public Text[] resultButtonText;

    public Text hintText;

    /// <summary>
    /// Kept so GameendButton adds exactly the value shown in text[2].
    /// </summary>
    int point;
    //relive
    public GameObject adMoviewButton;
    public GameObject retryWindow;

    /// <summary>
    /// Set only by ShowText3, so the end button does nothing until every result line has been
    /// revealed.
    /// </summary>
    bool ShowEndFlg;

    string[] HintTextJP = {
        "ステージスキップすればそれだけトータルクリアタイムを短縮でき、獲得できるブラッドポイントなどの報酬が多くなる",
        "ステージを早くクリアするほど多くのステージをスキップすることができるようになる",
        "ステージスキップをするとゲーム難易度は上がるが、ドロップする魔石のレベルも上がる",
        "敵の攻撃がヒットする直前に通常攻撃をするとパリィが発生する",
        "パリィを使えば敵を倒す時間を短くできる",
        "攻撃に予備動作がある敵はパリィを狙える",
        "攻撃ボタンを押しっぱなしにすると連続攻撃\n連続攻撃はジャンプ中にも可能",
        "ジャンプ攻撃は移動しながら攻撃することができる\n敵の遠距離攻撃を弾き返しながら進みたい時などに有効だ",
        "ジャンプ攻撃は攻撃ヒット時の敵のノックバック距離が短くなるので間合いを詰めながら攻撃できる",
        "敵が撃ってくる遠距離攻撃は通常攻撃で弾き返すことができる",
        "敵に与えるダメージは敵に近いほど大きくなる\nなるべく敵を引きつけて攻撃しろ",
        "稀に現れる商人は倒すと魔石を必ず落とす",
    };

    public void ShowWindow(bool ShowGameoverWindowFlg)
    {
        bool retryFlg = false;
        // With true, all retry offers are skipped, so retryFlg stays false and the results are
        // shown.
        if (ShowGameoverWindowFlg == false)
        {
            if (gameControooler.setting.aDController.unityAdsButton.CheckGameOverAdButton() == true)
            {
                adMoviewButton.SetActive(true);
                retryFlg = true;
            }
            else
            {
                adMoviewButton.SetActive(false);
            }
            // A stored retry takes priority; the half-soul continue is offered only when there are
            // none and ContenueNum is still 0.
            if (PlayerPrefs.GetInt("RetryNum") > 0)
            {
                retryButton.SetActive(true);
                resultButtonText[1].gameObject.SetActive(true);
                resultButtonText[1].text = "リザレクト\n残り回数 " + PlayerPrefs.GetInt("RetryNum");
                retryFlg = true;
            }
            else if (PlayerPrefs.GetInt("ContenueNum") == 0)
            {
                retryButton.SetActive(true);
                resultButtonText[0].gameObject.SetActive(true);
                // Shows the cost as half the souls, truncated: 15 souls gives 7, matching what
                // RetryButton deducts.
                resultButtonText[0].text = ((int)(gameControooler.setting.battleViwe.getSoulNum * 0.5f)).ToString();
                retryFlg = true;
            }
            else
            {
                retryButton.SetActive(false);
            }
        }
        if (retryFlg == true)
        {
            retryWindow.SetActive(true);
            gameObject.SetActive(false);
        }
        else
        {
            gameObject.SetActive(true);
            retryWindow.SetActive(false);
            if (PlayerPrefs.GetFloat("LastClearTime") > 0.0f)
            {
                // Stored stage and area indices start at zero, so stage 0 area 2 shows as "1 - 3".
                text[0].text = (PlayerPrefs.GetInt("LastClearStage") + 1) + " - " + (PlayerPrefs.GetInt("LastClearStageArea") + 1);
                // Seconds split into minutes and seconds: 125.4 gives "02:05".
                text[1].text = Mathf.Floor(PlayerPrefs.GetFloat("LastClearTime") / 60).ToString("00") + ":" + Mathf.Floor(PlayerPrefs.GetFloat("LastClearTime") % 60).ToString("00");
                point = GetState.GetDemonPoint();
                text[2].text = "+" + point;
            }
            else
            {
                text[0].text = " - ";
                text[1].text = "-";
                point = GetState.GetDemonPoint();
                text[2].text = "+" + point;
            }
            // While TrainingTyutorealFlg5 is 0, both the retry and ad buttons are hidden.
            if (PlayerPrefs.GetInt("TrainingTyutorealFlg5") == 0)
            {
                retryButton.SetActive(false);
                adMoviewButton.SetActive(false);
            }
            // Staggered by 0.35 s so each line appears with its own sound.
            Invoke("ShowText1", 0.35f);
            Invoke("ShowText2", 0.7f);
            Invoke("ShowText3", 1.05f);
            // The int overload of Random.Range excludes the upper bound, so any index is valid.
            hintText.text = HintTextJP[Random.Range(0, HintTextJP.Length)];
        }
    }

    void ShowText1()
    {
        text[0].gameObject.SetActive(true);
        gameControooler.setting.soundController.SoundPlay(SoundData.ClickSound);
    }

    void ShowText2()
    {
        text[1].gameObject.SetActive(true);
        gameControooler.setting.soundController.SoundPlay(SoundData.ClickSound);
    }

    void ShowText3()
    {
        text[2].gameObject.SetActive(true);
        gameControooler.setting.soundController.SoundPlay(SoundData.LvupSound);
        ShowEndFlg = true;
    }

    public void GameendButton()
    {
        if (ShowEndFlg)
        {
            //demonpoint
            PlayerPrefs.SetInt("HaveDemonPower", PlayerPrefs.GetInt("HaveDemonPower") + point);
            gameObject.SetActive(false);
            gameControooler.BackHomeButton();
        }
    }

    public void RetryButton()
    {
        if (PlayerPrefs.GetInt("RetryNum") > 0)
        {
            // Uses up one retry before handing control back to the game controller.
            PlayerPrefs.SetInt("RetryNum", PlayerPrefs.GetInt("RetryNum") - 1);
            gameObject.SetActive(false);
            gameControooler.RetryButton();
        }
        else if (PlayerPrefs.GetInt("ContenueNum") == 0)
        {
            gameObject.SetActive(false);
            // Marks the continue as used, so it isn't offered again while the value stays 1.
            PlayerPrefs.SetInt("ContenueNum", 1);
            // Removes the truncated half: 15 souls minus 7 leaves 8, which is then saved.
            gameControooler.setting.battleViwe.getSoulNum -= (int)(gameControooler.setting.battleViwe.getSoulNum * 0.5f);
            PlayerPrefs.SetInt("HaveSoul", gameControooler.setting.battleViwe.getSoulNum);
            gameControooler.RetryButton();
        }
    }

    public void CloseRetryWindow()
    {
        ShowWindow(true);
    }
}
