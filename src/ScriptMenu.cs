/*
 * Drives the main menu and song-list screens of a tile-style music game, keeping settings,
 * purchases and the current song choice in PlayerPrefs. Awake seeds missing preference keys, and
 * Start wires up canvases and audio sources, then either previews the chosen song or opens the
 * song list. The preview path runs PlayMusic, which calls setChonBai to parse one record from the
 * "input" text asset and then Init to turn its notes into two-digit codes; Update then steps
 * ChuyenMau on a timer. The song list, built by SetHienBai, maps on-screen rows to song ids
 * through ThuTuBai, which ButtonCC and ButtonBuyCL read back.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

using GooglePlayGames;
using GooglePlayGames.BasicApi;
using UnityEngine.SocialPlatforms;

public class ScriptMenu : MonoBehaviour {
    /// <summary>
    /// Fade controller; it stays null until Play0 or Play1 assigns it, and Update reads it only
    /// after one of the ClickNext flags is set.
    /// </summary>
    private ScriptFade SF;
    private bool KTFadeOut;
    /// <summary>
    /// Set by Play0 and Play1 respectively; once set, Update loads the play scene as soon as the
    /// fade is nearly opaque.
    /// </summary>
    private bool ClickNext0;
    private bool ClickNext1;

    public Sprite PlayGameS;
    public Sprite PlayGameGachS;

    private AudioSource ClickS;
    private AudioSource FinishS;
    private AudioSource FailS;
    private AudioSource HSS;
    private AudioSource BuyS;
    private Image imt;
    private Button btt;
    private Text txt;
    private Canvas CanSong;
    private Canvas CanQuit;
    private Canvas CanADS;
    private Canvas CanTroll;
    private Canvas CanEd;
    private Canvas CanMenu;
    /// <summary>
    /// All AudioSources on this object: indices 0 to 4 are the fixed UI sounds, and from index 5 on
    /// come groups of four per note code, used by ChuyenMau.
    /// </summary>
    private AudioSource[] Au;

    private GameObject gox;
    private Image imx;
    
    /// <summary>
    /// Song ids run from 1 to TongSoBaiHat - 1; rows 2 to 119 of the list are built from this
    /// bound.
    /// </summary>
    private int TongSoBaiHat = 120;
    /// <summary>
    /// After Init, each entry is one time step holding zero or more two-digit note codes.
    /// </summary>
    public string[] BaiDuocChon;
    private int BaiChon_Id;
    /// <summary>
    /// Per step: 0 when the step is empty, 1 for a single note character, 2 for more than one,
    /// counted before Init converts the characters.
    /// </summary>
    public int[] MotHai;
    public int DoDaiBai;
    private StringReader tr;
    private String TenBai;
    private String NgheSi;
    private int Tempo;
    private int BienChay;
    private Text textSong;
    /// <summary>
    /// Round-robin position within each code's group of four sources, one slot for each code 0 to
    /// 60.
    /// </summary>
    private int[] BienChayAu = new int[61];
    /// <summary>
    /// Seconds per step; Init sets 0.2 when Tempo is 1 and 0.133 otherwise.
    /// </summary>
    private float TocDoPlay = 0.2F;
    private float Duration;
    private bool KTPlayMusic;
    /// <summary>
    /// Time since the preview began; Update waits until it passes one second before stepping notes.
    /// </summary>
    private float TGBatDauPlay;

    public Sprite[] StarBuy = new Sprite[5];
    private String[] SetTenBai;
    private String[] SetNgheSi;
    /// <summary>
    /// Maps a list row index to the song id shown there; index 0 is unused, and row 1 is fixed to
    /// song 1.
    /// </summary>
    private int[] ThuTuBai;
    private int tempi;
    void Awake ()
    {
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		KTFadeOut = false;
		if (!PlayerPrefs.HasKey ("DaNoAds")) {
			PlayerPrefs.SetInt ("DaNoAds", 0);
		}
		if (!PlayerPrefs.HasKey ("CachSapXep")) {
			PlayerPrefs.SetInt ("CachSapXep", 3);
		}
		if (!PlayerPrefs.HasKey ("PlayGame")) {
			PlayerPrefs.SetInt ("PlayGame", 0);
		}
		// Login state is cleared on every launch and set again only by a successful authenticate
		// callback.
		PlayerPrefs.SetInt ("DaLogin", 0);

		gox = GameObject.Find ("ButtonPlayGame"); imx = gox.GetComponent<Image> ();
		if (PlayerPrefs.GetInt ("PlayGame") == 1) {
			imx.sprite = PlayGameGachS;
			PlayGamesPlatform.Activate ();
			Social.localUser.Authenticate ((bool success) =>
			{
				if (success) {
					PlayerPrefs.SetInt ("DaLogin", 1);
				}
			});
		} else {
			imx.sprite = PlayGameS;
		}

		if (!PlayerPrefs.HasKey ("Buy1")) {
			// Song 1 is marked as owned before the loop below runs, so HasKey keeps the loop from
			// resetting it to 0.
			PlayerPrefs.SetInt ("Buy1", 1);
		}
		// Covers keys Buy1 to Buy119, matching the song id range.
		for (int i = 1; i < TongSoBaiHat; i++) {
			if (!PlayerPrefs.HasKey ("Buy" + i.ToString ())) {
				PlayerPrefs.SetInt ("Buy" + i.ToString (), 0);
			}
		}
		if (!PlayerPrefs.HasKey ("EasyMode")) {
			PlayerPrefs.SetInt ("EasyMode", 1);
		}
		if (!PlayerPrefs.HasKey ("Diamonds")) {
			PlayerPrefs.SetInt ("Diamonds", 3000);
		}
		if (!PlayerPrefs.HasKey ("MenuMode")) {
			PlayerPrefs.SetInt ("MenuMode", 0);
		}
		if (!PlayerPrefs.HasKey ("BaiChon")) {
			PlayerPrefs.SetInt ("BaiChon", TongSoBaiHat - 1);
		}
	}

	void Start()
	{
		AdmobMIRETRA._showBanner ();

		CanMenu = GameObject.Find ("CanvasMenu").GetComponent<Canvas>();
		CanSong = GameObject.Find ("CanvasSong").GetComponent<Canvas>();
		CanQuit = GameObject.Find ("CanvasQuit").GetComponent<Canvas>();
		CanQuit.enabled = false;
		CanADS = GameObject.Find ("CanvasADS").GetComponent<Canvas>();
		CanADS.enabled = false;
		CanEd = GameObject.Find ("CanvasED").GetComponent<Canvas>();
		CanEd.enabled = false;
		CanTroll = GameObject.Find ("CanvasTROLL").GetComponent<Canvas>();
		CanTroll.enabled = false;

		// From the fourth play on, every even play count shows at most one of the two prompts; the
		// second is tried only when the first is not shown.
		if (PlayerPrefs.GetInt ("SoLanPlay") > 3 && PlayerPrefs.GetInt ("SoLanPlay") % 2 == 0) {
			if (PlayerPrefs.GetInt ("SoLanYes") < 1 && PlayerPrefs.GetInt ("SoLanNo") < 2) {
				CanTroll.enabled = true;
			}
			if(!CanTroll.enabled){
				if (PlayerPrefs.GetInt ("SoLanYesVP") < 1 && PlayerPrefs.GetInt ("SoLanNoVP") < 2) {
					CanEd.enabled = true;
				}
			}
		}
		txt = GameObject.Find("TextDiamonds").GetComponent<Text>();	txt.text = PlayerPrefs.GetInt ("Diamonds").ToString ();
		gox = GameObject.Find ("ButtonPlayGame");  imx = gox.GetComponent<Image> ();
		if (PlayerPrefs.GetInt ("PlayGame") == 1) {
			imx.sprite = PlayGameGachS;
		} else {
			imx.sprite = PlayGameS;
		}
		// Relies on the component order on this object: the first five sources are click, finish,
		// fail, high score and buy.
		Au = GetComponents<AudioSource> ();
		ClickS = Au [0];
		FinishS = Au [1];
		FailS = Au [2];
		HSS = Au [3];
		BuyS = Au [4];

		for (int i = 0; i < 61; i++) {
			BienChayAu [i] = 0;
		}
		// MenuMode 0 shows the main menu with a looping preview; any other value opens the song
		// list with the preview off.
		if (PlayerPrefs.GetInt ("MenuMode") == 0) {
			CanMenu.enabled = true;
			CanSong.enabled = false;
			PlayMusic ();
		} else {
			MoreSongClick ();
			KTPlayMusic = false;
		}
	}

    public void PlayMusic(){
		// A stored id of 0 or less skips loading, and no preview plays.
		BaiChon_Id = PlayerPrefs.GetInt ("BaiChon");
		if (BaiChon_Id > 0) {
			// setChonBai must run first, because Init reads the BaiDuocChon and Tempo values it
			// fills.
			setChonBai ();
			Init ();
			BienChay = 0;
			TGBatDauPlay = 0.0F;
			KTPlayMusic = true;
		}
	}

    /// <summary>
    /// Plays one step, then advances BienChay and wraps it to 0 after the last step so the preview
    /// loops. Each code k selects source 5 + 4k + slot; for example, code 17 cycles through sources
    /// 73 to 76, so a repeated note can start on a fresh source. Code 99, which CharToNum gives for
    /// unknown characters, fails the k &lt; 80 test and is silent.
    /// </summary>
    public void ChuyenMau(){
		for (int i = 0; i < BaiDuocChon [BienChay].Length / 2; i++) {
			int k = int.Parse (BaiDuocChon [BienChay].Substring (i * 2, 2));
			if (k < 80) {
				Au [k * 4 + 5 + BienChayAu [k]].Play ();
				BienChayAu [k]++;
				if (BienChayAu [k] == 4) {
					BienChayAu [k] = 0;
				}
			}
		}
		if (BienChay < DoDaiBai - 1) {
			BienChay++;
		} else {
			BienChay = 0;
		}
	}

    /// <summary>
    /// Records in the asset are five lines each: id, tempo, title, artist and a note line. The loop
    /// reads whole records until the id matches BaiChon_Id.
    /// </summary>
    private void setChonBai(){
		TextAsset bin = (TextAsset)Resources.Load ("input");
		tr = new StringReader (bin.text);
		int i;
		String s;
		do {
			i = int.Parse (tr.ReadLine ());
			Tempo = int.Parse (tr.ReadLine ());
			TenBai = tr.ReadLine ();
			NgheSi = tr.ReadLine ();
			s = tr.ReadLine ();
		} while (BaiChon_Id != i);
		// The comma count sets how many steps there are.
		i = 0;
		for (int j = 0; j < s.Length; j++) {
			if (s [j] == ',') {
				i++;
			}
		}
		String[] s1 = new String[i];
		for (int j = 0; j < i; j++) {
			s1 [j] = string.Empty;
		}
		i = 0;
		// Each field starts two characters after its comma, skipping the opening quote, and runs
		// to the next quote or comma. For example, ,"1q","" gives the steps "1q" and "".
		for (int j = 0; j < s.Length; j++) {
			int k = j + 2;
			if (s [j] == ',') {
				for (;s[k]!='"'&&s[k]!=',';k++) {
					s1 [i] += s [k];
				}
				i++;
			}
		}
		textSong = GameObject.Find("TextSongName").GetComponent<Text>();
		textSong.text = "\""+TenBai+"\"\n\r"+ NgheSi;
		BaiDuocChon = s1;
	}

    /// <summary>
    /// Builds MotHai from the raw character counts, then replaces each step with the concatenated
    /// codes of its characters; for example, "1q" becomes "0017".
    /// </summary>
    private void Init(){
		DoDaiBai = BaiDuocChon.Length;
		MotHai = new int[DoDaiBai];
		for (int i = 0; i < DoDaiBai; i++) {
			if (BaiDuocChon [i].Length == 0) {
				MotHai [i] = 0;
			} else if (BaiDuocChon [i].Length == 1) {
				MotHai [i] = 1;
			} else {
				MotHai [i] = 2;
			}
		}

		for (int i = 0; i < BaiDuocChon.Length; i++) {
			String kq = string.Empty;
			for (int j = 0; j < BaiDuocChon [i].Length; j++) {
				kq += CharToNum (BaiDuocChon [i] [j]);
			}
			BaiDuocChon [i] = kq;
		}

		if (Tempo == 1) {
			TocDoPlay = 0.2F;
		} else {
			TocDoPlay = 0.133F;
		}
	}

    /// <summary>
    /// Maps each recognised character to a two-digit code from 00 to 60 and anything else to 99;
    /// ChuyenMau reads the result two digits at a time.
    /// </summary>
    public string CharToNum(char c){
		String kq = string.Empty;
		if (c == '1') {
			kq = "00";
		} else if (c == '!') {
			kq = "01";
		} else if (c == '2') {
			kq = "02";
		} else if (c == '@') {
			kq = "03";
		} else if (c == '3') {
			kq = "04";
		} else if (c == '4') {
			kq = "05";
		} else if (c == '$') {
			kq = "06";
		} else if (c == '5') {
			kq = "07";
		} else if (c == '%') {
			kq = "08";
		} else if (c == '6') {
			kq = "09";
		} else if (c == '^') {
			kq = "10";
		} else if (c == '7') {
			kq = "11";
		} else if (c == '8') {
			kq = "12";
		} else if (c == '*') {
			kq = "13";
		} else if (c == '9') {
			kq = "14";
		} else if (c == '(') {
			kq = "15";
		} else if (c == '0') {
			kq = "16";
		} else if (c == 'q') {
			kq = "17";
		} else if (c == 'Q') {
			kq = "18";
		} else if (c == 'w') {
			kq = "19";
		} else if (c == 'W') {
			kq = "20";
		} else if (c == 'e') {
			kq = "21";
		} else if (c == 'E') {
			kq = "22";
		} else if (c == 'r') {
			kq = "23";
		} else if (c == 't') {
			kq = "24";
		} else if (c == 'T') {
			kq = "25";
		} else if (c == 'y') {
			kq = "26";
		} else if (c == 'Y') {
			kq = "27";
		} else if (c == 'u') {
			kq = "28";
		} else if (c == 'i') {
			kq = "29";
		} else if (c == 'I') {
			kq = "30";
		} else if (c == 'o') {
			kq = "31";
		} else if (c == 'O') {
			kq = "32";
		} else if (c == 'p') {
			kq = "33";
		} else if (c == 'P') {
			kq = "34";
		} else if (c == 'a') {
			kq = "35";
		} else if (c == 's') {
			kq = "36";
		} else if (c == 'S') {
			kq = "37";
		} else if (c == 'd') {
			kq = "38";
		} else if (c == 'D') {
			kq = "39";
		} else if (c == 'f') {
			kq = "40";
		} else if (c == 'g') {
			kq = "41";
		} else if (c == 'G') {
			kq = "42";
		} else if (c == 'h') {
			kq = "43";
		} else if (c == 'H') {
			kq = "44";
		} else if (c == 'j') {
			kq = "45";
		} else if (c == 'J') {
			kq = "46";
		} else if (c == 'k') {
			kq = "47";
		} else if (c == 'l') {
			kq = "48";
		} else if (c == 'L') {
			kq = "49";
		} else if (c == 'z') {
			kq = "50";
		} else if (c == 'Z') {
			kq = "51";
		} else if (c == 'x') {
			kq = "52";
		} else if (c == 'c') {
			kq = "53";
		} else if (c == 'C') {
			kq = "54";
		} else if (c == 'v') {
			kq = "55";
		} else if (c == 'V') {
			kq = "56";
		} else if (c == 'b') {
			kq = "57";
		} else if (c == 'B') {
			kq = "58";
		} else if (c == 'n') {
			kq = "59";
		} else if (c == 'm') {
			kq = "60";
		} else {kq = "99";}
		return kq;
	}

    // Update is called once per frame
    void Update () {
		// Escape closes the ads panel if it is open; otherwise it toggles the quit panel.
		if (Input.GetKeyDown (KeyCode.Escape)) {
			if (CanADS.enabled) {
				CanADS.enabled = false;
			} else if (!CanQuit.enabled) {
				CanQuit.enabled = true;
			} else {
				CanQuit.enabled = false;
			}
		}

		// Because && short-circuits, SF is only read once a Play button has set the flag and
		// assigned it. Both modes load the same scene, and the difficulty travels in EasyMode.
		if (ClickNext1 && SF.alpha > 0.99f & !KTFadeOut) {
			KTFadeOut = false;
			SceneManager.LoadScene ("Play1");
		}

		if (ClickNext0 && SF.alpha > 0.99f & !KTFadeOut) {
			KTFadeOut = false;
			SceneManager.LoadScene ("Play1");
		}

		TGBatDauPlay += Time.deltaTime;
		if (KTPlayMusic && TGBatDauPlay > 1.0F) {
			Duration += Time.deltaTime;
			if (Duration > TocDoPlay) {
				Duration = 0.0F;
				ChuyenMau ();
			}
		}
	}

	/// <summary>
	/// Fills rows 2 to 119 of the song list in the current sort order and sets each row's locked or
	/// owned state from its Buy key.
	/// </summary>
	public void SetHienBai()
	{
		SetTenBai = new String[TongSoBaiHat];
		SetNgheSi = new String[TongSoBaiHat];
		ThuTuBai = new int[TongSoBaiHat];
		ThuTuBai [1] = 1;
		TextAsset bin = (TextAsset)Resources.Load("input");
		tr = new StringReader(bin.text);
		Text txt; String s;
		// Skips the first five-line record, song 1, and then reads records 2 to 119 in file order.
		s = tr.ReadLine();s = tr.ReadLine();s = tr.ReadLine();s = tr.ReadLine();s = tr.ReadLine();
		for (int i = 2; i < TongSoBaiHat; i++) {
			s = tr.ReadLine();ThuTuBai [i] = i;s = tr.ReadLine();s = tr.ReadLine();
			SetTenBai[i] = s;s = tr.ReadLine();
			SetNgheSi [i] = s;
			s = tr.ReadLine();
		}
		for (int i = 2; i < TongSoBaiHat; i++) {
			ThuTuBai [i] = i;
		}
		// Mode 1 sorts by title and mode 2 by artist, using ordinal comparison and swapping row
		// ids into place. Mode 3 reverses the order, so row 2 shows song 119 and row 119 shows
		// song 2. Mode 0 keeps file order.
		if (PlayerPrefs.GetInt ("CachSapXep") == 1) {
			for (int i = 2; i < TongSoBaiHat; i++) {
				for (int j = TongSoBaiHat - 1; j > i; j--) {
					if (String.CompareOrdinal (SetTenBai [ThuTuBai [j]], SetTenBai [ThuTuBai [i]]) < 0) {
						tempi = ThuTuBai [i];
						ThuTuBai [i] = ThuTuBai [j];
						ThuTuBai [j] = tempi;
					}
				}
			}
		} else if (PlayerPrefs.GetInt ("CachSapXep") == 2) {
			for (int i = 2; i < TongSoBaiHat; i++) {
				for (int j = TongSoBaiHat - 1; j > i; j--) {
					if (String.CompareOrdinal (SetNgheSi [ThuTuBai [j]], SetNgheSi [ThuTuBai [i]]) < 0) {
						tempi = ThuTuBai [i];
						ThuTuBai [i] = ThuTuBai [j];
						ThuTuBai [j] = tempi;
					}
				}
			}
		} else if (PlayerPrefs.GetInt ("CachSapXep") == 3) {
			for (int i = 2; i < TongSoBaiHat; i++) {
				ThuTuBai [i] = TongSoBaiHat - i + 1;
			}
		}

		for(int i=2;i<TongSoBaiHat;i++){
			txt = GameObject.Find ("TextSong"+i.ToString()).GetComponent<Text> ();
			txt.text = SetTenBai [ThuTuBai [i]] + "\n\r(" + SetNgheSi [ThuTuBai [i]] + ")";
		}

		// Every row is first reset to locked, so rows left over from an earlier ordering are
		// cleared before ownership is applied below.
		for (int i = 2; i < TongSoBaiHat; i++) {
			btt = GameObject.Find ("ButtonBuy" + i.ToString()).GetComponent<Button> ();
			btt.image.enabled = true;
			btt.image.raycastTarget = true;
			btt = GameObject.Find ("Button" + i.ToString()).GetComponent<Button> ();
			btt.enabled = false;
			imt = GameObject.Find ("ImageSong" + i.ToString ()).GetComponent<Image> ();
			imt.enabled = true;
		}

		for (int i = 2; i < TongSoBaiHat; i++) {
			if (PlayerPrefs.GetInt ("Buy" + ThuTuBai[i].ToString ()) >= 1) {
				imt = GameObject.Find ("ImageSong" + i.ToString ()).GetComponent<Image> ();
				imt.enabled = false;
				btt = GameObject.Find ("ButtonBuy" + i.ToString ()).GetComponent<Button> ();
				// The stored Buy value indexes StarBuy directly, so it has to stay within 0 to 4.
				btt.image.sprite = StarBuy [PlayerPrefs.GetInt ("Buy" + ThuTuBai[i].ToString ())];
				btt.image.raycastTarget = false;
				btt = GameObject.Find ("Button" + i.ToString ()).GetComponent<Button> ();
				btt.enabled = true;
			} else {
				btt = GameObject.Find ("ButtonBuy" + i.ToString ()).GetComponent<Button> ();
				btt.image.sprite = StarBuy [0];
			}
		}
		btt = GameObject.Find ("ButtonBuy1").GetComponent<Button> ();
		btt.image.sprite = StarBuy [PlayerPrefs.GetInt ("Buy1")];
	}

	/// <summary>
	/// Cycles the sort mode 0, 1, 2, 3 and back to 0, then rebuilds the list.
	/// </summary>
	public void ReSort() {
		if (PlayerPrefs.GetInt ("CachSapXep") == 0) {
			PlayerPrefs.SetInt ("CachSapXep", 1);
		} else if (PlayerPrefs.GetInt ("CachSapXep") == 1) {
			PlayerPrefs.SetInt ("CachSapXep", 2);
		} else if (PlayerPrefs.GetInt ("CachSapXep") == 2) {
			PlayerPrefs.SetInt ("CachSapXep", 3);
		} else if (PlayerPrefs.GetInt ("CachSapXep") == 3) {
			PlayerPrefs.SetInt ("CachSapXep", 0);
		}
		SetHienBai ();
	}

    public void ButtonCC()
    {
        // Strips the six-character "Button" prefix from the clicked object's name; for example,
        // "Button12" gives row 12, which ThuTuBai turns into the song id.
        String s1 = EventSystem.current.currentSelectedGameObject.name.Substring(6, EventSystem.current.currentSelectedGameObject.name.Length - 6);
		PlayerPrefs.SetInt ("BaiChon", ThuTuBai[int.Parse(s1)]);

		AdmobMIRETRA._showBanner ();

		if (PlayerPrefs.GetInt ("MenuMode") == 0) {
			CanSong.enabled = false;
			CanMenu.enabled = true;
			PlayMusic ();
		} else {
			// From the song list, picking a song starts play right away in the stored difficulty.
			if (PlayerPrefs.GetInt ("EasyMode") == 1) {
				Play0 ();
			} else {
				Play1 ();
			} 
		}
	}

    /// <summary>
    /// Unlocks the clicked row's song for 1000 diamonds; with fewer, it opens the ads panel
    /// instead.
    /// </summary>
    public void ButtonBuyCL() {
        if (PlayerPrefs.GetInt("Diamonds") >= 1000) {
            // The nine-character "ButtonBuy" prefix is stripped, so "ButtonBuy12" gives row 12.
            String s = EventSystem.current.currentSelectedGameObject.name.Substring(9, EventSystem.current.currentSelectedGameObject.name.Length - 9);
            imt = GameObject.Find("ImageSong" + s).GetComponent<Image>();
            imt.enabled = false;
            btt = GameObject.Find("ButtonBuy" + s).GetComponent<Button>();
            PlayerPrefs.SetInt("Buy" + ThuTuBai[int.Parse(s)].ToString(), 1);
            btt.image.sprite = StarBuy[1];
            btt.image.raycastTarget = false;
            PlayerPrefs.SetInt("Diamonds", PlayerPrefs.GetInt("Diamonds") - 1000);
            txt = GameObject.Find("TextDiamonds").GetComponent<Text>(); txt.text = PlayerPrefs.GetInt("Diamonds").ToString();
            BuyS.Play();
            btt = GameObject.Find("Button" + s).GetComponent<Button>();
            btt.enabled = true;
        } else {
            CanADS.enabled = true;
        }
    }

    /// <summary>
    /// Toggles the Play Games preference. Turning it on starts authentication, and turning it off
    /// clears the login flag.
    /// </summary>
    public void PlayGameClick() {
		gox = GameObject.Find ("ButtonPlayGame"); imx = gox.GetComponent<Image> ();
		if (PlayerPrefs.GetInt ("PlayGame") == 1) {
			imx.sprite = PlayGameS;
			PlayerPrefs.SetInt ("PlayGame", 0);
			PlayerPrefs.SetInt ("DaLogin", 0);
		} else {
			imx.sprite = PlayGameGachS;
			PlayerPrefs.SetInt ("PlayGame", 1);
			PlayGamesPlatform.Activate ();
			Social.localUser.Authenticate ((bool success) =>
			{
				if (success) {
					PlayerPrefs.SetInt ("DaLogin", 1);
				}
			});
		}
	}

    public void MoreSongClick() {
		SetHienBai ();
		CanSong.enabled = true;
		CanMenu.enabled = false;
		AdmobMIRETRA._hideBanner ();
	}

	public void WatchADSCL(){
		CanADS.enabled = true;
	}

    public void AdsNoCL()
    {
        CanADS.enabled = false;
    }

	public void InApp1CL()
	{
		IAPManager.Instance.Buy10000 ();
	}
	public void InApp2CL()
	{
		IAPManager.Instance.Buynoads ();
	}

    public void QuitCL()
    {
        Application.Quit();
    }

    public void QuitMeNu() {
        CanQuit.enabled = true;
    }

    public void ResumeClick() {
        CanQuit.enabled = false;
    }

    public void MoreGameClick() {
        Application.OpenURL("https://play.google.com/store/apps/developer?id=Example+Studio");
    }

	public void YesTroll()
	{
		PlayerPrefs.SetInt ("SoLanYes", PlayerPrefs.GetInt ("SoLanYes") + 1);
		Application.OpenURL("market://details?id=com.example.pianotroll");
		CanTroll.enabled = false;
	}

	public void NoTroll()
	{
		CanTroll.enabled = false;
		PlayerPrefs.SetInt ("SoLanNo", PlayerPrefs.GetInt ("SoLanNo") + 1);
	}

	public void YesEd()
	{
		PlayerPrefs.SetInt ("SoLanYesVP", PlayerPrefs.GetInt ("SoLanYesVP") + 1);
		Application.OpenURL("market://details?id=com.example.vpoppianotiles");
		CanEd.enabled = false;
	}

	public void NoEd()
	{
		CanEd.enabled = false;
		PlayerPrefs.SetInt ("SoLanNoVP", PlayerPrefs.GetInt ("SoLanNoVP") + 1);
	}

    /// <summary>
    /// If not yet logged in, it authenticates and, on success, calls itself again so the
    /// now-logged-in branch submits both high scores and opens the leaderboard UI.
    /// </summary>
    public void TopClick()
    {
        if(PlayerPrefs.GetInt("PlayGame") == 0)
		{
			gox = GameObject.Find ("ButtonPlayGame"); imx = gox.GetComponent<Image> ();
			imx.sprite = PlayGameGachS;
			PlayerPrefs.SetInt ("PlayGame", 1);
		}

		if (PlayerPrefs.GetInt ("DaLogin") == 0) {
			PlayGamesPlatform.Activate ();
			Social.localUser.Authenticate ((bool success) =>
			{
				if (success) {
					PlayerPrefs.SetInt ("DaLogin", 1);
					TopClick ();
				}
			});
		} else if (PlayerPrefs.GetInt ("DaLogin") == 1) {
			Social.ReportScore(PlayerPrefs.GetInt("EasyHighScore"), "YOUR_LEADERBOARD_ID_PLAY0", (bool success) => {});
			Social.ReportScore(PlayerPrefs.GetInt("HardHighScore"), "YOUR_LEADERBOARD_ID_PLAY1", (bool success) => {});
			Social.ShowLeaderboardUI();
		} 
    }

    public void RateClick() {
        Application.OpenURL("market://details?id=com.example.kpoptiles2");
    }

    /// <summary>
    /// Stores the difficulty and starts a fade to opaque; Update performs the scene change once the
    /// fade finishes.
    /// </summary>
    public void Play0() {
		PlayerPrefs.SetInt ("EasyMode", 1);
		ClickNext0 = true;
		SF = GameObject.Find("ImageFade").GetComponent<ScriptFade>();
		SF.BeginFade(+1);
	}

	public void Play1() {
		PlayerPrefs.SetInt ("EasyMode", 0);
		ClickNext1 = true;
		SF = GameObject.Find("ImageFade").GetComponent<ScriptFade>();
		SF.BeginFade(+1);
	}
}
