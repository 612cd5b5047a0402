/*
 * Shows an in-game help screen with a topic list and a paged text view in Japanese or English,
 * chosen by GlobalParam.langage (0 is Japanese, anything else English). ShowHelpList fills the
 * list labels with topic titles. ShowTextList opens a topic by finding its first row in the
 * language's text table. ShowText then shows one row at a time, and NextButton and BackButton step
 * through neighbouring rows. The shared fields nowID and nowTextNum carry the open topic and row
 * between these calls, so a topic must be opened before paging.
 */
using UnityEngine;
using UnityEngine.UI;

public class HelpControoler : MonoBehaviour {

	public Text TitleLabel;
	public Text TextLabel;
	public GameObject textWindow;
	public GameObject helpListWindow;
	public GameObject nextButton;
	public GameObject backButton;
	/// <summary>
	/// List labels filled by index, so label i shows the title of topic i in the current language.
	/// </summary>
	public Text[] titleLabel;
	int startNum;
	/// <summary>
	/// Topic currently open. ShowText compares the IDs of neighbouring rows against it to decide
	/// which paging buttons to show.
	/// </summary>
	int nowID;
	/// <summary>
	/// Row index into the current language's text table. NextButton and BackButton step from this
	/// value by one.
	/// </summary>
	int nowTextNum;

	public SoundController soundController;

	/// <summary>
	/// Indexed by topic ID, the same number stored as text in the second column of HelpTextJP.
	/// </summary>
	string[] HelpTitleJP = new string[]{"このゲームについて","クリアタイムとステージスキップについて","エリアクリアと報酬について","ゲームオーバーについて","魔石について","アビリティについて","ブラッドポイントについて","テクニック講座:パリィ","テクニック講座:連続攻撃","テクニック講座:ジャンプ攻撃","テクニック講座:弾き返し","テクニック講座:敵との距離とダメージ","リザレクトについて"};
	string[] HelpTitleEn = new string[]{"How to proceed with this game","About abilitys","About stamina","About item BOX","About level","About item creation","About parks","About searching","About the explorer","About gameover","About Survival Mode"};

	/// <summary>
	/// Each row holds a text and its topic ID as a string. Paging moves only between adjacent rows
	/// and stops where the ID changes, so every topic's rows must be contiguous. For example, topic
	/// 3 occupies rows 11 to 16.
	/// </summary>
	string[,] HelpTextJP = new string[,]{
		{"このゲームはタイムアタック型アクションゲームです","0"},
		{"このゲームでは早くステージをクリアするほどプレイヤーが有利になっていきます","0"},
		{"出現する敵を避けたり倒したりしながら、とにかく最速でステージを駆け抜けましょう","0"},
		{"ステージをクリアするとその時のクリアタイムに応じて次のステージ以降をスキップできるようになります","1"},
		{"早くクリアするほど多くのステージをスキップすることができるようになります","1"},
		{"ステージスキップすればそれだけトータルクリア時間を短縮できるので、獲得できるブラッドポイントなどの報酬を多くできます","1"},
		{"ただしステージスキップするとその分ゲームの難易度が上がるので、今の自分の強さを考慮しながらどれくらいステージをスキップするか決めましょう","1"},
		{"ゲーム難易度が上がると獲得できる魔石のレベルも上がるので、強い魔石が欲しい時にもステージスキップで難易度を上げるとよいでしょう","1"},
		{"最終ステージをクリアするとそのエリアはクリアとなります","2"},
		{"エリアをクリアするとそれまでにかかった時間に応じて報酬を受け取ることができます","2"},
		{"早くクリアするほど沢山の報酬が手に入るのでエリアスキップを駆使して最速でクリアを目指しましょう","2"},
		{"このゲームでは背後から迫り来る黒い霧に触れるとゲームオーバーとなります","3"},
		{"黒い霧はゆっくりとプレイヤーに近ずいてきますので追いつかれないようにしてください","3"},
		{"ゲームオーバーになるとブラッドポイントが獲得できます","3"},
		{"ブラッドポイントは血の祭壇でグウェインを強化する際に使用できます","3"},
		{"ただしゲームオーバーになると装備品のレベルが初期値に戻り、獲得していたアビリティも全て失ってしまいます","3"},
		{"ソウルや魔石は失いません","3"},
		{"敵を倒すと稀に魔石を落とすことがあります","4"},
		{"魔石には様々な効果があり、装備することでその効果が発揮されます","4"},
		{"最大5つまで装備できるようになります","4"},
		{"アビリティはソウルを使うことで獲得することができます","5"},
		{"獲得できるアビリティはランダムなので、毎回手に入ったアビリティにあった方法でステージを攻略していきましょう","5"},
		{"アビリティはアビリティアイコンをタップすると使用できます","5"},
		{"一度使用したアビリティは一定時間使用できなくなります","5"},
		{"アビリティは最大3つまで装備することができます","5"},
		{"ブラッドポイントは血の祭壇でグウェインを強化する際に使用します","6"},
		{"ブラッドポイントはエリアをクリアするかゲームオーバーなる度に獲得できます","6"},
		{"エリアクリアの際はクリアまでにかかった時間が短いほどたくさんのブラッドポイントが獲得できます","6"},
		{"ゲームーバーの際は最後にクリアしたステージとそのステージをクリアするまでにかかったトータルの時間によって獲得できるブラッドポイントが決まります","6"},
		{"まれに宝箱から出現することもあります","6"},
		{"パリィは敵の攻撃がプレイヤーにヒットする直前に通常攻撃を行うと発生します","7"},
		{"パリィが成功すると敵は一定時間無防備になり、この時に与えたダメージは1.5倍になります","7"},
		{"パリィは全ての敵に発生するわけではありません","7"},
		{"基本的には攻撃に予備動作のある敵にはパリィは発生しますが、中には予備動作のない敵でパリィの発生する者もいるようです","7"},
		{"連続攻撃は攻撃ボタンを連打してもできますが、攻撃ボタンを押しっぱなしにすることで最速で連続攻撃を出すことができます","8"},
		{"また攻撃ボタンを押しっぱなしにしてジャンプを連打することで通常攻撃を出し続けて移動することができます","8"},
		{"ジャンプ中に攻撃ボタンを押すとジャンプ攻撃がでます","9"},
		{"ジャンプ攻撃は通常攻撃と違い、移動しながら攻撃することができます","9"},
		{"敵の遠距離攻撃を弾き返しながら進みたい時などに有効です","9"},
		{"また攻撃ヒット時の敵のノックバック距離も短くなるので間合いを詰めながら攻撃したい時にも有効です","9"},
		{"敵が撃ってくる遠距離攻撃は通常攻撃で弾き返すことができます","10"},
		{"弾き返した遠距離攻撃が敵に当たればダメージを与えることもできます","10"},
		{"この時与えるダメージ量はプレイヤーの武器攻撃力に依存します","10"},
		{"敵に与えるダメージはプレイヤーと敵との距離によって変ります","11"},
		{"敵に近い位置で攻撃を当てるほどダメージは大きくなり、敵のヒットバック距離も短くなります","11"},
		{"なるべく敵を引きつけてから攻撃するようにしましょう","11"},
		{"リザレクトすると装備品のレベルが下がらず、アビリティも失いません","12"},
		{"ただしリザレクトできる回数は決まっているので注意してください","12"},

	};

