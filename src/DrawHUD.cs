using UnityEngine;
using MyExtensions;
using UnityEngine.UI;
public class DrawHUD : MonoBehaviour
{
    public string[] resources;
    public double[] amounts;
    public Font font;
    public Text[] text;
    public Menu menu;
    public IssueCommand ic;
    public bool idle;

    public Text[] texts;


    void Awake()
    {
        // Fixed slots for control labels, and DrawControls stores the idle toggle's label in slot
        // 0.
        texts = new Text[20];
        // An empty inspector list falls back to a single "Cells" counter.
        if (resources.Length == 0)
        {
            resources = DefaultResources();
        }
    }
    
    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown("escape")) { Application.Quit(); }
        if (Input.GetKeyDown("i")) 
        {
            SetCellsIdle(texts[0]); 
        }
    }

    public void CreateHUD() 
    {
        DrawResourcePanel();
        DrawMenu();
        menu.DrawMenu();
        DrawControls();
    }

    public void DrawMenu()
    {
        GameObject menuButton = new GameObject("Menu Button");
        Text menuText = menuButton.CreateButton(gameObject.GetComponent<Canvas>(), font);
        menuText.text = "Main Menu";
        menuButton.GetComponent<RectTransform>().SetRightTopPosition(new Vector2(GetComponentInParent<RectTransform>().rect.xMax, GetComponentInParent<RectTransform>().rect.yMax));
        menuButton.GetComponent<Button>().onClick.AddListener(() => { ActivateMenu(); });
    }
    void ActivateMenu()
    {
        menu.SetVisible();
    }

    public void DrawResourcePanel()
    {  
        // Both arrays are rebuilt here, so UpdateText only works after this runs, and every
        // counter restarts at 0.
        text = new Text[resources.Length];
        amounts = new double[resources.Length];
        RectTransform rt = gameObject.GetComponent<RectTransform>();
        Vector2 pos = new Vector2(GetComponentInParent<RectTransform>().rect.xMin, rt.rect.yMax);

        GameObject panel = new GameObject("Panel");
        panel.layer = gameObject.layer;
        panel.transform.SetParent(transform);
        Image panelImage = panel.AddComponent<Image>();
        panelImage.color = new Color(1f, 1f, 1f, 1f);
        panel.transform.position = new Vector2(0, pos.y*2);
        panel.transform.localScale = new Vector2(text.Length*2, 0.7f);
        for (int i=0;i<resources.Length;i++)
        {
            GameObject label = new GameObject("Text");
            label.layer = gameObject.layer;  
            label.transform.SetParent(transform);
            text[i] = label.AddComponent<Text>();
            amounts[i] = 0;
            text[i].text = resources[i]+": "+amounts[i];
            text[i].alignment = TextAnchor.MiddleCenter;
            text[i].font = font;
            text[i].color = Color.black;            
            RectTransform rect = label.GetComponent<RectTransform>();           
            rect.SetSize(new Vector2(100,30));
            rect.SetLeftTopPosition(pos);
            // Each label is 100 wide and starts where the previous one ended, so three resources
            // begin at xMin, xMin+100 and xMin+200.
            pos.Set(pos.x + rect.rect.width, pos.y);
        }
    }

    public string[] DefaultResources() 
    {
        return new string[] { "Cells" };
    }

    public void UpdateText(int i, double amount)
    {
        amounts[i] = amount;
        text[i].text = resources[i] + ": " + amounts[i];
    }

    public void DrawControls() 
    {
        GameObject idleButton = new GameObject("Idle Button");

        texts[0] = idleButton.CreateButton(gameObject.GetComponent<Canvas>(), font);
        texts[0].text = "Idle";
        idleButton.GetComponent<RectTransform>().SetRightBottomPosition(new Vector2(GetComponentInParent<RectTransform>().rect.xMax, GetComponentInParent<RectTransform>().rect.yMin));
        idleButton.GetComponent<Button>().onClick.AddListener(() => { SetCellsIdle(texts[0]); });
    }

    /// <summary>
    /// Sends the current flag and then flips it, so the label names the state just applied.
    /// Starting from false, the first press sends false, shows "Wandering" and leaves idle true.
    /// </summary>
    public void SetCellsIdle(Text txt) {
        // The command component is fetched from the level manager when it is not set in the
        // inspector.
        if (ic == null)
        {
            ic = menu.levelManager.command;
        }
        ic.SetCellsIdle(idle);
        txt.text = idle ? "Idle" : "Wandering";
        idle = !idle;
    }

}
