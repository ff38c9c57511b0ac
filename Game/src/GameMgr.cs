using UnityEngine;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;
using GoogleMobileAds.Api;

public class GameMgr : MonoBehaviour {	

	public static GameMgr instance = null;	/**< Singleton object */
	public Fade fade;	/**< Fade object for fading scene. */
	public GameObject fadeTxt;	/**< Text above fade. */
	[HideInInspector]
	public InventoryMgr inventory;	/**< InventoyMgr object. */
	[HideInInspector]
	public PlayerMgr player;		  /**< PlayerMgr object. */
	[HideInInspector]
	public SaveMgr save;		/**< SaveMgr object. */
	[HideInInspector]
	public LocalizeMgr localize;	/**< LocalizeMgr object. */
	[HideInInspector]
	public DB db;			  /**< DB object. */
	[HideInInspector]
	public int killNumAtLastPlace;	/**< Number of killed enemies at last place. */

	bool isFirstPlay;	/**< Flg indicatin plaing game first or not. */
	public bool isCleared; /**< Flg indicating is game clared by player or not. */
	[HideInInspector]
	public bool isSaveBroken;	/**< Flg indicating save file is broken or not. */
	InterstitialAd interstitial;	/**< Interstitial ad object. */

	/**
	 * Process at wake.
	 */
	void Awake(){
		
		if(instance == null){
			instance = this;  					
			DontDestroyOnLoad(this);			
		}else{		
			Destroy(gameObject);	
		}

		db = GetComponentInChildren<DB> ();
		inventory = GetComponent<InventoryMgr> ();
		save = GetComponent<SaveMgr> ();
		player = GetComponent<PlayerMgr> ();
		localize = GetComponent<LocalizeMgr> ();

	}

	/**
	 * Function of start.
	 */
	void Start(){
		// fps
		Application.targetFrameRate = 20;

		// ad kadowaku
		RequestBanner() ;

		// ad api
		this.RequestInterstitial() ;

		// unity ad init
		this.InitUnityAds() ;

		// *********************
		//
		// 	Set settings
		//
		// *********************

		if(ES2.Exists(SaveMgr.VOLUME)){

			// volume
			List<float> vol = ES2.LoadList<float>(SaveMgr.VOLUME);
			// The volume list is read by index, so it must hold at least two entries: BGM volume
			// at index 0, SE volume at index 1.
			SoundMgr.instance.SetBGMVolume(vol[0]);
			SoundMgr.instance.SetSEVolume(vol[1]);

			// language
			int val = ES2.Load<int> (SaveMgr.LANG);
			// The saved int is cast straight to LangType, so the stored value must match that
			// enum's numbering.
			localize.ChangeLanguge( (LocalizeMgr.LangType)val );

			// review
			player.reviewed = ES2.Load<bool>( SaveMgr.REVIEW ) ;

			// clear
			this.isCleared = ES2.Load<bool>( SaveMgr.CLEAR ) ;

		}else{

			// volume
		 	SoundMgr.instance.SetBGMVolume(1);
			SoundMgr.instance.SetSEVolume(1);

			// language
			localize.InitLanguage();

			// review
			player.reviewed = false ;

		}

		// *********************
		//
		// 	Set player stats
		//
		// *********************
		if(ES2.Exists( SaveMgr.PLAYER ) ){

			// load player
			PlayerStats stats = ES2.Load<PlayerStats>(SaveMgr.PLAYER);

			// load player unlocks
			Unlocks unlocks = ES2.Load<Unlocks>(SaveMgr.UNLOCK);

			// init player
			player.Init(stats,  unlocks) ;

		}else if(ES2.Exists(SaveMgr.PLAYER2) ){

			// save broken flg
			this.isSaveBroken = true ;

			// load player from backup
			LoadPlayerFromBackup() ;
		}else{

			// first init player
			FirstInitPlayer();

		}


		// *********************
		//
		// 	Set equip
		//
		// *********************
		if(ES2.Exists( SaveMgr.EQUIP ) ){

			// The loaded equip list replaces the inventory before LoadEquip runs, so the player's
			// equip is rebuilt from the restored list.
			this.inventory.inventory = ES2.LoadList<Equip>( SaveMgr.EQUIP );
			this.player.LoadEquip() ;

		}


		// *********************
		//
		// 	Set shop products
		//
		// *********************
		if(ES2.Exists( SaveMgr.SHOP ) ){

			inventory.shopProducts = ES2.LoadList<Equip> (SaveMgr.SHOP);

		}

		// save player
		save.SaveEquip();
		// Everything is written back after loading, so a first run or a backup restore leaves a
		// complete save for the next launch.
		save.SavePlayerStats();
		save.SaveUnlock();
		save.SaveClear();
		save.SaveLang();
		save.SaveReview();
		save.SaveVol();


		// detect isFirstPlay
		if(player.stats.ID == 0){
			this.isFirstPlay = true;
		}


		// isFirstPlay is also set by FirstInitPlayer, so it is true either when the player ID is 0
		// or when no player save existed.
		if(this.isFirstPlay){

			// delete map
			if(ES2.Exists(SaveMgr.MAP)){
				// Any leftover map is deleted on a first play, so the next launch does not resume
				// an old dungeon.
				GameMgr.instance.save.DeleteMap() ;
			}

			// at first, load start scene
			SceneManager.LoadScene("start");

		}else{

			// check save exits
			if(ES2.Exists(SaveMgr.MAP)){

				// load map
				Map map = ES2.Load<Map>(SaveMgr.MAP);
				// The saved map resumes without a fade; LoadDungeon then fills the screen with the
				// cutout instead of fading in.
				LoadDungeon(map, false) ;	// no fadein	
			}else{

				// saved file is null
				SceneManager.LoadScene("home");

			}


		}

	}

