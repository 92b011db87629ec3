/*
 * Shows the challenge menu: four buttons, each with three nut icons that pop in when the saved
 * high score for that challenge reaches a threshold read from the Levels resource. Start gathers
 * the inspector-assigned icons and buttons into arrays, hides every icon, loads the thresholds,
 * then locks buttons. LoadNuts must run before LockButtons and Update, since both read NutList.
 * Update plays a timed sequence measured from t0, and the click handlers reset t0 to fade out and
 * change scene.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Xml;

public class PlayoffsMenuScript : MonoBehaviour
{
    public Image S11;
    public Image S12;
    public Image S13;
    public Image S21;
    public Image S22;
    public Image S23;
    public Image S31;
    public Image S32;
    public Image S33;
    public Image S41;
    public Image S42;
    public Image S43;
    public Button B1;
    public Button B2;
    public Button B3;
    public Button B4;

    /// <summary>
    /// Flattened per-challenge storage at index 3*level+nut, with level 0..3 and nut 0..2; e.g. the
    /// third icon of the second challenge is SList[5].
    /// </summary>
    public Image[] SList;
    public Button[] BList;
    /// <summary>
    /// Score thresholds for each nut, indexed the same way as SList.
    /// </summary>
    public float[] NutList;
    public float t0;
    
    private int nlevels;
    public Canvas myCanvas;
    public string action;
    public Text textMenu;
    public Text titleText;

	void Start () {
        if (Application.systemLanguage == SystemLanguage.Spanish)
        {
            titleText.text = "¡Elige un desafío!";
        }
        SList = new Image[12];
        BList = new Button[4];
        NutList = new float[12];
		
        SList[0] = S11;
        SList[1] = S12;
        SList[2] = S13;
        SList[3] = S21;
        SList[4] = S22;
        SList[5] = S23;
        SList[6] = S31;
        SList[7] = S32;
        SList[8] = S33;
        SList[9] = S41;
        SList[10] = S42;
        SList[11] = S43;
        
        BList[0] = B1;
        BList[1] = B2;
        BList[2] = B3;
        BList[3] = B4; 
        
        // Must not exceed 4, the size the arrays above were created with.
        nlevels = 4;
        for (int id_level = 0; id_level < nlevels; id_level++) {
            for (int id_nut = 0; id_nut < 3; id_nut++ ) {
                // Zero scale hides each icon until Update grows the earned ones.
                SList[3 * id_level + id_nut].transform.localScale = new Vector3(0,0,0);
            }
        }
        LoadNuts();
        LockButtons();
        action = "Loading";
        t0 = Time.time;
    }

    public void LoadNuts() {
        // Load Levels.xml
        TextAsset tex = (TextAsset) Resources.Load("Levels");
        
        XmlDocument xmldoc = new XmlDocument();
        xmldoc.LoadXml(tex.text);
        
        for (int level_id = 1; level_id < nlevels + 1; level_id++)
        {     
            // Levels are matched by a 1-based id attribute; if no level matches, curLevel is null
            // and the next line throws.
            string queryLevel = "/levels/level[@id=" + level_id.ToString() + "]";            
            XmlNode curLevel = xmldoc.SelectSingleNode(queryLevel);
            XmlDocument levelDoc = new XmlDocument();
            // Wraps the level's inner XML in a new document so the absolute path /level/scores
            // resolves against it.
            levelDoc.LoadXml("<level>" + curLevel.InnerXml + "</level>");
            XmlNode scoreNode = levelDoc.SelectSingleNode("/level/scores");
            float nut1 = float.Parse(scoreNode.SelectSingleNode("one").InnerText);
            float nut2 = float.Parse(scoreNode.SelectSingleNode("two").InnerText);
            float nut3 = float.Parse(scoreNode.SelectSingleNode("three").InnerText);          
            NutList[3 * (level_id - 1)] = nut1;
            NutList[3 * (level_id - 1) + 1] = nut2;
            NutList[3 * (level_id - 1) + 2] = nut3;
        }
    }

    public void LockButtons() {
        // Challenge n stays usable only if the saved high score of challenge n-1 reaches its first
        // threshold, and the first button is never locked. E.g. level_id 2 reads HS_L1 against
        // NutList[0] and may disable BList[1]; a missing score counts as 0.
        for (int level_id = 2; level_id < nlevels + 1; level_id++ )
            {
            int prev_level_id = level_id - 1;
            string key = "HS_L" + prev_level_id.ToString();
            float hs = PlayerPrefs.GetFloat(key,0);
            float nut1 = NutList[3 * (prev_level_id - 1)];
            if (hs < nut1)
            {
                BList[prev_level_id].interactable = false;
            }
        }
    }
    public void Update()
    {
        float t = Time.time - t0;
        // Reveal times in seconds for the first, second and third nut of every challenge; the
        // Loading branch stops updating once t reaches 3.
        float tn1 = 1;
        float tn2 = 1.5f;
        float tn3 = 2;
        if ((action == "Loading") && (t < 3)) {            
            if (t < 0.25)
            {
                myCanvas.GetComponent<CanvasGroup>().alpha = 4 * t;
            }
            else
            {
                myCanvas.GetComponent<CanvasGroup>().alpha = 1;
            }

            for (int id_level = 0; id_level < nlevels; id_level++) {
                string key = "HS_L" + (id_level + 1).ToString();
                float hs = PlayerPrefs.GetFloat(key, 0);
                float nut1 = NutList[3 * id_level];
                float nut2 = NutList[3 * id_level + 1];
                float nut3 = NutList[3 * id_level + 2];
                if ((t > tn1) && (hs >= nut1 ) ) {
                    // Pop curve y = 1 + x·e^-x starts at 1, peaks near 1.37 at x = 1 (about 0.03 s
                    // after the reveal time), then settles back toward 1.
                    double x = 32 * (t - tn1);
                    double y = 1 + x / System.Math.Exp(x);
                    SList[3 * id_level].rectTransform.localScale = new Vector3((float) y, (float) y, 1);
                }
                if ((t > tn2) && (hs >= nut2 ))
                {
                    double x = 32 * (t - tn2);
                    double y = 1 + x / System.Math.Exp(x);
                    SList[3 * id_level + 1].rectTransform.localScale = new Vector3((float)y, (float)y, 1);
                }
                if ((t > tn3) && (hs >= nut3))
                {
                    double x = 32 * (t - tn3);
                    double y = 1 + x / System.Math.Exp(x);
                    SList[3 * id_level + 2].rectTransform.localScale = new Vector3((float)y, (float)y, 1);
                }
            }
        } else if ((action == "GoToChallenge") && (t < 0.25))
        {
            // Fade-out over 0.25 s, e.g. t 0.2 gives alpha 0.2.
            myCanvas.GetComponent<CanvasGroup>().alpha = 1-4*t;
        }
        else if ((action == "GoToChallenge") && (t >= 0.25))
        {
            myCanvas.GetComponent<CanvasGroup>().alpha = 0;
            // All four challenge buttons load this same scene; the choice is only recorded in the
            // static CurrentLevel.
            Application.LoadLevel("FreestyleMenuScene");
        }
        else if ((action == "GoToMenu") && (t < 0.25))
        {
            myCanvas.GetComponent<CanvasGroup>().alpha = 1 - 4 * t;
        }
        else if ((action == "GoToMenu") && (t >= 0.25))
        {
            myCanvas.GetComponent<CanvasGroup>().alpha = 0;
            Application.LoadLevel("MainMenuScene");
        }
    }

    public void OnClickMenu()
    {
        MainMenuScript.CurrentLevel = 0;
        t0 = Time.time;
        action = "GoToMenu";
    }

    public void OnClickCh1()
    {
        // Buttons 1 to 4 set CurrentLevel to 19 through 22.
        MainMenuScript.CurrentLevel = 19;
        t0 = Time.time;
        action = "GoToChallenge";
    }

    public void OnClickCh2()
    {
        MainMenuScript.CurrentLevel = 20;
        t0 = Time.time;
        action = "GoToChallenge";
    }

    public void OnClickCh3()
    {
        MainMenuScript.CurrentLevel = 21;
        t0 = Time.time;
        action = "GoToChallenge";
    }

    public void OnClickCh4()
    {
        MainMenuScript.CurrentLevel = 22;
        t0 = Time.time;
        action = "GoToChallenge";
    }
}
