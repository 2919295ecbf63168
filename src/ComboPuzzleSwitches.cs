/*
 * A floor switch for a combination puzzle. Each time the player or a box enters it, it sends its
 * comboAdd character to ComboPuzzleController and starts tinting toward the colour set in the
 * editor. Clearing lerpColor from outside fades it back to white. One activate sound or one
 * deactivate sound plays for each change of state.
 */
using UnityEngine;

[AddComponentMenu("Scripts/ACT I/Interphase/Puzzle/ComboPuzzleSwitches")]
public class ComboPuzzleSwitches : MonoBehaviour {

    [Header("Stavi neko slovo koje ce dodati u combo string")]
    public char comboAdd;

    public GameObject puzzleController;

    [Header("Ne diraj ovo ispod!")]
    public bool lerpColor = false;
    private SpriteRenderer spr;
    private Color32 desiredColor;

    private AudioSource audio;
    public AudioClip activate;
    public AudioClip deactivate;
    private bool playActivationOnce = false;

	void Start () {
        spr = GetComponent<SpriteRenderer>();
        // Keeps the editor colour as the lit target, then shows the switch as white until it is
        // pressed.
        desiredColor = spr.color;
        spr.color = new Color32(255, 255, 255, 255);

        audio = GetComponent<AudioSource>();
    }
	
	void Update () {
	    if (lerpColor)
        {
            // Moving a fraction deltaTime*3 of the gap each frame gives an easing approach that
            // slows near the target.
            spr.color = Color.Lerp(spr.color, desiredColor, Time.deltaTime * 3);

            // playActivationOnce tracks the last played state, so each sound plays once per
            // change; deactivate plays quieter, at 0.2.
            if (!playActivationOnce)
            {
                audio.clip = activate;
                audio.volume = 0.8f;
                audio.Play();

                playActivationOnce = true;
            }

        } else
        {
            spr.color = Color.Lerp(spr.color, new Color32(255, 255, 255, 255), Time.deltaTime * 3);

            if (playActivationOnce)
            {
                audio.clip = deactivate;
                audio.volume = 0.2f;
                audio.Play();

                playActivationOnce = false;
            }
        }
	}

    void OnTriggerEnter2D (Collider2D col)
    {
        if (col.gameObject.tag == "Player" || col.gameObject.tag == "Box")
        {
            lerpColor = true;

            // Called on every entry, even while lit: a box resting on the switch followed by the
            // player sends comboAdd twice.
            puzzleController.GetComponent<ComboPuzzleController>().UpdateCombo(comboAdd);
        }
    }
}
