/*
 * Drives the pause menu canvas. DrawMenu builds Quit and Resume buttons and a song dropdown.
 * SetVisible shows or hides the menu through its CanvasGroup while stopping or restarting game
 * time. Awake must run before DrawMenu, which builds the Quit button on the cached canvas.
 */
using MyExtensions;
using UnityEngine;
using UnityEngine.UI;

public class Menu : MonoBehaviour
{
    private Canvas canvas;
    public Font font;
    public GameObject dropDownPrefab;
    public SongList songList;
    public LevelManager levelManager;

    void Awake()
    {
        canvas = gameObject.GetComponent<Canvas>(); 
    }

    public void Update(){ 
        if (Input.GetKeyDown(KeyCode.Pause)||Input.GetKeyDown(KeyCode.P)) { Pause(); } 
    }

    public void DrawMenu()
    {
        GameObject quitButton = new GameObject("Quit Button");
        Text quitText = quitButton.CreateButton(canvas, font);
        quitText.text = "Quit";
        quitButton.GetComponent<RectTransform>().SetLeftBottomPosition(new Vector2(-GetComponentInParent<RectTransform>().rect.xMax, 0f));
        
        Debug.Log(GetComponentInParent<RectTransform>().rect.xMax + " " + GetComponentInParent<RectTransform>().rect.yMax);
        quitButton.GetComponent<Button>().onClick.AddListener(() => { QuitGame(); });

        GameObject resumeButton = new GameObject("Resume Button");
        Text resumeText = resumeButton.CreateButton(gameObject.GetComponent<Canvas>(), font);
        resumeText.text = "Resume Game";
        resumeButton.GetComponent<RectTransform>().SetRightBottomPosition(new Vector2(GetComponentInParent<RectTransform>().rect.xMax, 0f));
        resumeButton.GetComponent<Button>().onClick.AddListener(() => { ResumeGame(); });

        GameObject songDropDown = Instantiate(dropDownPrefab);
        songDropDown.GetComponent<RectTransform>().SetParent(transform);
        // The dropdown point is halved: with xMax 400 and yMax 300 it is (-400, 150) / 2 = (-200,
        // 75).
        songDropDown.GetComponent<RectTransform>().SetLeftBottomPosition(new Vector2(-GetComponentInParent<RectTransform>().rect.xMax, GetComponentInParent<RectTransform>().rect.yMax/2.0f)/2.0f);
        songDropDown.GetComponent<Dropdown>().ClearOptions();
        songDropDown.GetComponent<Dropdown>().AddOptions(songList.GetSongNames());
        songDropDown.GetComponent<Dropdown>().RefreshShownValue();
        // The value read here equals the index argument a, and it is forwarded as the song index.
        songDropDown.GetComponent<Dropdown>().onValueChanged.AddListener((int a)=> {
            SetSong(songDropDown.GetComponent<Dropdown>().value);
        });

    }

    public void SetVisible()
    {  
        // Requires a CanvasGroup on this object, and alpha above 0 counts as visible.
        if(gameObject.GetComponent<CanvasGroup>().alpha>0)
           {
            gameObject.GetComponent<CanvasGroup>().alpha = 0; 
            gameObject.GetComponent<CanvasGroup>().interactable = false;
            // Hiding restores time only from 0, and showing pauses only from 1 or more. A
            // fractional timeScale such as 0.5 is left unchanged when showing.
            if(Time.timeScale == 0)
            {
                Time.timeScale = 1;
            }
           }
        else
           {
           gameObject.GetComponent<CanvasGroup>().alpha = 1; 
           gameObject.GetComponent<CanvasGroup>().interactable = true;
            if (Time.timeScale >= 1)
            {
                Time.timeScale = 0;
            }
           }
    }

    public void SetSong(int index) {
        songList.SetCurrentSong(index);
    }
    public void RestartGame() 
    {
        levelManager.Restart();
    }
    public void ResumeGame() 
    {
        SetVisible();
    }
    public void QuitGame() 
    {
        Application.Quit();
    }
    void Pause() 
    {
        // Toggles only time, and the menu's visibility stays as it is.
        Time.timeScale = Time.timeScale == 0 ? 1 : 0;
    }

}
