using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The fade image over the scene. BeginFade(1) makes it grow opaque frame by frame; the scripts load
/// the next scene once alpha passes 0.99.
/// </summary>
public class ScriptFade : MonoBehaviour {
    public float alpha = 0;
    float TocDoFade = 2f;
    int HuongFade = 0;
    Image img;
    void Start () {
        img = GetComponent<Image> ();
    }
    public void BeginFade (int huong) {
        HuongFade = huong;
    }
    void Update () {
        alpha = Mathf.Clamp01 (alpha + HuongFade * TocDoFade * Time.deltaTime);
        img.color = new Color (0, 0, 0, alpha);
    }
}
