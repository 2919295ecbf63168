/*
 * Drives one menu button: every frame it checks whether the pointer lies inside the button's rect,
 * fades the button image's alpha toward full while selected and toward zero otherwise, and on a
 * confirm key or left click runs Click. Click carries out the action of each flag set on the
 * button, in the order they are declared. Start must run before Update, because isMouseOver reads
 * the RectTransform that Start caches.
 */
using UnityEngine;
using UnityEngine.UI;
using GAF;

public class ButtonControls : MonoBehaviour {
    private RectTransform image;
	public bool pauseMenuControls;
	public bool exit;
	public bool newGame;
	public bool continueGame;
	public bool		continueGamePause;
	public bool		selected;
	public bool loadCheckpoint;
	public bool options;
	public bool reloadCheckpoint;
	public bool mainMenu;
	private bool returnToMainMenu;
	public Text continueText;
	public GameObject confirmNewGameObj;
	private int levelToLoad;
	public OptionsMenuActivate oma;
	public GameObject optionsMenu;
    /// <summary>
    /// Compares the screen-pixel mouse position with corner 0 (bottom-left) and corner 2
    /// (top-right) of the rect. This only matches when those world corners are in screen pixels, as
    /// on a screen-space overlay canvas. Left and bottom edges count as inside; right and top edges
    /// do not.
    /// </summary>
    public bool isMouseOver()
    {
        Vector2 mousePos = Input.mousePosition;
        Vector3[] corner = new Vector3[4];

        image.GetWorldCorners(corner);

        if (mousePos.x >= corner[0].x && mousePos.x < corner[2].x && mousePos.y >= corner[0].y && mousePos.y < corner[2].y)
                return true;

        return false;
    }
    // Use this for initialization
    void Start () {
        image = GetComponent<RectTransform>();
		// Starts fully transparent, so the highlight only appears by fading in.
		GetComponent<Image> ().color = new Color32 (255, 255, 255, 0);
		if(continueGame && !PlayerPrefs.HasKey("poceo"))
		{
			gameObject.SetActive(false);
			continueText.color = new Color32(100,100,100,255);
		}
		// The value is stored as a float, so the cast drops any fraction.
		levelToLoad = (int) PlayerPrefs.GetFloat ("levelToLoad");
    }
	// Update is called once per frame
	void Update () {
		if (isMouseOver()) {
			selected = true;
			if(Input.GetKeyDown(KeyCode.E) || Input.GetKeyDown (KeyCode.Space) || Input.GetKeyDown (KeyCode.Return) || Input.GetMouseButtonDown (0)
			   || Input.GetKeyDown (KeyCode.JoystickButton0) || Input.GetKeyDown (KeyCode.JoystickButton2)
			   ) {
				Click ();
			}
        }
		if (isMouseOver ()) {
			MainMenuControls.selectable = false;
			if(!pauseMenuControls)
			{
				oma.IsNotSelected();
			}
			selected = true;
		}
		// While paused, a fixed fraction of about 0.1 per frame replaces the frame-time one: from
		// alpha 0, the first paused frame reaches about 25 of 255 and the second about 48.
		if (selected) {
				if(!PauseGame.paused)
				{
					(gameObject.GetComponent<Image>()).color = Color.Lerp (gameObject.GetComponent<Image>().color,new Color32 (255, 255, 255, 255), Time.deltaTime * 4);
				} else {
					(gameObject.GetComponent<Image>()).color = Color.Lerp (gameObject.GetComponent<Image>().color,new Color32 (255, 255, 255, 255), 0.099999994f);
				}
		} else {
			if(!PauseGame.paused)
			{
				(gameObject.GetComponent<Image>()).color = Color.Lerp (gameObject.GetComponent<Image>().color,new Color32 (255, 255, 255, 0), Time.deltaTime*4);
			} else {
				(gameObject.GetComponent<Image>()).color = Color.Lerp (gameObject.GetComponent<Image>().color,new Color32 (255, 255, 255, 0), 0.099999994f);
			}
		}
	}
	/// <summary>
	/// One button may have several flags set, and each true flag runs its action in turn.
	/// </summary>
	public void Click() {
		if (continueGamePause) {
			PauseGame.unpause = true;
		}
		if (exit) {
			Application.Quit ();
		}
		if (newGame) {
			// Without the "poceo" key the prefs are wiped at once, keeping only Language (default
			// "English"). With the key, the confirmation object is shown and decides instead.
			if(!PlayerPrefs.HasKey("poceo"))
			{
				string language = PlayerPrefs.GetString ("Language", "English");
				PlayerPrefs.DeleteAll();
				PlayerPrefs.SetString ("Language", language);
				LevelLoader.Load (Application.loadedLevel);
			}
			else
			{
				confirmNewGameObj.SetActive(true);
			}
		}
		if (continueGame) {
						
			// Load adds one to the index it is given, so passing one less loads the stored scene:
			// a stored 3 loads scene index 3.
			LevelLoader.Load (levelToLoad - 1);
		}
		if (mainMenu) {
			PauseGame.unpause = true;
			CutsceneDialog.StopTalking();
			LevelLoader.Load(1);
		}
		if (reloadCheckpoint) {
			PauseGame.unpause = true;
			CutsceneDialog.StopTalking ();
			AutoFade.LoadLevel (Application.loadedLevel, 1, 1, Color.black);
		}
		if (loadCheckpoint) {
			AutoFade.LoadLevel ("LoadCheckpoint", 1, 1, Color.black);
		}
		if (options) {
			optionsMenu.SetActive(true);
		}
    }
    /// <summary>
    /// Resets the alpha so a re-enabled button does not come back highlighted.
    /// </summary>
    void OnDisable()
    {
        GetComponent<Image>().color = new Color32(255, 255, 255, 0);
        }
}
