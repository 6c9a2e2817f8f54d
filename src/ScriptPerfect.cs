/*
 * Animates a Perfect or Great popup and pulses the score text and its background image. ScriptNote
 * raises isOK (with isPF choosing the sprite) on a hit. The next Update consumes that flag, resets
 * the animation and starts Angle at π/4. The popup then moves along VT3Score - cos(Angle) * Radius
 * and grows while the cosine is positive. Once the cosine turns negative, it shrinks to zero over
 * TGThuNho seconds while Speed slows down.
 */
using UnityEngine.UI;

using UnityEngine;
using UnityEngine.SceneManagement;

public class ScriptPerfect : MonoBehaviour {
    // Start is called before the first frame update
    public bool isOK, isPF;
    bool DaOKPhongTo;
    float BatDauDem;
    public Vector3 VT3Score, VT3Perfect;
    float TGThuNho;
    public Sprite TextPefect, TextGreat;
    Image ImagePerfect;
    float Radius;
    public float Angle;
    float Speed = 10;
    bool KTThuNho;
    bool KTTN;
    float BatDauDemPT;
    Text TextDiem;
    Image ImageDiem;
    void Start () {
        isOK = false;
        ImagePerfect = GameObject.Find ("ImagePerfect").GetComponent<Image> ();
        TGThuNho = 0.6f;
        VT3Score = GameObject.Find ("TextTG").GetComponent<Text> ().transform.position;
        VT3Perfect = transform.position;
        // VT3Score is moved a quarter of the way from the popup toward the score text. For
        // example, with the popup at y 100 and the text at y 500, VT3Score.y becomes 200 and
        // Radius becomes 100.
        VT3Score.y = VT3Perfect.y + (VT3Score.y - VT3Perfect.y) / 4;
        Radius = VT3Score.y - VT3Perfect.y;
        transform.localScale = new Vector3 (0, 0, 1);
        TextDiem = GameObject.Find ("TextTG").GetComponent<Text> ();
        ImageDiem = GameObject.Find ("ImageNenDiem").GetComponent<Image> ();
    }

    // Update is called once per frame
    void Update () {
        if (isOK) {
            Speed = 10;
            KTTN = false;
            KTThuNho = false;
            transform.localScale = new Vector3 (0, 0, 1);
            transform.position = VT3Perfect;
            if (isPF) {
                ImagePerfect.sprite = TextPefect;
            } else {
                ImagePerfect.sprite = TextGreat;
            }
            isOK = false;
            DaOKPhongTo = true;
            // At π/4 the cosine is about 0.707, so the popup starts 0.707 × Radius below VT3Score
            // at scale 0.29. At π/2 (about 0.16 s at Speed 10) it reaches VT3Score at full size.
            Angle = Mathf.PI / 4;
            BatDauDemPT = 0;
            TextDiem.transform.localScale = new Vector3 (1, 1, 1);
            ImageDiem.transform.localScale = new Vector3 (1, 1, 1);
        }
        // BatDauDemPT restarts on each hit. BatDauDem restarts when the shrink begins.
        BatDauDem += Time.deltaTime;
        BatDauDemPT += Time.deltaTime;
        if (DaOKPhongTo) {
            Angle += Speed * Time.deltaTime;
            Vector3 VT3Speed = new Vector3 (0, -Mathf.Cos (Angle) * Radius, 0);
            transform.position = VT3Score + VT3Speed;
            if (Mathf.Cos (Angle) > 0 && !KTThuNho) {
                transform.localScale = new Vector3 (1 - Mathf.Cos (Angle), 1 - Mathf.Cos (Angle), 1);
            }
            // The score grows from 1 to 1.1 during the first 0.05 s, then returns from 1.1 to 1.0
            // by 0.1 s.
            if (BatDauDemPT < 0.05f) {
                TextDiem.transform.localScale = new Vector3 (1 + 2 * BatDauDemPT, 1 + 2 * BatDauDemPT, 1);
                ImageDiem.transform.localScale = new Vector3 (1 + 2 * BatDauDemPT, 1 + 2 * BatDauDemPT, 1);
            } else if (BatDauDemPT > 0.05f && BatDauDemPT < 0.1f) {
                TextDiem.transform.localScale = new Vector3 (1.2f - 2 * BatDauDemPT, 1.2f - 2 * BatDauDemPT, 1);
                ImageDiem.transform.localScale = new Vector3 (1.2f - 2 * BatDauDemPT, 1.2f - 2 * BatDauDemPT, 1);
            }
        }
        // KTTN makes the shrink start only once per hit. KTThuNho stays true afterwards, so the
        // growth step above cannot enlarge the popup again.
        if (Mathf.Cos (Angle) < 0) {
            if (!KTTN) {
                KTTN = true;
                BatDauDem = 0;
                KTThuNho = true;
            }
            if (KTThuNho) {
                if (BatDauDem < TGThuNho) {
                    // The popup shrinks linearly. At 0.3 s of 0.6, both the scale and Speed are at
                    // half (0.5 and 4.5).
                    transform.localScale = new Vector3 ((TGThuNho - BatDauDem) / TGThuNho, (TGThuNho - BatDauDem) / TGThuNho, 1);
                    Speed = 9 * (TGThuNho - BatDauDem) / TGThuNho;
                } else {
                    transform.localScale = new Vector3 (0, 0, 1);
                }
            }
        }
    }
}