	/// <summary>
	/// Same layout as the Japanese table. Its topic IDs run from 0 to 10, matching the eleven
	/// entries of HelpTitleEn.
	/// </summary>
	string[,] HelpTextEn = new string[,]{
		{"The goal of this game is to defeat the otherworldly god lying in wait on the top floor of Alchemy Castle. ","0"},
		{"The monsters in this game are powerful and not easily defeated. ","0"},
		{"Use scouting and progress carefully through the dungeon, avoiding reckless battles and collecting fallen items. ","0"},
		{"Collect items and you can transmute powerful weapons and armor. ","0"},
		{"Avoid going too deep into the dungeon until you have good equipment, and return to your hiding place frequently. ","0"},
		{"[Composure]\nIncreases success rate of enemy detection.\nIncreases success rate of hiding.\nIncreases success rate of passing by undetected.\nIncreases success rate of running.","1"},
		{"[Life force]\nIncreases maximum life points.\nIncreases maximum stamina points. ","1"},
		{"[Strength]\nIncreases physical attack damage. ","1"},
		{"[Alchemy ability]\nIncreases the durability of transmuted weapons and armor.","1"},
		{"[Dexterity]\nIncreases success rate of lock picking.\nIncreases accuracy for all attacks.\nIncreases rate of critical hits.","1"},
		{"[Luck]\nIncreases rate for finding items.\nIncreases chance to evade an attack.\nReduces enemies' rate of critical hits.\nIncreases success rate of passing by undetected.","1"},
		{"Stamina points are expended when you go deeper into the dungeon or carry out scouting. ","2"},
		{"If you run out of stamina, your life points will be expended instead, so be careful. ","2"},
		{"Stamina can be recovered using items. ","2"},
		{"Items placed inside an item box will not be lost even if you die. ","3"},
		{"Put precious items that you won't be using into an item box for safety. ","3"},
		{"If you win a battle, you will earn experience points. ","4"},
		{"Build up enough experience points and you will level up, earning growth points. ","4"},
		{"With each level, the damage you deal to enemies, as well as your maximum life points and stamina points, will increase a little. ","4"},
		{"However, if you die, you will drop back down to level 1. ","4"},
		{"Gather the right materials to transmute items. ","5"},
		{"Materials used for transmutation will be lost.","5"},
		{"Perks provide special bonuses to the player when equipped. ","6"},
		{"Perks are acquired from the Perk Machine. ","6"},
		{"The effect values of the perks are determined at random, with perks that have a higher rarity rating given higher values. ","6"},
		{"The maximum number of perks you can equip at a time is 4. ","6"},
		{"If your scouting is successful, you can figure out what lies ahead in the dungeon. ","7"},
		{"If you discover monsters or explorers, you can hide from them. ","7"},
		{"If your hiding is successful, you can either pass by or launch a surprise attack. ","7"},
		{"Also, if you know a monster is ahead when you move forward, you will be able to attack with a pre-emptive strike. ","7"},
		{"In addition to monsters, you will sometimes encounter explorers searching the dungeon for treasure. ","8"},
		{"Although most explorers are friendly and give you presents or accept trades, some of them will attack you, so be careful. ","8"},
		{"If your life points drop to 0 while you are exploring, you will die. ","9"},
		{"Although you will be awarded growth points based on your progress level, all the items you were carrying will be lost. ","9"},
		{"Also, your level will be reset to 1. ","9"},
		{"In survival mode, you push yourself to the limits as you try to progress as far as possible in the dungeon.","10"},
		{"In survival mode, you begin with no items in your possession and an empty item box.","10"},
		{"You cannot exchange special points for items in survival mode.","10"},
		{"Any items you collect while in survival mode will be lost at the end of the run.","10"},
	};