	/**
	 * Load player stats and unlocks from backup
	 */
	void LoadPlayerFromBackup(){

		// delete map
		save.DeleteMap();
		// load player stats, and unlocks
		PlayerStats stats = ES2.Load<PlayerStats>(SaveMgr.PLAYER2);
		// The backup unlocks are read under UNLOCK2, paired with PLAYER2, not from the main keys.
		Unlocks unlocks = ES2.Load<Unlocks>(SaveMgr.UNLOCK2);

		// reset shop equips
		inventory.ResetShopProducts();
		// The shop is reset and saved because its saved list may belong to the broken save.
		save.SaveShop();

		// init player
		player.Init(stats, unlocks) ;

		// save backup
		save.SavePlayerStats();
		// Writing the restored stats and unlocks to the main keys means the next launch takes the
		// normal load path.
		save.SaveUnlock();

	}

	/**
	 * Initialize player settings, stats and unlocks on the first game.
	 */
	void FirstInitPlayer(){
		// init player's stats
		player.InitStats();

		// init player's unlocks
		player.unlocks = new Unlocks() ;
		player.unlocks.Init();

		// Setting this here makes Start treat a brand-new save as a first play regardless of the
		// stats ID.
		this.isFirstPlay = true;
	}

	/**
	 * Initialise unity ads api.
	 */
	void InitUnityAds(){
		string gameId = "YOUR_UNITY_ADS_GAME_ID";
		// Initialize is called only once and only on platforms that support Unity Ads.
		if (Advertisement.isSupported && !Advertisement.isInitialized) {
			Advertisement.Initialize(gameId, false);
		}
	}

	/**
	 * Request Banner ad
	 */
	void RequestBanner(){
		string adUnitId = "YOUR_BANNER_AD_UNIT_ID";

		BannerView bannerView = new BannerView(adUnitId, AdSize.Banner, AdPosition.Top);
		AdRequest request = new AdRequest.Builder().Build();

		bannerView.LoadAd(request);

	}

