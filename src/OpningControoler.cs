/*
 * Plays a click-paced story sequence. It shows either the opening narration or, when
 * GlobalParam.endingFlg is set, the ending scene, and takes the Japanese or English table
 * according to GlobalParam.langage. Awake starts the background music and schedules the first
 * line. Each accepted click in DoClick advances nowTextNum and reverses the current label's
 * animation, then after a short delay CallShowText shows the next row through ShowText or
 * finishes. The second column of each row picks which TextLabel shows the line and, in the ending,
 * which speaker object appears. Clicks are locked for three seconds after each line and during the
 * scripted kill at ending row 13; at the end the scene returns to Home, directly for the opening
 * or through the ending window's button.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;


public class OpningControoler : MonoBehaviour {

	public AudioClip[] audioClip;
	public Text[] TextLabel;
	public AudioSource audio;//SE
	public GameObject feed, endingWindow, skipButton;
	/// <summary>
	/// Label value that InstanceText looks for in the opening table's second column; nothing here
	/// assigns it, so it stays 0 and matches the first row.
	/// </summary>
	private int nowID;
	/// <summary>
	/// Index of the current row, shared by whichever table is active; DoClick increments it, and
	/// ShowText keys its scripted ending events to its raw value.
	/// </summary>
	private int nowTextNum;
	private AudioSource BGMObj;
	public AudioClip[] BGM;
	public GameObject instanceBGMObj;
	public SpriteRenderer enemySprite;
	public GameObject seenObj;
	/// <summary>
	/// TextLabel index used by the last ShowText call, so DoClick can play that label's animation
	/// backwards.
	/// </summary>
	private int tmpTextNum;
	public GameObject[] charaText;
	public Animator playerAnime, enemyAnime;
	public GameObject slashEff;
	/// <summary>
	/// clickActive opens the click window, NoClickFlg blocks clicks during the kill sequence, and
	/// DeadEnemyFlg starts the enemy fade in Update.
	/// </summary>
	private bool clickActive, NoClickFlg, DeadEnemyFlg;
	public GameObject backFeed;

    /// <summary>
    /// Each row holds the displayed text and, as an integer string, the TextLabel index that shows
    /// it; 0 is narration, and in the ending 1 and 2 also select charaText[0] or charaText[1].
    /// </summary>
    private string[,] OpningTextJP = new string[,]
    {
        {"かつて\n\n人間と魔族による\n\n地上の覇権を巡る争いがあった","0"},
	    {"強大な力を誇る魔族に対して\n\n人間は次第に劣勢に立たされていった", "0"},
	    {"しかし\n\n人間たちの中に\n\n一人の英雄が現れる", "0"},
	    {"彼の名は\n\nアレス", "0"},
	    {"彼は次々に魔族を打ち倒し\n\nついには\n\n魔族の王グウェインをも追い詰めた", "0"},
	    {"アレスとグウェインは\n\n激しく戦い\n\nそして最後には\n\nアレスが勝った", "0"},
	    {"グウェインの屍を前にしたアレスは\n\nグウェインの持っていた\n\n絶大な力を強く欲した", "0"},
	    {"そしてアレスは\n\nグウェインの屍を\n\n<color=#ff0000>喰らった</color>", "0"},
	    {"魔族の王の力を手に入れたアレスは\n\nその圧倒的な力で\n\n人間と魔族を屈服させ\n\n地上の王となった", "0"},
	    {"月日は流れ", "0"},
	    {"アレスに\n\n一人の女の子が生まれた", "0"},
	    {"しかし彼女の中には\n\nかつてアレスに喰われた\n\n魔族の王グウェインの思念が\n\n宿っていた", "0"},
	    {"初めは微弱であった\n\nグウェインの思念は\n\n月日とともに大きくなっていった", "0"},
	    {"そしてついには\n\n宿主であるアレスの娘の意識を\n\n完全に支配するまでになった", "0"},
	    {"- 復讐の時は来た -", "0"},
	    {"グウェインは\n\nアレスに復讐を果たすべく\n\nかつての力を取り戻す旅に\n\n出たのだった", "0"}
    };

    /// <summary>
    /// Has 14 rows against the Japanese table's 16; see CallShowText for how the opening count is
    /// bounded.
    /// </summary>
    private string[,] OpningTextEN = new string[,]
    {
        { "Long, long ago,", "0"},
	    {"a man discovered alchemy. ", "0"},
	    {"Using this art to improve his station,\n\nthe man became king of a small country. ", "0"},
	    {"This man, known as 'the King of Alchemy,'\n\nhad ambitions to expand his country's territory,\n\nand carried out a ritual for this purpose. ", "0"},
	    {"-Summoning a god from another world-", "0"},
	    {"If the summoning had succeeded,\n\nhe would gain power beyond measure", "0"},
	    {"But alas, it failed. ", "0"},
	    {"The god he summoned\n\nkilled the King of Alchemy,\nL\naid ruin to his kingdom,\n\nAnd brought darkness to the world. ", "0"},
	    {"-Time passes-", "0"},
	    {"One brave man\n\nentered the ruined castle\n\nOf the King of Alchemy. ", "0"},
	    {"This man was\n\nThe King of Alchemy's son.\n\nWhen the kingdom was destroyed,\n\nHe was the sole survivor. ", "0"},
	    {"His father, the King of Alchemy of Alchemy,\n\npassed the art on to him,\n\nAnd he returned to get his revenge,", "0"},
	    {"and repel the darkness covering the world,", "0"},
	    {"he set out to destroy the god once and for all. ", "0"},
    };

    private string[,] EndingTextJP = new string[,]
    {
        {"久しいな\nアレス","1"},
	    {"グウェイン・・・!\nまさか貴様が\n我が娘に宿っていたとは・・!","2"},
	    {"我が肉体を喰らい\n力を手に入れるとは・・・","1"},
	    {"まったく\nおぞましいことをしたものだ・・・","1"},
	    {"だが\nそのおかげでこうして\n私は蘇ることができた","1"},
	    {"皮肉なものだな・・・","1"},
	    {"我が娘の体を乗っ取り\n父である私に\n刃を向けさせたお前こそ\n魔族にふさわしいおぞましさよ","2"},
	    {"似た者同士と言うわけか","1"},
	    {"グウェイン!\nあああ!!\nグウェイン!!!","2"},
	    {"貴様をもう一度殺し\n喰らってくれる!","2"},
	    {"アレスよ・・・","1"},
	    {"力に魅入られなければ\n真の英雄となれたものを!!","1"},
	    {"黙れ!\nグウェイン!!!!!","2"},
	    {"グハァァァっぁ!!","2"},
	    {"・・・・","1"},
	    {"終わった","1"},
	    {"力を求めた者の末路\n見させてもらったぞ\nアレス","1"},
	    {"あの時、\nもし私がお前に勝っていたら","1"},
	    {"ここで斬られていたのは\nこの私であったかもしれぬな・・・","1"},
	    {"こうしてアレスとグウェインの\n\n長きに渡る戦いは終わった", "0"},
	    {"アレスを上回る力を手に入れた\n\nグウェインだったが", "0"},
	    {"その後\n\nその姿を地上に現すことは\n\nなかったと言う", "0"},
	    {"E N D", "0"}
    };

    private string[,] EndingTextEN = new string[,]
    {
        {"With a bloodcurdling shriek of agony,\n\nthe god from another world disappears\n\nbefore your eyes.","0"},
	    {"The room becomes so quiet and still\n\nthat the battle that raged up\n\nuntil now seems like a lie.","0"},
	    {"You put everything you had into the fight,\n\nand you collapse from exhaustion\n\non the spot.","0"},
	    {"The cold silence of the space\n\nis broken only by your heartbeat\n\nGradually slowing down. ","0"},
        {"\"Has the shroud of darkness been cleared\n\naway from the world?\"","0"},	
	    {"There's no way for you\n\nto know the answer.", "0"},
        {"However, \n\ngetting revenge for your father's death\n\nmakes you feel at ease. ","0"},
        {"The pain is gone. ", "0"},
        {"The rage and terror as well. ", "0"},
        {"This is the conclusion you longed for. ", "0"},
        {"The light gradually fades from your eyes,\n\nand the stillness in the room is now \n\nComplete. ", "0"},
        {"Now that the god from another world is gone,\n\nwill the light come back to this one? ", "0"},
        {"You fought without knowing the answer,\n\nand now you die without knowing. ", "0"},
        {"This is the story of a hero. ", "0"},
        {"END", "0"}
    };

	/// <summary>
	/// Enemy sprite alpha, lowered from 1 once DeadEnemyFlg is set.
	/// </summary>
	private float cahngeAlpha = 1;

	void Awake() {

		// The first line appears after one second, but clicks only open after three, so an early
		// click cannot skip it.
		Invoke ("InstanceText", 1);
		Invoke ("ClickActiveFlgOn", 3);
		// Stored volumes are read as 0 to 100 and scaled to the AudioSource range of 0 to 1, e.g.
		// 80 becomes 0.8; a missing key reads as 0.
		audio.volume = PlayerPrefs.GetFloat ("SEVol") / 100;

		// Reuses a music object carried over from another scene and switches its clip to the
		// ending track when endingFlg is set.
		if (GameObject.FindWithTag("BGMObj")!=null) {
			BGMObj = GameObject.FindWithTag ("BGMObj").GetComponent<AudioSource> ();
			BGMObj.volume = PlayerPrefs.GetFloat ("BGMVol") / 100;
		if (GlobalParam.endingFlg) {
				BGMObj.clip = BGM[1];
			} else {
				BGMObj.clip = BGM [0];
			}
			BGMObj.Play ();

		} else if (GameObject.FindWithTag("BGMObj")==null) {
			// Without one, a fresh copy of the prefab is marked to persist and starts with BGM[0]
			// whatever endingFlg holds.
			GameObject instanceObj = Instantiate (instanceBGMObj);
			instanceObj.GetComponent<AudioDontDestroy> ().notDestroyFlg = true;
			BGMObj = instanceObj.GetComponent<AudioSource> ();
			BGMObj.volume = PlayerPrefs.GetFloat ("BGMVol") / 100;
			BGMObj.clip = BGM [0];
			BGMObj.Play ();
		}
	}

	void Update() {
		// GetMouseButton is true every frame the button is held, but DoClick clears clickActive on
		// its first accepted call, so holding advances at most one line per three-second window.
		if (Input.GetMouseButton(0)) {
			DoClick ();
		}
		if (DeadEnemyFlg) {
			// Fixed step per frame: alpha goes from 1 to 0 after 200 frames.
			cahngeAlpha-=0.005f;
			enemySprite.color = new Color (1, 1, 1, cahngeAlpha);
		}
	}
		
	private void ChangeSean(){
		GlobalParam.windowOpenFlg [0] = false;
		Application.LoadLevel ("Home");
	}
		
	private void ClickActiveFlgOn(){
		// Cancelling pending calls lets the schedules from Awake and DoClick collapse into a
		// single unlock.
		CancelInvoke ("ClickActiveFlgOn");
		clickActive = true;
		Debug.Log("aaa");
	}

	private void InstanceText(){
        if (GlobalParam.endingFlg)
        {
            for (int i = 0; i < EndingTextJP.GetLength(0); i++)
            {
                clickActive = false;
                seenObj.SetActive(false);
                // The loop body runs once at most because of the break, so the ending always
                // starts with the label named in the first row of the current language's table.
                ShowText(int.Parse((GlobalParam.langage == 0 ? EndingTextJP : EndingTextEN)[i, 1]));
                break;
            }
        }
        else {

            for (int i = 0; i < OpningTextJP.GetLength(0); i++)
            {
                // Every opening row carries label 0 and nowID stays 0, so the first row matches
                // and the opening starts on TextLabel 0.
                if (int.Parse(OpningTextJP[i, 1]) == nowID)
                {
                    clickActive = false;
                    seenObj.SetActive(true);
                    TextLabel[0].gameObject.SetActive(true);

                    ShowText(0);
                    break;
                }
            }
        }
	}

	/// <summary>
	/// num is the TextLabel index from a row's second column; the row text itself comes from
	/// nowTextNum.
	/// </summary>
	private void ShowText(int num){
		tmpTextNum = num;
		TextLabel [num].text = string.Empty;

        string[,] targetStr;
        if (GlobalParam.endingFlg)
        {
            // Label 1 shows the first speaker object and label 2 the second; label 0 leaves both
            // hidden as DoClick left them.
            if (num == 1)
            {
                charaText[0].SetActive(true);
                charaText[1].SetActive(false);
            }
            else if (num == 2)
            {
                charaText[1].SetActive(true);
                charaText[0].SetActive(false);
            }

            // These row numbers are checked the same way whichever language table is active; row
            // 19 brings the scene object back.
            if (nowTextNum == 19)
            {
                seenObj.SetActive(true);
            }
            else if (nowTextNum == 13) {
				Time.timeScale = 0.2f;
				playerAnime.PlayInFixedTime ("Vampire_AttackHeavy",-1);
				enemyAnime.enabled = true;
                enemyAnime.PlayInFixedTime("Attack", -1);
                enemyAnime.SetInteger("AnimState", 3);
                Invoke ("Hit", 0.6f);
				Invoke ("ShowSlashEff", 0.10f+0.03f);
                Invoke ("HideSlashEff", 1f);
				Invoke ("EndEnemyDead", 1f+1.5f);
				// Blocks DoClick until EndEnemyDead clears it.
				NoClickFlg = true;

			}
            if (GlobalParam.langage == 0)
            {
                targetStr = EndingTextJP;
            }
            else {
                targetStr = EndingTextEN;
            }
        }
        else 
        {
            if (GlobalParam.langage == 0)
            {
                targetStr = OpningTextJP;
            }
            else
            {
                targetStr = OpningTextEN;
            }
        }



		// Clearing the label instantly before the three-second DOText reveal makes each line type
		// in from empty.
		if (nowTextNum < targetStr.GetLength(0)) {
			TextLabel [num].DOText (string.Empty, 0f);
			TextLabel [num].DOText (targetStr [nowTextNum,0], 3f).Play ();
			TextLabel [num].GetComponent<DOTweenAnimation> ().DOPlayForward ();
		} else {
			// Reached in the English opening, whose 14 rows are fewer than the 16 that
			// CallShowText checks against.
			EndOpning();

		}

	}

	/// <summary>
	/// Hides the enemy and reopens clicks once the kill sequence is over.
	/// </summary>
	private void EndEnemyDead(){
		enemySprite.gameObject.SetActive (false);
		NoClickFlg = false;
	}
    private void Hit()
    {
        enemyAnime.PlayInFixedTime("Dead", -1);
        // Leaves audioClip[0] as the clip DoClick plays on later clicks, replacing the slash sound
        // that ShowSlashEff set just before.
        GetComponent<AudioSource>().clip = audioClip[0];
    }
	private void ShowSlashEff(){
		slashEff.SetActive (true);
		GetComponent<AudioSource> ().clip = audioClip [1];
		GetComponent<AudioSource> ().Play ();
	}
	private void HideSlashEff(){
		slashEff.SetActive (false);
		// Restores normal speed, so the remaining Invoke delay and the fade run at the usual rate.
		Time.timeScale = 1;
		DeadEnemyFlg = true;
	}
	private void DeadEnemy(){
		DeadEnemyFlg = true;
	}

	/// <summary>
	/// Public, so a UI event can call it as well as Update.
	/// </summary>
	public void DoClick(){
		if (clickActive && !NoClickFlg) {
			GetComponent<AudioSource> ().Play ();
            string[,] targetStr;
            if (GlobalParam.endingFlg)
            {
                if (GlobalParam.langage == 0)
                {
                    targetStr = EndingTextJP;
                }
                else
                {
                    targetStr = EndingTextEN;
                }
            }
            else {
                if (GlobalParam.langage == 0)
                {
                    targetStr = OpningTextJP;
                }
                else
                {
                    targetStr = OpningTextEN;
                }
            }

            // Advancing before CallShowText runs means the next row is the one shown.
            nowTextNum++;
			// Clicks reopen after three seconds, the same length as the text reveal.
			Invoke ("ClickActiveFlgOn", 3);

			// The 0.3 second delay lets the current label's reverse animation play first, and
			// cancelling first keeps repeated calls from queueing more than one.
			CancelInvoke ("CallShowText");
			Invoke ("CallShowText", 0.3f);

			TextLabel [tmpTextNum].GetComponent<DOTweenAnimation> ().DOPlayBackwards ();
			clickActive = false;
			charaText [0].SetActive (false);
			charaText [1].SetActive (false);

		}



	}
	private void CallShowText(){
        if (GlobalParam.endingFlg)
        {
            // The row count and label column are read from the table for the current language,
            // as ShowText reads the line text.
            string[,] endingStr = GlobalParam.langage == 0 ? EndingTextJP : EndingTextEN;
            if (nowTextNum < endingStr.GetLength(0))
            {
                ShowText(int.Parse(endingStr[nowTextNum,1]));
            }
            else 
            {
                OpenEndingWindow();
            }
        }
        else {
            // Bounds and labels come from the Japanese table whichever language is active; in
            // English, rows 14 and 15 still pass here and ShowText ends the opening.
            if (nowTextNum < OpningTextJP.GetLength(0))
            {
                ShowText(int.Parse(OpningTextJP[nowTextNum, 1]));
            }
            else
            {
                EndOpning();

            }
        }

	}
	private void EndOpning(){
		// The skip button is hidden so a skip during the two-second wait cannot start the exit
		// again.
		skipButton.SetActive (false);
		backFeed.SetActive (true);
		Invoke("ChangeSean",2f);
	}
	private void OpenEndingWindow(){
		skipButton.SetActive (false);
		endingWindow.SetActive (true);
        if (GlobalParam.langage == 0)
        {
            endingWindow.GetComponentInChildren<Text>().text = "ゲームクリアおめでとうございます！\n\nここまでゲームをプレイしてくださり\n\n本当にありがとうございました！";
        }
        else
        {
            endingWindow.GetComponentInChildren<Text>().text = "Thank you for playing the game up to this point!\n\nAnd an extra dungeon has been added!";

        }
	}

	/// <summary>
	/// Clearing endingFlg means the next visit to this scene plays the opening, and the clear is
	/// also recorded in PlayerPrefs under EndingFlg.
	/// </summary>
	public void EndingButton(){
		backFeed.SetActive(true);
		endingWindow.gameObject.SetActive (false);
		Invoke ("ChangeSean", 3);
		GlobalParam.endingFlg = false;
		PlayerPrefs.SetInt ("EndingFlg", 1);
	}

	public void SkipButton(){
		// Plays audioClip[0] once on the SE source and hides the narration label before jumping to
		// the end.
		audio.PlayOneShot (audioClip[0]);
		TextLabel [0].gameObject.SetActive (false);
		if (GlobalParam.endingFlg) {
			// In the ending, skipping goes straight to the thanks window with the scene object
			// visible and bypasses the kill sequence.
			seenObj.SetActive (true);
			OpenEndingWindow ();
		} else {
			EndOpning ();
		}
	}

}
