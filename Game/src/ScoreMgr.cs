/*
 * Builds the end-of-run screen and posts the result to Twitter. On start it decides the ending
 * from the kills at the last place and queues a DOTween sequence that types the title and then
 * fades in the results. It fills in the score, the player's stats with equipment bonuses, and the
 * equipped item names. Tweeting captures a screenshot, waits, then posts text that matches the
 * ending and the language.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
using SWorker;

public class ScoreMgr : MonoBehaviour {
	public Material clearMat;
	public Skybox skybox;
	public CanvasGroup fadeInResult;
	public GameObject endClearPanel;
	public GameObject clearParticle;
	public UnityEngine.UI.Text endTitle;
	public UnityEngine.UI.Text endScore;
	public UnityEngine.UI.Text endStats;

	/// <summary>
	/// Set to false only on the true ending; DOTweet reads it to choose the tweet text.
	/// </summary>
	bool worldEnd = true;
	string imgName = "tweet.png";

	void Start()
	{
		EndOfLife();
	}

	public void EndOfLife()
	{
		endTitle.text = string.Empty;
		endStats.text = string.Empty;
		endScore.text = string.Empty;
		// Appended tweens play one after another: the title types out over 3 seconds, then the
		// result panel fades in over the next 3.
		Sequence s = DOTween.Sequence();		
		
		// Ten or more kills at the last place count as the true ending, which switches the skybox,
		// shows particles and uses the END_TRUE title.
		if(GameMgr.instance.killNumAtLastPlace >= 10)
		{
			clearParticle.SetActive(true);
			worldEnd = false;
			skybox.material = clearMat;
			s.Append(endTitle.DOText(GameMgr.instance.localize.Get("END_TRUE"),3));
		}else{
			s.Append(endTitle.DOText(GameMgr.instance.localize.Get("END"),3));
		}		
		
		fadeInResult.alpha = 0;		
		s.Append(fadeInResult.DOFade(1, 3));			

		endScore.text = GameMgr.instance.player.ScoreToString();		
		var player = GameMgr.instance.player;
		var equippedStatus = player.EquippedStatus();
		var noEquippedStatus = player.NoEquippedStatus();

		// The bonus shown is equipped minus unequipped; for example, HP of 120 with gear and 100
		// without shows as 120(+20).
		var hp = equippedStatus.HP - noEquippedStatus.HP;
		var atk = equippedStatus.ATK - noEquippedStatus.ATK;
		var def = equippedStatus.DEF - noEquippedStatus.DEF;

		if(GameMgr.instance.localize.IsJapanese){
			endStats.text = player.Name + " Lv " + player.stats.level.value + " 次Exp:" + player.stats.level.nextLevelExp + "\n" + "最大HP " + equippedStatus.HP + "(+" + hp + ")" + " ATK " + equippedStatus.ATK + "(+"+atk+")" + " DEF " + equippedStatus.DEF + "(+" + def + ")" + "\n" +
						"回避:"+ equippedStatus.Evade + "%" + " ガード:" + equippedStatus.Guard + "%" + " 必殺率:" + equippedStatus.CritPercent + "%" + " 必殺ダメ:" + equippedStatus.CritDmg + "%";
		}else{
			endStats.text = player.Name + " Lv " + player.stats.level.value + " Next Lvl:" + player.stats.level.nextLevelExp + "\n" + "HP " + equippedStatus.HP + "(+" + hp + ")" + " ATK " + equippedStatus.ATK + "(+"+atk+")" + " DEF " + equippedStatus.DEF + "(+" + def + ")" + "\n" +
						"Evade:"+ equippedStatus.Evade + "%" + " Guard:" + equippedStatus.Guard + "%" + " Crit per:" + equippedStatus.CritPercent + "%" + " Crit dmg:" + equippedStatus.CritDmg + "%";
		}					
		// A blank line sets the equipment names apart, with each name then on its own line.
		endStats.text += "\n";
		foreach(var eq in player.equippedBodyArea)
		{						
			endStats.text +=  "\n" + eq.equip.NameWithColor;
		}
	}

	public void TapTweet()
	{
		SoundMgr.instance.PlayButtonSE();
		StartCoroutine(DOTweet());		
	}

	/// <summary>
	/// The one-second wait gives the screenshot time to be written before its path is handed to
	/// SocialWorker.PostTwitter.
	/// </summary>
	IEnumerator DOTweet()
	{
		Application.CaptureScreenshot(imgName);	
		yield return new WaitForSeconds(1);

		string imgPath = Application.persistentDataPath + "/" + imgName;				
		string tweet ;
		if(worldEnd)
		{
			tweet = GameMgr.instance.localize.Get("END_TWEET");
		}else{
			tweet = GameMgr.instance.localize.Get("END_TRUE_TWEET");
		}
	
		if(GameMgr.instance.localize.IsJapanese){
            SocialWorker.PostTwitter(tweet, "#終末エクスプローラー",imgPath);
		}else{
			SocialWorker.PostTwitter(tweet, "#LastExplorer",imgPath);
		}
	
	}

	public void LoadStart()
	{
		GameMgr.instance.LoadStart();		
	}
}