	/**
	 * Request interstitial ad
	 */
	void RequestInterstitial(){
		string adUnitId = "YOUR_INTERSTITIAL_AD_UNIT_ID";

		// Initialize an InterstitialAd.
		interstitial = new InterstitialAd(adUnitId);

		// Create an empty ad request.
		AdRequest request = new AdRequest.Builder().Build();

		// Load the interstitial with the request.
		interstitial.LoadAd(request);

	}

	/**
	 * Show interstitial ad.
	 */
	public void ShowInterstitial(){
		// Show is skipped when the ad has not finished loading, so the call can be made at any
		// time without waiting.
		if (interstitial.IsLoaded()){
			interstitial.Show(); 
		}
	}

	/**
	 * Load home sceene with fadeout
	 */
	public void LoadHome(){

		fadeTxt.SetActive(true) ;
		// The scene load starts only after the fade has fully covered the screen.
		fade.FadeIn(0.3f, ()=>{
			StartCoroutine(LoadScene("home", "kokoro_kizu")) ;
		});
	}

	/**
	 * Load start scene with fagein.
	 */
	public void LoadStart(){

		fadeTxt.SetActive(true) ;
		fade.FadeIn(0.3f, ()=>{
			StartCoroutine(LoadScene("start", "nakusita_mirai")) ;
		});
	}

	/**
	 * Load 'score' scene with fadein.
	 */
	public void LoadScore(){

		fadeTxt.SetActive(true) ;
		fade.FadeIn(0.3f, ()=>{
			StartCoroutine(LoadScene("score", "nakusita_mirai")) ;
		});
	}

	/**
	 * Generic scene loader.
	 */
	IEnumerator LoadScene(string scene, string bgmName){
		AsyncOperation async = SceneManager.LoadSceneAsync(scene);
		while(!async.isDone){
			yield return null;
		}

		// The music starts only once the new scene is fully loaded, and before the fade clears the
		// screen.
		SoundMgr.instance.PlayBGM(bgmName, 0.1f);

		fade.FadeOut(0.3f, ()=>{
			fadeTxt.SetActive(false) ;
		});

	}

	/**
	 * Load dungeon scene with fadein
	 * @param map Map data of scene.
	 * @param isFade Flg indicating loading scene with fadein or not.
	 */
	public void LoadDungeon(Map map = null, bool isFade = true){

		fadeTxt.SetActive(true) ;

		if(!isFade){
			// Setting the cutout to 1 with no animation gives a fully covered screen, so the load
			// without a fade still hides the scene switch.
			fade.cutoutRange = 1f;
			StartCoroutine(LoadDungeonScene(map, isFade));
		}else{

			fade.FadeIn(0.3f, ()=>{
				StartCoroutine(LoadDungeonScene(map, isFade));
			});

		}

	}
		
	/**
	 * Generic dungeon scene loardery.
	 */
	IEnumerator LoadDungeonScene(Map map = null, bool isFade = true){

		AsyncOperation async = SceneManager.LoadSceneAsync("dungeon");
		while(!async.isDone){
			yield return null;
		}

		if(isFade){
			// The fade-out runs only when a fade-in ran before; in the no-fade case the covered
			// screen is not cleared here.
			fade.FadeOut(0.3f);
		}

		fadeTxt.SetActive(false) ;
		// DungeonMgr.instance exists only after the dungeon scene has loaded, so Init must come
		// after the wait loop.
		DungeonMgr.instance.Init(map);
	}


	/**
	 * Generic notification showing function.
	 * @param val Notification value.
	 * @param isRare Flg indicating it's rare notification or not.
	 * @param image Image of notification.
	 */
	public void Nortification(string val, bool isRare=false, Sprite image=null){

		// A notification is dropped with only a log message when the current scene has no
		// NortificationCtr.
		if(NortificationCtr.instance != null){
			NortificationCtr.instance.Show(val, isRare, image);
		}else{
			print("Nortification null");
		}
	}

}
