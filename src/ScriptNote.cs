/*
 * A note that moves down while ScriptPlay1.IsBatDau is set and scores when it is the note at
 * FirstIndex and the clicked button matches CloneArray at that index. Start finds the ScriptPlay1
 * on "Main Camera" and the ScriptPerfect on "ImagePerfect", so both objects must exist before the
 * first Update. The judgement-line colliders set isPerfect and isGood, which choose between 3, 2
 * and 1 points and between the Perfect and Great popups. After a hit the note shrinks for about
 * 0.04 s, spawns a StarNote and destroys itself. A wrong button sets isGameOver instead.
 */
using UnityEngine.UI;

using UnityEngine;
using UnityEngine.SceneManagement;
public class ScriptNote : MonoBehaviour {
    // Start is called before the first frame update
    ScriptPlay1 CamSC;
    ScriptPerfect PerfectSC;
    public int NoteIndex;
    public bool isPerfect, isGood;
    public bool isCongDiem;
    public bool IsDeath;
    Vector3 posTaoStar;
    public GameObject StarNote;
    float TgBatDauThuNho;
    public Sprite RedS, WhiteS;
    public int TypeId;
    Image img;
    void Start () {
        isGood = false;
        isPerfect = false;
        isCongDiem = false;
        IsDeath = false;
        CamSC = GameObject.Find ("Main Camera").GetComponent<ScriptPlay1> ();
        PerfectSC = GameObject.Find ("ImagePerfect").GetComponent<ScriptPerfect> ();
        TgBatDauThuNho = 0;
    }
    /// <summary>
    /// If the lines are crossed in the order Line1, Line11, Line2, Line22, the note is good, then
    /// perfect, then good again, then neither. A note judged with both flags false still scores 1.
    /// </summary>
    private void OnTriggerEnter2D (Collider2D collider) {
        if (collider.name == "Line1") {
            isGood = true;
        }
        if (collider.name == "Line11") {
            isPerfect = true;
            isGood = false;
        }
        if (collider.name == "Line2") {
            isPerfect = false;
            isGood = true;
        }
        if (collider.name == "Line22") {
            isGood = false;
        }
        // Touching any Button collider ends the game and records that button's index in
        // ButtonClickIndex.
        if (collider.name == "Button0") {
            CamSC.isGameOver = true;
            CamSC.ButtonClickIndex = 0;
        } else
        if (collider.name == "Button1") {
            CamSC.isGameOver = true;
            CamSC.ButtonClickIndex = 1;
        } else
        if (collider.name == "Button2") {
            CamSC.isGameOver = true;
            CamSC.ButtonClickIndex = 2;
        } else
        if (collider.name == "Button3") {
            CamSC.isGameOver = true;
            CamSC.ButtonClickIndex = 3;
        }
    }
    /// <summary>
    /// Time.time * 7 is truncated and its parity picks the sprite, so the sprite alternates about 7
    /// times a second. For example, 0.15 s gives 1 (RedS) and 0.3 s gives 2 (WhiteS).
    /// </summary>
    void BlinkB () {
        img = GetComponent<Image> ();
        if ((int) (Time.time * 7) % 2 == 1) {
            img.sprite = RedS;
        } else {
            img.sprite = WhiteS;
        }
    }
    float TocDoDiChuyenNote;
    // Update is called once per frame
    void Update () {
        if (CamSC.IsBatDau && !IsDeath) {
            // The speed is read from the camera script every frame, so a change there applies to
            // every moving note.
            TocDoDiChuyenNote = CamSC.TocDoDiChuyen;
            transform.Translate (Vector3.down * TocDoDiChuyenNote * Time.deltaTime);
        }
        // Only the note whose NoteIndex equals FirstIndex reacts to a click.
        if (CamSC.isButtonClick && NoteIndex == CamSC.FirstIndex) {
            if (CamSC.ButtonClickIndex == CamSC.CloneArray[CamSC.FirstIndex]) {
                IsDeath = true;
                TocDoDiChuyenNote = 0;
                // isCongDiem makes sure a note scores only once. Clearing isButtonClick keeps the
                // same click from being judged again by the next note.
                if (!isCongDiem) {
                    if (isPerfect) {
                        CamSC.CurrentScore += 3;
                        PerfectSC.isOK = true;
                        PerfectSC.isPF = true;
                    } else if (isGood) {
                        PerfectSC.isOK = true;
                        PerfectSC.isPF = false;
                        CamSC.CurrentScore += 2;
                    } else {
                        CamSC.CurrentScore += 1;
                    }
                    isCongDiem = true;
                    CamSC.isButtonClick = false;
                    if (TypeId == 0) {
                        CamSC.ChuyenMau ();
                    } else if (TypeId == 1) {
                        CamSC.ChuyenMau1 ();
                    } else {
                        CamSC.ChuyenMau2 ();
                    }

                    // FirstIndex wraps from 99 back to 0, so note indices run from 0 to 99.
                    if (CamSC.FirstIndex < 99) {
                        CamSC.FirstIndex++;
                    } else {
                        CamSC.FirstIndex = 0;
                    }
                }
            } else {
                // isButtonClick is not cleared on this branch, so the note keeps blinking every
                // frame while the flag stays set.
                CamSC.isGameOver = true;
                BlinkB ();

            }
        }
        if (IsDeath) {
            TgBatDauThuNho += Time.deltaTime;
            // Scale is (0.05 - t) / 0.05. At t = 0.02 it is 0.6, and once t passes 0.04 (scale
            // below 0.2) the note is replaced by a star.
            transform.localScale = new Vector3 ((0.05f - TgBatDauThuNho) / 0.05f, (0.05f - TgBatDauThuNho) / 0.05f, 1);
            if (TgBatDauThuNho > 0.04f) {
                AnDiem ();
            }
        }
        // When the camera script reports KTBlinkXong, the note is removed without spawning a star.
        if (CamSC.KTBlinkXong) {
            Destroy (gameObject);
        }
    }
    void AnDiem () {
        // Parenting with worldPositionStays false keeps the copied anchoredPosition values as the
        // star's local position under CanvasPlay.
        posTaoStar = GetComponent<RectTransform> ().anchoredPosition;
        GameObject newElement = (GameObject) Instantiate (StarNote, posTaoStar, Quaternion.identity);
        newElement.transform.SetParent (GameObject.Find ("CanvasPlay").transform, false);
        Destroy (gameObject);
    }
}
