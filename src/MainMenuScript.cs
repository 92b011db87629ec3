/*
 * Fades the main menu canvas in, then on a button press fades it out over a quarter second and
 * loads the chosen menu scene. Start records the start time in ti and the click handlers reset it,
 * so Update's dt always counts from the latest change of the action state.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainMenuScript : MonoBehaviour {

    /// <summary>
    /// Static, so the value outlives scene loads; the freestyle button resets it to 0.
    /// </summary>
    public static int CurrentLevel;
    public double ti;
    public Text FBText;
    public Text CBText;
    string action;
    public Canvas myCanvas;

	// Use this for initialization
	void Start () {
        if (Application.systemLanguage == SystemLanguage.Spanish)
        {
            FBText.text = "Modo libre";
            CBText.text = "Desafíos";
        }

        action = "Loading";
        ti = Time.time;
	}

    // Update is called once per frame
    void Update()
    {
        double dt = Time.time - ti;
        if (action == "Loading")
            if (dt < 0.25)
            {
                // Fade-in rises linearly, e.g. dt 0.1 gives alpha 0.4, and reaches 1 at 0.25 s.
                myCanvas.GetComponent<CanvasGroup>().alpha = 4f * (float)dt;
            }
            else
            {
                myCanvas.GetComponent<CanvasGroup>().alpha = 1;
                // Two fingers down, with the first one double-tapped, open the playoffs menu; this
                // is only checked once the fade-in has finished.
                if (Input.touchCount == 2 && Input.touches[0].tapCount == 2)
                    Application.LoadLevel("PlayoffsMenuScene");
            }
        else if (action == "Freestyle")
            if (dt > 0.25)
            {
                myCanvas.GetComponent<CanvasGroup>().alpha = 0;
                Application.LoadLevel("FreestyleMenuScene");
            }
            else
            {
                // Fade-out mirrors the fade-in, e.g. dt 0.1 gives alpha 0.6.
                myCanvas.GetComponent<CanvasGroup>().alpha = 1f - 4f * (float)dt;
            }
        else if (action == "Challenges")
            if (dt > 0.25)
            {
                myCanvas.GetComponent<CanvasGroup>().alpha = 0;
                Application.LoadLevel("ChallengesMenuScene");
            }
            else
            {
                myCanvas.GetComponent<CanvasGroup>().alpha = 1f - 4f * (float)dt;
            }
    }

    public void OnClickFreestyle() {
        MainMenuScript.CurrentLevel = 0;
        action = "Freestyle";
        ti = Time.time;
    }

    public void OnClickChallenges() {
        action = "Challenges";
        ti = Time.time;
    }

    public void OnClickExit()
    {
        Application.Quit();
    }
}