	/// <summary>
	/// Opens the list and writes a title into each label, checking the language separately for
	/// every label.
	/// </summary>
	public void ShowHelpList(){
		helpListWindow.SetActive(true);
		for(int i=0;i<titleLabel.Length;i++){
			if(GlobalParam.langage==0){
				titleLabel[i].text = HelpTitleJP[i];
			}else{
				titleLabel[i].text = HelpTitleEn[i];
			}
		}
	}

	/// <summary>
	/// Returns from a topic to the list by showing the list window and hiding the text window. The
	/// paging state is left as it was and is reset when the next topic opens.
	/// </summary>
	public void CloseHelpWindow(){
		soundController.SoundPlay (3);
		helpListWindow.SetActive (true);
		textWindow.SetActive(false);
	}

	/// <summary>
	/// Switches from the list to the text window, sets the title, then locates the topic's first
	/// row. That row becomes nowTextNum through ShowText.
	/// </summary>
	private void InstanceText(int ID){
		startNum = 0;
		nowID = ID;

		helpListWindow.SetActive(false);
		textWindow.SetActive(true);

		if(GlobalParam.langage==0){
			TitleLabel.text = HelpTitleJP[ID];
		}else{
			TitleLabel.text = HelpTitleEn[ID];
		}

		// Topic IDs are read from the second column of the table for the current language. The scan
		// stops at the first row whose ID matches, and that row opens the topic. If no row
		// matches, the title changes but the text and buttons keep whatever they showed before.
		string[,] helpText = GlobalParam.langage==0 ? HelpTextJP : HelpTextEn;
		for(int i=0;i<helpText.GetLength(0);i++){
			if(int.Parse(helpText[i,1])==ID){
				startNum = i;
				ShowText(i);
				break;
			}
		}
	}

	/// <summary>
	/// Shows one row and decides whether each paging button is visible. Back appears only if the
	/// previous row has nowID, and Next only if the following row does. For example, opening
	/// Japanese topic 3 at row 11 hides Back, because row 10 is topic 2, and shows Next, because
	/// row 12 is topic 3. At row 16, Next is hidden because row 17 is topic 4.
	/// </summary>
	private void ShowText(int num){
		soundController.SoundPlay (SoundData.ClickSound);
		nowTextNum = num;
		string[,] helpText = GlobalParam.langage==0 ? HelpTextJP : HelpTextEn;
		TextLabel.text = helpText[num,0];

		// Row 0 has no predecessor, so Back is hidden directly instead of reading index -1.
		if(num!=0){
			if (int.Parse(helpText [num-1, 1]) != nowID) {
				backButton.SetActive (false);
			}else{
				backButton.SetActive (true);
			}
		}else{
			backButton.SetActive (false);
		}

		// The last row has no successor, so Next is hidden without reading past the end of the
		// table.
		if (num < helpText.GetLength(0)-1) {
			if (int.Parse (helpText [num + 1, 1]) == nowID) {			
				nextButton.SetActive (true);
			} else {
				nextButton.SetActive (false);
			}
		}else{
			nextButton.SetActive (false);
		}
	}

	/// <summary>
	/// Performs no bounds or topic check itself. It relies on ShowText showing Next only when the
	/// following row belongs to the same topic.
	/// </summary>
	public void NextButton(){
		ShowText(nowTextNum+1);
	}

	/// <summary>
	/// Likewise relies on Back being visible only when the previous row is in the open topic.
	/// </summary>
	public void BackButton(){
		ShowText(nowTextNum-1);
	}

	/// <summary>
	/// Public entry point for the list entries, where id is the topic index that also selects the
	/// title.
	/// </summary>
	public void ShowTextList(int id){
		InstanceText (id);
	}

	/// <summary>
	/// Opens the privacy policy page through Application.OpenURL, which hands the address to the
	/// platform's browser.
	/// </summary>
	public void PrivacyPolicyJump(){
		string url = "https://gamestudio.example/home/privacy-policy";
		Application.OpenURL(url);
	}
}
