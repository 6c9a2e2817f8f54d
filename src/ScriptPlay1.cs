/*
 * Runs one play session of a falling-note game. Start picks a song, using a random unlocked one
 * when the stored choice is 0. setChonBai reads that song's steps from the "input" text resource
 * and sets the speeds, and Init turns each step's characters into two-digit sound codes and counts
 * its notes for the mode. Update spawns notes through TaoNote on a timer and shows stars. On
 * isGameOver it runs a real-time sequence: button blink, diamond payout, shrinking the playing
 * objects, then growing the game-over screen with best-score handling. ChuyenMau, ChuyenMau1 and
 * ChuyenMau2 walk the song with their own counter, BienChay, and play its codes through pools of
 * eight AudioSources, while menu buttons start a fade that makes Update load the next scene.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class ScriptPlay1:MonoBehaviour
{
	/// <summary>
	/// Song IDs 1 to TongSoBaiHat-1 are scanned for unlocks, and a stored choice of 0 means a
	/// random pick.
	/// </summary>
	private int TongSoBaiHat=120;
	private ScriptFade SF;
	private bool KTFadeOut = false;
	/// <summary>
	/// These two flags are set by the menu buttons, and Update loads the matching scene once the
	/// fade is nearly opaque.
	/// </summary>
	private bool KTClickNextSong = false;
	private bool KTClickNextReplay = false;
	private int SoBaiUnlock;
	public bool IsBatDau=false;
	public float TocDoDiChuyen;
	public float TocDoSinh;
	public float TocDoSinh0;
	public float TocDoDiChuyen0;
	public int FirstIndex;
	public int LastIndex;
	public bool isButtonClick;
	public int ButtonClickIndex;
	public bool isGameOver;
	private AudioSource ClickS;
	private AudioSource FinishS;
	private AudioSource CoinS;
	private AudioSource HSS;
	/// <summary>
	/// Indices 0 to 3 are the click, finish, coin and high-score sounds. From 4 on, each sound code
	/// ID owns eight sources, at ID*8+4 to ID*8+11.
	/// </summary>
	public AudioSource[] Au;
	/// <summary>
	/// Holds one entry per song step, and an empty entry is a rest step. After Init each entry
	/// holds two-digit codes, so its length is twice the step's character count.
	/// </summary>
	public string[] BaiDuocChon;
	private int BaiChon_Id;
	/// <summary>
	/// Notes per step: 0 for an empty step, 1, or 2 in hard mode for steps of two or more
	/// characters.
	/// </summary>
	public int[] MotHai;
	public int DoDaiBai;
	private StringReader tr;
	private string TenBai;
	private string NgheSi;
	private int Tempo;
	/// <summary>
	/// BienChay is moved by the ChuyenMau methods and BienChayTaoNote by TaoNote, so sound and
	/// spawning walk the song separately, each wrapping to 0 after DoDaiBai-1.
	/// </summary>
	public int BienChay = 0;
	public int BienChayTaoNote = 0;
	public int CurrentScore=0;
	public GameObject ButtonI;
	public Image ImageI;
	public Sprite RedS;
	public Sprite WhiteS;
	/// <summary>
	/// Stores the column (0 to 3) of each spawned note under its NoteIndex, and its size of 100
	/// matches LastIndex wrapping after 99.
	/// </summary>
	public float[] CloneArray=new float[100];
	/// <summary>
	/// Sprite 0 shows no stars, and sprites 1 to 3 are shown once the score passes Star1, Star2 and
	/// Star3.
	/// </summary>
	public Sprite[] StarSp=new Sprite[4];
	private int Star1 = 200;
	private int Star2 = 600;
	private int Star3 = 1200;
	private Text hs;
	private Text tx;
	private Text sc;
	public string bts;
	private Text text;
	private Text textSong;
	private Text TextDM;
	private bool KTBlink=false;
	public bool KTBlinkXong = false;
	private Image StarImage;
	private bool KTStar1=false;
	private bool KTStar2=false;
	private bool KTStar3=false;
	private bool KTPlayFail=false;
	public bool EasyMode;
	/// <summary>
	/// Marks the real-time start of game over, and is reset when the two-second blink ends.
	/// </summary>
	private float TGBlink=0;
	private Canvas CanGo;
	private Canvas CanGuide;
	private Canvas CanQuit;
	private bool KTHienGO=false;
	private float TGBDHienGo=0;
	/// <summary>
	/// Length in seconds of both the shrink and the grow animation.
	/// </summary>
	private float TGPhongTo=0.5f;
	/// <summary>
	/// Holds each code's next pool slot, 0 to 7, for the codes 0 to 60 that CharToNum produces.
	/// </summary>
	private int[] BienChayAu=new int[61];
	GameObject[] gos;
	public GameObject NotePrefab;
	private float TGSinh=0;
	/// <summary>
	/// Is true when the last spawned note was the first of a two-note step, so the next spawn is
	/// its partner.
	/// </summary>
	private bool KTNote2=false;
	void Start ()
	{
		// The play count rises on every scene start, and SetArchive compares it to thresholds.
		PlayerPrefs.SetInt ("SoLanPlay", PlayerPrefs.GetInt ("SoLanPlay") + 1);
		KTBlink = false;
		KTBlinkXong = false;
		KTHienGO = false;
		CurrentScore = 0;
		if (PlayerPrefs.GetInt ("EasyMode") == 1) {
			EasyMode = true;
		} else {
			EasyMode = false;
		}
		text = GameObject.Find ("TextTG").GetComponent<Text> ();
		CanGo = GameObject.Find ("CanvasGO").GetComponent<Canvas> ();
		CanGuide = GameObject.Find ("CanvasGuide").GetComponent<Canvas> ();
		CanQuit = GameObject.Find ("CanvasQuit").GetComponent<Canvas> ();
		TextDM = GameObject.Find ("TextDiamonds").GetComponent<Text> ();
		TextDM.text = PlayerPrefs.GetInt ("Diamonds").ToString ();
		StarImage = GameObject.Find ("ImageStar").GetComponent<Image> ();
		StarImage.sprite = StarSp [0];
		CanGuide.enabled = true;
		CanGo.enabled = false;
		CanQuit.enabled = false;
		tx = GameObject.Find ("TextMode").GetComponent<Text> ();
		hs = GameObject.Find ("TextHighScore").GetComponent<Text> ();
		sc = GameObject.Find ("TextScore").GetComponent<Text> ();
		IsBatDau = false;
		TocDoDiChuyen = 800;
		TocDoSinh = 0.3f;
		BienChay = 0;
		// The order of the AudioSource components on this object decides their roles.
		Au = GetComponents<AudioSource> ();
		ClickS = Au [0];
		FinishS = Au [1];
		CoinS = Au [2];
		HSS = Au [3];
		for(int i=0;i<61;i++)
			BienChayAu[i]=0;
		BaiChon_Id = PlayerPrefs.GetInt ("BaiChon");
		// Picks the r-th unlocked song. With only Buy3 and Buy7 at 1 or more, SoBaiUnlock is 2,
		// and r of 1 or 2 picks 3 or 7. With none unlocked, Range(1, 1) gives 1, nothing is
		// counted and BaiChon_Id stays 0.
		if (BaiChon_Id == 0) {
			SoBaiUnlock=0;
			for (int i = 1; i < TongSoBaiHat; i++) {
				if(PlayerPrefs.GetInt ("Buy" + i.ToString()) >= 1)
					SoBaiUnlock++;
			}

			int r = UnityEngine.Random.Range (1, SoBaiUnlock + 1);
			int cnt = 0;
			for (int i = 1; i < TongSoBaiHat; i++) {
				if (PlayerPrefs.GetInt ("Buy" + i.ToString()) >= 1) {
					cnt++;
					if (cnt == r) {
						BaiChon_Id = i;
					}
				}
			}
		}
		// setChonBai must come first, because it fills BaiDuocChon, which Init reads. Both also
		// depend on EasyMode, which is set above.
		setChonBai ();
		Init ();
	}
	/// <summary>
	/// Checks each achievement only while DaLogin is 1, in groups by play count, easy best and hard
	/// best. The UnN flag is stored as 1 before the report, whatever the callback's result, so each
	/// achievement is reported at most once per device.
	/// </summary>
	void SetArchive()
	{	
		if (PlayerPrefs.GetInt ("DaLogin") == 1) {
			if (PlayerPrefs.GetInt ("Un1") == 0 && PlayerPrefs.GetInt ("SoLanPlay") > 20) {
				PlayerPrefs.SetInt ("Un1", 1);
				Social.ReportProgress ("YOUR_ACHIEVEMENT_ID_01", 100.0, (bool success) => {
					// handle success or failure
				});
			}
			if (PlayerPrefs.GetInt ("Un2") == 0 && PlayerPrefs.GetInt ("SoLanPlay") > 50) {
				PlayerPrefs.SetInt ("Un2", 1);
				Social.ReportProgress ("YOUR_ACHIEVEMENT_ID_02", 100.0, (bool success) => {
					// handle success or failure
				});
			}
			if (PlayerPrefs.GetInt ("Un3") == 0 && PlayerPrefs.GetInt ("SoLanPlay") > 100) {
				PlayerPrefs.SetInt ("Un3", 1);
				Social.ReportProgress ("YOUR_ACHIEVEMENT_ID_03", 100.0, (bool success) => {
					// handle success or failure
				});
			}
			if (PlayerPrefs.GetInt ("Un4") == 0 && PlayerPrefs.GetInt ("SoLanPlay") > 200) {
				PlayerPrefs.SetInt ("Un4", 1);
				Social.ReportProgress ("YOUR_ACHIEVEMENT_ID_04", 100.0, (bool success) => {
					// handle success or failure
				});
			}
			if (PlayerPrefs.GetInt ("Un5") == 0 && PlayerPrefs.GetInt ("SoLanPlay") > 500) {
				PlayerPrefs.SetInt ("Un5", 1);
				Social.ReportProgress ("YOUR_ACHIEVEMENT_ID_05", 100.0, (bool success) => {
					// handle success or failure
				});
			}
			if (PlayerPrefs.GetInt ("Un6") == 0 && PlayerPrefs.GetInt ("SoLanPlay") > 1000) {
				PlayerPrefs.SetInt ("Un6", 1);
				Social.ReportProgress ("YOUR_ACHIEVEMENT_ID_06", 100.0, (bool success) => {
					// handle success or failure
				});
			}
			if (PlayerPrefs.GetInt ("Un7") == 0 && PlayerPrefs.GetInt ("SoLanPlay") > 2000) {
				PlayerPrefs.SetInt ("Un7", 1);
				Social.ReportProgress ("YOUR_ACHIEVEMENT_ID_07", 100.0, (bool success) => {
					// handle success or failure
				});
			}
			if (PlayerPrefs.GetInt ("Un8") == 0 && PlayerPrefs.GetInt ("EasyHighScore") > 400) {
				PlayerPrefs.SetInt ("Un8", 1);
				Social.ReportProgress ("YOUR_ACHIEVEMENT_ID_08", 100.0, (bool success) => {
					// handle success or failure
				});
			}
			if (PlayerPrefs.GetInt ("Un9") == 0 && PlayerPrefs.GetInt ("EasyHighScore") > 800) {
				PlayerPrefs.SetInt ("Un9", 1);
				Social.ReportProgress ("YOUR_ACHIEVEMENT_ID_09", 100.0, (bool success) => {
					// handle success or failure
				});
			}
			if (PlayerPrefs.GetInt ("Un10") == 0 && PlayerPrefs.GetInt ("EasyHighScore") > 1200) {
				PlayerPrefs.SetInt ("Un10", 1);
				Social.ReportProgress ("YOUR_ACHIEVEMENT_ID_10", 100.0, (bool success) => {
					// handle success or failure
				});
			}
			if (PlayerPrefs.GetInt ("Un11") == 0 && PlayerPrefs.GetInt ("EasyHighScore") > 1600) {
				PlayerPrefs.SetInt ("Un11", 1);
				Social.ReportProgress ("YOUR_ACHIEVEMENT_ID_11", 100.0, (bool success) => {
					// handle success or failure
				});
			}
			if (PlayerPrefs.GetInt ("Un12") == 0 && PlayerPrefs.GetInt ("HardHighScore") > 300) {
				PlayerPrefs.SetInt ("Un12", 1);
				Social.ReportProgress ("YOUR_ACHIEVEMENT_ID_12", 100.0, (bool success) => {
					// handle success or failure
				});
			}
			if (PlayerPrefs.GetInt ("Un13") == 0 && PlayerPrefs.GetInt ("HardHighScore") > 600) {
				PlayerPrefs.SetInt ("Un13", 1);
				Social.ReportProgress ("YOUR_ACHIEVEMENT_ID_13", 100.0, (bool success) => {
					// handle success or failure
				});
			}
			if (PlayerPrefs.GetInt ("Un14") == 0 && PlayerPrefs.GetInt ("HardHighScore") > 900) {
				PlayerPrefs.SetInt ("Un14", 1);
				Social.ReportProgress ("YOUR_ACHIEVEMENT_ID_14", 100.0, (bool success) => {
					// handle success or failure
				});
			}
			if (PlayerPrefs.GetInt ("Un15") == 0 && PlayerPrefs.GetInt ("HardHighScore") > 1200) {
				PlayerPrefs.SetInt ("Un15", 1);
				Social.ReportProgress ("YOUR_ACHIEVEMENT_ID_15", 100.0, (bool success) => {
					// handle success or failure
				});
			}
		}
	}
	/// <summary>
	/// (int)(Time.time*7) rises every 1/7 s, so the color flips at that rate; at 1.0 s it is 7,
	/// which is odd, so the color is black. Time.time is scaled time, so the blinking stops while
	/// timeScale is 0.
	/// </summary>
	public void BlinkB()
	{
		if((int)(Time.time*7)%2==1)
		{
			ImageI.color=Color.black;
		}
		else
		{
			ImageI.color=Color.white;
		}
	}
	void Update()
	{
		// From the play button until game over the song's speeds apply and a note falls every
		// TocDoSinh seconds.
		if (IsBatDau && !isGameOver) {
			TocDoDiChuyen = TocDoDiChuyen0;
			TocDoSinh = TocDoSinh0;
			// Subtracting instead of zeroing keeps the leftover time: with TocDoSinh at 0.3 and
			// TGSinh at 0.32, a note spawns and 0.02 carries over. At most one note spawns per
			// frame.
			TGSinh += Time.deltaTime;
			if (TGSinh > TocDoSinh) {
				TGSinh -= TocDoSinh;
				TaoNote ();
			}
		}
		// Passing 200 shows one star and raises the song's stored Buy value to at least 2. Passing
		// 600 raises it to 3 and passing 1200 to 4, and nothing here lowers it.
		if (CurrentScore > Star1 && !KTStar1) {
			StarImage.sprite = StarSp [1];
			if (PlayerPrefs.GetInt ("Buy" + BaiChon_Id.ToString ()) < 2) {
				PlayerPrefs.SetInt("Buy"+BaiChon_Id.ToString(),2);
			}
		}
		if (CurrentScore > Star2 && !KTStar2) {
			StarImage.sprite = StarSp [2];
			if (PlayerPrefs.GetInt ("Buy" + BaiChon_Id.ToString ()) < 3) {
				PlayerPrefs.SetInt("Buy"+BaiChon_Id.ToString(),3);
			}
		}
		if (CurrentScore > Star3 && !KTStar3) {
			StarImage.sprite = StarSp [3];
			if (PlayerPrefs.GetInt ("Buy" + BaiChon_Id.ToString ()) < 4) {
				PlayerPrefs.SetInt("Buy"+BaiChon_Id.ToString(),4);
			}
		}
		text.text = CurrentScore.ToString ();
		if (isGameOver) {
			TocDoDiChuyen=0;
			// Runs once on entering game over: it finds the tapped column's button to blink,
			// starts the real-time clock and adds the score to Diamonds.
			if(!KTBlink)
			{
				KTBlink=true;
				ButtonI = GameObject.Find ("Button" + ButtonClickIndex.ToString ()); 
				ImageI= ButtonI.GetComponent<Image> ();
				TGBlink=Time.realtimeSinceStartup;
				if(CurrentScore>0){
					PlayerPrefs.SetInt("Diamonds",PlayerPrefs.GetInt("Diamonds")+CurrentScore);
					TextDM.text=PlayerPrefs.GetInt("Diamonds").ToString();
				}

			}
			if(KTBlink)
			{
				BlinkB();
				if(CurrentScore>0&&!KTBlinkXong)
				{
					// Pops the diamond counter: from 0 to 0.1 s its scale grows from 1 to 1.2, and
					// from 0.1 to 0.2 s it shrinks back to 1.0 (1.4 - 2*0.2).
					if(Time.realtimeSinceStartup-TGBlink>0f&&Time.realtimeSinceStartup-TGBlink<0.1f)
						TextDM.transform.localScale=new Vector3(1+2*(Time.realtimeSinceStartup-TGBlink),1+2*(Time.realtimeSinceStartup-TGBlink),1);
					else if(Time.realtimeSinceStartup-TGBlink>0.1&&Time.realtimeSinceStartup-TGBlink<0.2f)
						TextDM.transform.localScale=new Vector3(1.4f-2*(Time.realtimeSinceStartup-TGBlink),1.4f-2*(Time.realtimeSinceStartup-TGBlink),1);
				}
			}
		}
		// After two seconds of blinking, the clock restarts and the objects tagged Playing are
		// collected for shrinking.
		if (KTBlink && !KTBlinkXong) {
			if (Time.realtimeSinceStartup - TGBlink > 2f) {
				KTBlinkXong = true;
				TGBlink=Time.realtimeSinceStartup;
				gos = GameObject.FindGameObjectsWithTag ("Playing");
			}
		}

		if (KTBlinkXong) {
			// Shrinks the objects linearly over TGPhongTo; at 0.25 s of 0.5 the scale is 0.5.
			if(Time.realtimeSinceStartup-TGBlink<TGPhongTo){
				for(int i=0;i<gos.Length;i++){
					gos[i].transform.localScale=new Vector3((TGPhongTo-(Time.realtimeSinceStartup-TGBlink))/TGPhongTo,(TGPhongTo-(Time.realtimeSinceStartup-TGBlink))/TGPhongTo,1);
				}
			}
		}

		// One second after the blink ends, the playing objects are set to scale 0, the GameOver
		// objects are collected to grow, and the result is shown and stored. KTHienGO keeps this
		// block to a single run.
		if (Time.realtimeSinceStartup - TGBlink > 1 && !KTHienGO && KTBlinkXong) {
			for(int i=0;i<gos.Length;i++){
				gos[i].transform.localScale=new Vector3(0,0,1);
			}
				KTHienGO=true;
				TGBDHienGo=Time.realtimeSinceStartup;
				gos=GameObject.FindGameObjectsWithTag("GameOver");
			CanGo.enabled = true;
			AdmobVNTIS._showBanner ();
			sc.text = CurrentScore.ToString ();
			if (EasyMode) {
				tx.text = "EASY TILES";
				// Only a strictly higher score replaces the stored best. A tie plays the finish
				// sound here, yet still blinks below, since that check uses equality.
				if (PlayerPrefs.GetInt ("EasyHighScore") < CurrentScore) {
					PlayerPrefs.SetInt ("EasyHighScore", CurrentScore);
					HSS.Play ();
					hs.text = "NEW BEST";
				} else {
					FinishS.Play ();
					hs.text = "BEST: " + PlayerPrefs.GetInt ("EasyHighScore").ToString ();
				}
			} else {
				tx.text = "HARD TILES";
				if (PlayerPrefs.GetInt ("HardHighScore") < CurrentScore) {
					PlayerPrefs.SetInt ("HardHighScore", CurrentScore);
					HSS.Play ();
					hs.text = "NEW BEST";
				} else {
					FinishS.Play ();
					hs.text = "BEST: " + PlayerPrefs.GetInt ("HardHighScore").ToString ();
				}
			}
			SetArchive ();
		}
		if (KTHienGO) {
			// Grows the game-over objects from 0 to 1 over TGPhongTo, mirroring the shrink.
			if(Time.realtimeSinceStartup-TGBDHienGo<TGPhongTo){
				for(int i=0;i<gos.Length;i++){
					gos[i].transform.localScale=new Vector3((Time.realtimeSinceStartup-TGBDHienGo)/TGPhongTo,(Time.realtimeSinceStartup-TGBDHienGo)/TGPhongTo,1);
				}
			}
			if(Time.realtimeSinceStartup-TGBDHienGo>=TGPhongTo){
				
				// Once fully grown, the best-score text blinks white and black whenever the score
				// equals the stored best, which includes a new best just saved.
				if (EasyMode) {
					if (PlayerPrefs.GetInt ("EasyHighScore") == CurrentScore) {
						if((int)(Time.time*7)%2==1)
						{
							hs.color=Color.white;
						}
						else
						{
							hs.color=Color.black;
						}
					}
				} else {
					if (PlayerPrefs.GetInt ("HardHighScore") == CurrentScore) {
						PlayerPrefs.SetInt ("HardHighScore", CurrentScore);
						if((int)(Time.time*7)%2==1)
						{
							hs.color=Color.white;
						}
						else
						{
							hs.color=Color.black;
						}
					}
				}
			}

		}

		// Toggles the quit dialog and pauses through timeScale 0, while the real-time animations
		// above keep running.
		if (Input.GetKeyDown (KeyCode.Escape)) {
			ClickS.Play ();
			if(!CanQuit.enabled)
			{
				CanQuit.enabled=true;
				Time.timeScale=0;
			}
			else
			{
				CanQuit.enabled=false;
				Time.timeScale=1;
			}
		}
		// && stops on a false flag, so SF, which only the buttons assign, is read only after one
		// of them is pressed.
		if (KTClickNextSong && SF.alpha > 0.99f & !KTFadeOut) {
			KTFadeOut = false;
			SceneManager.LoadScene ("Menu");
		} 
		if (KTClickNextReplay && SF.alpha > 0.99f & !KTFadeOut) {
			KTFadeOut = false;
			SceneManager.LoadScene("Play1");
		} 
		// KTPlayFail limits the failure sound to once per game over.
		if (isGameOver && !KTPlayFail)
		{
			KTPlayFail=true;
			PlayFail();
		}
	}
	/// <summary>
	/// Plays the current pool source for codes 10, 20 and 30: 10*8+4 is 84, 20*8+4 is 164 and
	/// 30*8+4 is 244. It does not advance their counters.
	/// </summary>
	public void PlayFail()
	{
		
		Au[84+BienChayAu[10]].Play ();
		Au[164+BienChayAu[20]].Play ();
		Au[244+BienChayAu[30]].Play ();

	}
	/// <summary>
	/// Drops the next note at the note prefab's height, just above the screen, in a random column at
	/// the x of ButtonN. The step at BienChayTaoNote gives one note (TypeId 0) for MotHai 1, or two
	/// in turn (TypeId 1, then 2) for MotHai 2.
	/// </summary>
	void TaoNote()
	{
		// Type 2 is kept without a step lookup when the previous note was type 1, so it becomes
		// that step's partner.
		int type=2;
		if(!KTNote2)
		{
			while(MotHai[BienChayTaoNote]==0&&BienChayTaoNote<DoDaiBai-1) BienChayTaoNote++;
			// The scan stops at the last step, and if that step is empty too, the counter restarts
			// at 0.
			if(BienChayTaoNote==DoDaiBai-1&&MotHai[BienChayTaoNote]==0) BienChayTaoNote=0;
			// MotHai of 1 gives type 0, and any other value gives type 1.
			type=MotHai[BienChayTaoNote]==1?0:1;
		}
		KTNote2=type==1;
		int cot=UnityEngine.Random.Range(0,4);
		// X comes from the column's button and y from the prefab, so every note starts at the same
		// height.
		Vector3 pos=new Vector3(GameObject.Find("Button"+cot.ToString()).transform.position.x,NotePrefab.transform.position.y,0);
		GameObject note=(GameObject)Instantiate(NotePrefab,pos,Quaternion.identity);
		note.transform.SetParent(GameObject.Find("CanvasPlay").transform);
		ScriptNote sn=note.GetComponent<ScriptNote>();
		sn.NoteIndex=LastIndex;
		sn.TypeId=type;
		// Stores the column under the note's index so later code can look it up by NoteIndex.
		CloneArray[LastIndex]=cot;
		if(LastIndex<99) LastIndex++; else LastIndex=0;
		// A type 1 note leaves the counter in place so its type 2 partner uses the same step. With
		// MotHai {1,2,0}, the notes are type 0 for step 0, types 1 and 2 for step 1, then step 2
		// is skipped and step 0 follows again.
		if(type!=1)
		{
			if(BienChayTaoNote<DoDaiBai-1) BienChayTaoNote++; else BienChayTaoNote=0;
		}
	}
	/// <summary>
	/// Restores timeScale, which stays set across scene loads, and fades out so that Update loads
	/// Play1. The interstitial is skipped once DaNoAds is nonzero.
	/// </summary>
	public void ButtonReplay(){
		Time.timeScale=1;
		CanQuit.enabled = false;
		KTClickNextReplay = true;
		if (PlayerPrefs.GetInt ("DaNoAds") == 0) {
			AdmobVNTIS_Interstitial._showInterstitialImmediately ();
		}
		SF = GameObject.Find ("ImageFade").GetComponent<ScriptFade> ();
		SF.BeginFade (1);
		PlayerPrefs.SetInt ("MenuMode",0);
		ClickS.Play ();
	}
	/// <summary>
	/// Returns to the Menu scene with MenuMode 1, and unlike ButtonHome it leaves timeScale and the
	/// quit dialog as they are.
	/// </summary>
	public void ButtonMoreSong(){
		
		KTClickNextSong = true;
		AdmobVNTIS._showBanner ();
		AdmobVNTIS_Interstitial._showInterstitialImmediately();
		PlayerPrefs.SetInt ("MenuMode", 1);
		SF = GameObject.Find ("ImageFade").GetComponent<ScriptFade> ();
		SF.BeginFade (1);
		ClickS.Play ();
	}
	/// <summary>
	/// Takes the same route to Menu with MenuMode 0, after first unpausing.
	/// </summary>
	public void ButtonHome(){
		Time.timeScale=1;
		CanQuit.enabled = false;
		KTClickNextSong = true;
		AdmobVNTIS._showBanner ();
		AdmobVNTIS_Interstitial._showInterstitialImmediately();
		PlayerPrefs.SetInt ("MenuMode", 0);
		SF = GameObject.Find ("ImageFade").GetComponent<ScriptFade> ();
		SF.BeginFade (1);
		ClickS.Play ();
	}
	public void RateClick(){
		ClickS.Play ();
		Application.OpenURL ("market://details?id=obvevik.kpoptiles2");

	}
	/// <summary>
	/// Starts sign-in, then without waiting for its callbacks submits both stored bests and opens
	/// the leaderboard. DaLogin becomes 1 only inside a successful sign-in callback.
	/// </summary>
	public void TopClick(){
		ClickS.Play ();
		GooglePlayGames.PlayGamesPlatform.Activate ();
		PlayerPrefs.SetInt ("PlayGame", 1);
		Social.localUser.Authenticate((bool success) => {
			if (success) {
				PlayerPrefs.SetInt("DaLogin",1);
			}
		});
		if (PlayerPrefs.GetInt ("DaLogin")==0) {
			Social.localUser.Authenticate((bool success) => {
				if (success) {
					PlayerPrefs.SetInt("DaLogin",1);
				}
			});
		}
		Social.ReportScore (PlayerPrefs.GetInt("EasyHighScore"), "YOUR_LEADERBOARD_ID_EASY", (bool success) => {
			// handle success or failure
		});
		Social.ReportScore (PlayerPrefs.GetInt("HardHighScore"), "YOUR_LEADERBOARD_ID_HARD", (bool success) => {
			// handle success or failure
		});
		Social.ShowLeaderboardUI ();
	}
	/// <summary>
	/// Has the same effect as a second Escape press.
	/// </summary>
	public void ResumeClick(){
		ClickS.Play ();
		Time.timeScale = 1;
		CanQuit.enabled = false;
	}
	public void MoreGameClick(){
		ClickS.Play ();
		Application.OpenURL ("https://play.google.com/store/apps/developer?id=zalvaZo+Games");
	}

	/// <summary>
	/// Setting IsBatDau lets Update start spawning notes.
	/// </summary>
	public void ButtonPlay(){
		CanGuide.enabled = false;
		IsBatDau = true;
		AdmobVNTIS._hideBanner ();
	}
	/// <summary>
	/// Each column button records the tapped column, 0 to 3, and is ignored after game over. The
	/// index also picks the button that blinks at game over.
	/// </summary>
	public void button0Click ()
	{	if (!isGameOver) {
			isButtonClick = true;
			ButtonClickIndex = 0;
		}
	}
	public void button1Click ()
	{	
		if (!isGameOver) {
			isButtonClick = true;
			ButtonClickIndex = 1;
		}
	}
	public void button2Click ()
	{
		if (!isGameOver) {
			isButtonClick = true;
			ButtonClickIndex = 2;
		}
	}
	public void button3Click ()
	{
		if (!isGameOver) {
			isButtonClick = true;
			ButtonClickIndex = 3;
		}
	}
	/// <summary>
	/// Plays every code of the next non-empty step, then advances BienChay. A code ID below 80
	/// plays Au[ID*8+4+BienChayAu[ID]] and moves that code's pool slot on, back to 0 after 7; code
	/// 05 with slot 3 plays Au[47]. Code 99 is skipped.
	/// </summary>
	public void ChuyenMau()
	{
		while(MotHai[BienChay]==0&&BienChay<DoDaiBai-1) BienChay++;
		if(BienChay==DoDaiBai-1&&MotHai[BienChay]==0) BienChay=0;
		// Reads two characters per code, so "0001" gives codes 00 and 01.
		for(int i=0;i<BaiDuocChon[BienChay].Length/2;i++)
		{
			int ID=int.Parse(BaiDuocChon[BienChay].Substring(i*2,2));
			if(ID<80)
			{
				Au[ID*8+4+BienChayAu[ID]].Play();
				BienChayAu[ID]++;
				if(BienChayAu[ID]==8) BienChayAu[ID]=0;
			}
		}
		if(BienChay<DoDaiBai-1) BienChay++; else BienChay=0;
	}
	/// <summary>
	/// Plays every code but the last of the next non-empty step and leaves BienChay in place, so
	/// ChuyenMau2 then works on the same step. For "000102" it plays 00 and 01.
	/// </summary>
	public void ChuyenMau1()
	{
		while(MotHai[BienChay]==0&&BienChay<DoDaiBai-1) BienChay++;
		if(BienChay==DoDaiBai-1&&MotHai[BienChay]==0) BienChay=0;
		for(int i=0;i<BaiDuocChon[BienChay].Length/2-1;i++)
		{
			int ID=int.Parse(BaiDuocChon[BienChay].Substring(i*2,2));
			if(ID<80)
			{
				Au[ID*8+4+BienChayAu[ID]].Play();
				BienChayAu[ID]++;
				if(BienChayAu[ID]==8) BienChayAu[ID]=0;
			}
		}
	}
	/// <summary>
	/// Plays only the last code of the next non-empty step, 02 for "000102", then advances
	/// BienChay.
	/// </summary>
	public void ChuyenMau2()
	{
		while(MotHai[BienChay]==0&&BienChay<DoDaiBai-1) BienChay++;
		if(BienChay==DoDaiBai-1&&MotHai[BienChay]==0) BienChay=0;
			int i=BaiDuocChon[BienChay].Length/2-1;
			int ID=int.Parse(BaiDuocChon[BienChay].Substring(i*2,2));
			if(ID<80)
			{
				Au[ID*8+4+BienChayAu[ID]].Play();
				BienChayAu[ID]++;
				if(BienChayAu[ID]==8) BienChayAu[ID]=0;
			}
		if(BienChay<DoDaiBai-1) BienChay++; else BienChay=0;
	}
	/// <summary>
	/// Reads five-line records (ID, tempo, name, artist, step line) from the "input" TextAsset
	/// until the ID matches BaiChon_Id, then splits that song's steps and sets its speeds.
	/// </summary>
	void setChonBai()
	{	
		TextAsset txt = (TextAsset)Resources.Load("input");
		tr = new StringReader (txt.text);
		while(true)
		{
			int ID=int.Parse(tr.ReadLine());
			Tempo=int.Parse(tr.ReadLine());
			TenBai=tr.ReadLine();
			NgheSi=tr.ReadLine();
			string Input=tr.ReadLine();
			if(ID==BaiChon_Id)
			{
				// Makes one entry per comma. Each entry starts two characters after its comma and
				// runs to the next quote or comma. For x,"1!","" the commas at 1 and 6 give the
				// entries "1!" and "". Every entry must end in a quote or comma within the line.
				int TongSoB=0;
				for(int i=0;i<Input.Length;i++)
				{
					if(Input[i]==',') TongSoB++;
				}
				string[] arr=new string[TongSoB];
				for(int i=0;i<TongSoB;i++)
					arr[i]=string.Empty;
				int z=0;
				for(int i=0;i<Input.Length;i++)
				{
					int a=i+2;
					if(Input[i]==',')
					{
							
						while(Input[a]!='"'&&Input[a]!=',')
						{
							arr[z]+=Input[a];
							a++;
						}
						z++;
					}
				}
				textSong=GameObject.Find("TextSongName").GetComponent<Text>();
				// Shows the song name and the artist on two lines.
				textSong.text=TenBai+"\n\r"+NgheSi;
				BaiDuocChon=arr;
				// Any tempo other than 1 is 4/3 faster in both modes: 700→933 for speed, and
				// 0.3→0.225 or 0.35→0.2625 for spawn. Screen height is scaled against 1280. On a
				// 1920-pixel-high screen, 700 becomes 1050.
				if(EasyMode){
					if(Tempo==1){
						TocDoSinh0=0.3f;
						TocDoDiChuyen0=700*(float)Screen.currentResolution.height/1280;
					}
					else
					{
						TocDoSinh0=0.225f;
						TocDoDiChuyen0=933*(float)Screen.currentResolution.height/1280;
					}
				}
				else
				{
					if(Tempo==1){
						TocDoSinh0=0.35f;
						TocDoDiChuyen0=700*(float)Screen.currentResolution.height/1280;
					}
					else
					{
						TocDoSinh0=0.2625f;
						TocDoDiChuyen0=933*(float)Screen.currentResolution.height/1280;
					}
				}
				break;
			}
		}
	}
	/// <summary>
	/// Counts the notes of each step while the steps still hold their characters. Hard mode (the
	/// stored EasyMode of 0) gives 2 notes to steps of two or more characters, and easy mode gives
	/// 1 to every non-empty step. It then converts each character to a two-digit code, so "1!"
	/// becomes "0001".
	/// </summary>
	void Init()
	{
		DoDaiBai=BaiDuocChon.Length;
		MotHai=new int[DoDaiBai];
		if(PlayerPrefs.GetInt("EasyMode")==0)	
		{
			for(int i=0;i<DoDaiBai;i++)
			{
				if(BaiDuocChon[i].Length==0) MotHai[i]=0;
				else
				if(BaiDuocChon[i].Length==1) MotHai[i]=1;
				else MotHai[i]=2;
			}
		}
		else
		{
			for(int i=0;i<DoDaiBai;i++)
			{
				if(BaiDuocChon[i].Length==0) MotHai[i]=0;
				else MotHai[i]=1;
			}
		}
		for(int i=0;i<BaiDuocChon.Length;i++)
		{
			string a=string.Empty;
			for(int j=0;j<BaiDuocChon[i].Length;j++)
			{
				a+=CharToNum(BaiDuocChon[i][j]);
			}
			BaiDuocChon[i]=a;
		}
	}
	/// <summary>
	/// Maps each recognized character to its own two-digit code from 00 to 60, and any other
	/// character to 99, which the ID&lt;80 checks in the ChuyenMau methods skip. The codes 00 to 60
	/// fit the 61 slots of BienChayAu.
	/// </summary>
	public string CharToNum(char c)
	{
		string r=string.Empty;
		if(c=='1')
		{
			r="00";
		}
		else
		if(c=='!')
		{
			r="01";
		}
		else
		if(c=='2')
		{
			r="02";
		}
		else
		if(c=='@')
		{
			r="03";
		}
		else
		if(c=='3')
		{
			r="04";
		}
		else
		if(c=='4')
		{
			r="05";
		}
		else
		if(c=='$')
		{
			r="06";
		}
		else
		if(c=='5')
		{
			r="07";
		}
		else
		if(c=='%')
		{
			r="08";
		}
		else
		if(c=='6')
		{
			r="09";
		}
		else
		if(c=='^')
		{
			r="10";
		}
		else
		if(c=='7')
		{
			r="11";
		}
		else
		if(c=='8')
		{
			r="12";
		}
		else
		if(c=='*')
		{
			r="13";
		}
		else
		if(c=='9')
		{
			r="14";
		}
		else
		if(c=='(')
		{
			r="15";
		}
		else
		if(c=='0')
		{
			r="16";
		}
		else
		if(c=='q')
		{
			r="17";
		}
		else
		if(c=='Q')
		{
			r="18";
		}
		else
		if(c=='w')
		{
			r="19";
		}
		else
		if(c=='W')
		{
			r="20";
		}
		else
		if(c=='e')
		{
			r="21";
		}
		else
		if(c=='E')
		{
			r="22";
		}
		else
		if(c=='r')
		{
			r="23";
		}
		else
		if(c=='t')
		{
			r="24";
		}
		else
		if(c=='T')
		{
			r="25";
		}
		else
		if(c=='y')
		{
			r="26";
		}
		else
		if(c=='Y')
		{
			r="27";
		}
		else
		if(c=='u')
		{
			r="28";
		}
		else
		if(c=='i')
		{
			r="29";
		}
		else
		if(c=='I')
		{
			r="30";
		}
		else
		if(c=='o')
		{
			r="31";
		}
		else
		if(c=='O')
		{
			r="32";
		}
		else
		if(c=='p')
		{
			r="33";
		}
		else
		if(c=='P')
		{
			r="34";
		}
		else
		if(c=='a')
		{
			r="35";
		}
		else
		if(c=='s')
		{
			r="36";
		}
		else
		if(c=='S')
		{
			r="37";
		}
		else
		if(c=='d')
		{
			r="38";
		}
		else
		if(c=='D')
		{
			r="39";
		}
		else
		if(c=='f')
		{
			r="40";
		}
		else
		if(c=='g')
		{
			r="41";
		}
		else
		if(c=='G')
		{
			r="42";
		}
		else
		if(c=='h')
		{
			r="43";
		}
		else
		if(c=='H')
		{
			r="44";
		}
		else
		if(c=='j')
		{
			r="45";
		}
		else
		if(c=='J')
		{
			r="46";
		}
		else
		if(c=='k')
		{
			r="47";
		}
		else
		if(c=='l')
		{
			r="48";
		}
		else
		if(c=='L')
		{
			r="49";
		}
		else
		if(c=='z')
		{
			r="50";
		}
		else
		if(c=='Z')
		{
			r="51";
		}
		else
		if(c=='x')
		{
			r="52";
		}
		else
		if(c=='c')
		{
			r="53";
		}
		else
		if(c=='C')
		{
			r="54";
		}
		else
		if(c=='v')
		{
			r="55";
		}
		else
		if(c=='V')
		{
			r="56";
		}
		else
		if(c=='b')
		{
			r="57";
		}
		else
		if(c=='B')
		{
			r="58";
		}
		else
		if(c=='n')
		{
			r="59";
		}
		else
		if(c=='m')
		{
			r="60";
		}
		else
		{
			r="99";
		}
		return r;
	}

}
