/*
 * Runs one colour grid puzzle level with run-length clues. LoadLevel reads a grid of cell colours
 * from an XML level file, and BuildLevel lays out the cells, the clue numbers for each colour
 * along columns and rows, the highlight panels, the block borders and the colour buttons. During
 * play, callers add cells to a shared paint stack (CellsMustPainted) anchored at CurrentIndex;
 * Update turns a mouse release into the DrawingStack coroutine, which paints or crosses the
 * stacked cells one at a time. CheckGrid then tests whether every clue of the current colour is
 * done and either moves to the next colour button or starts FinishLevel, which animates the grid
 * to its finish pose, saves coins and stars and shows the finish window. Other components reach
 * this state through the static Instance, and nearly every method shares the line-then-column list
 * Cells.
 */
using System.Collections;
using System.Collections.Generic;
using System.Xml;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using System.Linq;

public class GameplayController : MonoBehaviour
{

    /// <summary>
    /// Set in Awake to the most recently awakened controller. Other components reach the grid,
    /// colours and paint stack through it, so it is only valid after this object's Awake has run.
    /// </summary>
    public static GameplayController Instance { get => instance; set => instance = value; }
    private static GameplayController instance;

    #region CreateSettings

    [HeaderAttribute("Create Settings")]
    [SerializeField] private GameObject gridMainObject;
    [SerializeField] private GameObject guiPanelObject;
    [SerializeField] private GameObject windowsObject;
    [SerializeField] private GameObject backToGameplayTextObject;
    [SerializeField] private RectTransform blackPanel;
    [SerializeField] private GameObject cellPrefab;
    [SerializeField] private GameObject cellParent;
    [SerializeField] private GameObject numberPrefab;
    [SerializeField] private GameObject numberParentLeft;
    [SerializeField] private GameObject numberParentUp;
    [SerializeField] private GameObject leftUpAngleBorderPrefab;
    [SerializeField] private GameObject leftDownAngleBorderPrefab;
    [SerializeField] private GameObject rightUpAngleBorderPrefab;
    [SerializeField] private GameObject rightDownAngleBorderPrefab;
    [SerializeField] private GameObject leftBorderPrefab;
    [SerializeField] private GameObject rightBorderPrefab;
    [SerializeField] private GameObject upBorderPrefab;
    [SerializeField] private GameObject downBorderPrefab;
    [SerializeField] private GameObject bordersParent;
    [SerializeField] private GameObject numbersPanelUpPrefab;
    [SerializeField] private GameObject numbersPanelLeftPrefab;
    [SerializeField] private GameObject numbersPanelsParent;
    [SerializeField] private GameObject levelCompleteWindow;
    /// <summary>
    /// Used as each cell's local scale, as the spacing between cell centres in BuildLevel, and as
    /// the base offset of clue numbers from the grid edge.
    /// </summary>
    [SerializeField] private Vector2 cellSize;
    [SerializeField] private Vector2 borderSize;
    /// <summary>
    /// Overwritten by CalculateSettings with the local centre of the top-left cell before any cell
    /// is built, so every later layout step reads the computed value.
    /// </summary>
    [SerializeField] private Vector2 startPosition;
    /// <summary>
    /// The i-th top panel is placed at this start plus the step times i; the left panels use their
    /// own start and step the same way.
    /// </summary>
    [SerializeField] private Vector2 startNumbersUpPanelPosition;
    [SerializeField] private Vector2 numbersUpPanelStep;
    [SerializeField] private Vector2 startNumbersLeftPanelPosition;
    [SerializeField] private Vector2 numbersLeftPanelStep;
    [SerializeField] private GameObject modeChangerObject;
    [SerializeField] private GameObject owlGameplayObject;
    [SerializeField] private GameObject bonusObjectPrefab;
    [SerializeField] private GameObject bonusObjectParent;
    [SerializeField] private GameObject animationTextObjectPrefab;
    [SerializeField] private GameObject animationTextObjectParent;
    [SerializeField] private GameObject gameoverWindowObject;
    [SerializeField] private GameObject darkGridBack;
    /// <summary>
    /// Target local position and scale for the grid at level end. CalculateSettings replaces them
    /// for each known grid size, and MoveToFinish, ScaleToFinish and ShowFinishWindow all compare
    /// against them.
    /// </summary>
    [SerializeField] private Vector3 finishPosition;
    [SerializeField] private Vector3 finishSize;
    [SerializeField] private Finish finis;

    public GameObject GridMainObject { get => gridMainObject; set => gridMainObject = value; }
    public GameObject GuiPanelObject { get => guiPanelObject; set => guiPanelObject = value; }
    public GameObject WindowsObject { get => windowsObject; set => windowsObject = value; }
    public GameObject BackToGameplayTextObject { get => backToGameplayTextObject; set => backToGameplayTextObject = value; }
    private RectTransform BlackPanel { get => blackPanel; set => blackPanel = value; }
    public GameObject CellPrefab { get => cellPrefab; set => cellPrefab = value; }
    public GameObject CellParent { get => cellParent; set => cellParent = value; }
    public GameObject NumberPrefab { get => numberPrefab; set => numberPrefab = value; }
    public GameObject NumberParentLeft { get => numberParentLeft; set => numberParentLeft = value; }
    public GameObject NumberParentUp { get => numberParentUp; set => numberParentUp = value; }
    public GameObject LeftUpAngleBorderPrefab { get => leftUpAngleBorderPrefab; set => leftUpAngleBorderPrefab = value; }
    public GameObject LeftDownAngleBorderPrefab { get => leftDownAngleBorderPrefab; set => leftDownAngleBorderPrefab = value; }
    public GameObject RightUpAngleBorderPrefab { get => rightUpAngleBorderPrefab; set => rightUpAngleBorderPrefab = value; }
    public GameObject RightDownAngleBorderPrefab { get => rightDownAngleBorderPrefab; set => rightDownAngleBorderPrefab = value; }
    public GameObject LeftBorderPrefab { get => leftBorderPrefab; set => leftBorderPrefab = value; }
    public GameObject RightBorderPrefab { get => rightBorderPrefab; set => rightBorderPrefab = value; }
    public GameObject UpBorderPrefab { get => upBorderPrefab; set => upBorderPrefab = value; }
    public GameObject DownBorderPrefab { get => downBorderPrefab; set => downBorderPrefab = value; }
    public GameObject BordersParent { get => bordersParent; set => bordersParent = value; }
    public GameObject NumbersPanelUpPrefab { get => numbersPanelUpPrefab; set => numbersPanelUpPrefab = value; }
    public GameObject NumbersPanelLeftPrefab { get => numbersPanelLeftPrefab; set => numbersPanelLeftPrefab = value; }
    public GameObject NumbersPanelsParent { get => numbersPanelsParent; set => numbersPanelsParent = value; }
    public List<GameObject> SelectUpPanels { get => selectUpPanels; set => selectUpPanels = value; }
    public List<GameObject> SelectLeftPanels { get => selectLeftPanels; set => selectLeftPanels = value; }
    public GameObject LevelCompleteWindow { get => levelCompleteWindow; set => levelCompleteWindow = value; }
    public Vector2 CellSize { get => cellSize; set => cellSize = value; }
    public Vector2 BorderSize { get => borderSize; set => borderSize = value; }
    public Vector2 StartPosition { get => startPosition; set => startPosition = value; }
    public Vector2 StartNumbersUpPanelPosition { get => startNumbersUpPanelPosition; set => startNumbersUpPanelPosition = value; }
    public Vector2 NumbersUpPanelStep { get => numbersUpPanelStep; set => numbersUpPanelStep = value; }
    public Vector2 StartNumbersLeftPanelPosition { get => startNumbersLeftPanelPosition; set => startNumbersLeftPanelPosition = value; }
    public Vector2 NumbersLeftPanelStep { get => numbersLeftPanelStep; set => numbersLeftPanelStep = value; }
    public GameObject ModeChangerObject { get => modeChangerObject; set => modeChangerObject = value; }
    public GameObject OwlGameplayObject { get => owlGameplayObject; set => owlGameplayObject = value; }
    public GameObject BonusObjectPrefab { get => bonusObjectPrefab; set => bonusObjectPrefab = value; }
    public GameObject BonusObjectParent { get => bonusObjectParent; set => bonusObjectParent = value; }
    public GameObject AnimationTextObjectPrefab { get => animationTextObjectPrefab; set => animationTextObjectPrefab = value; }
    public GameObject AnimationTextObjectParent { get => animationTextObjectParent; set => animationTextObjectParent = value; }
    public GameObject GameoverWindowObject { get => gameoverWindowObject; set => gameoverWindowObject = value; }
    public GameObject DarkGridBack { get => darkGridBack; set => darkGridBack = value; }
    public Vector3 FinishPosition { get => finishPosition; set => finishPosition = value; }
    public Vector3 FinishSize { get => finishSize; set => finishSize = value; }
    public Finish Finish { get => finis; set => finis = value; }

    #endregion

    #region ListsAndData
    [HeaderAttribute("Cells")]
    [HideInInspector] private List<List<Cell>> cells = new List<List<Cell>>();
    /// <summary>
    /// Buttons are matched to CurrentColors by position, so button i shows colour i after
    /// CreateColorButttons. The list needs at least as many entries as the level has non-background
    /// colours.
    /// </summary>
    [SerializeField] private List<ColorButton> colorButtons;
    /// <summary>
    /// One ColorNumbers per non-background colour, holding for each row (left) or column (up) the
    /// list of run-length clue numbers of that colour.
    /// </summary>
    [HideInInspector] private List<ColorNumbers> colorsNumbersLeft = new List<ColorNumbers>();
    [HideInInspector] private List<ColorNumbers> colorsNumbersUp = new List<ColorNumbers>();
    /// <summary>
    /// Flat list of every clue number created, for both directions and all colours; entries are
    /// only appended here.
    /// </summary>
    [HideInInspector] private List<Number> numbers = new List<Number>();
    [SerializeField] private List<Sprite> cellTextures;
    [SerializeField] private List<GameObject> selectUpPanels = new List<GameObject>();
    [SerializeField] private List<GameObject> selectLeftPanels = new List<GameObject>();

    public List<List<Cell>> Cells { get => cells; set => cells = value; }
    public List<ColorButton> ColorButtons { get => colorButtons; set => colorButtons = value; }
    public List<ColorNumbers> ColorsNumbersLeft { get => colorsNumbersLeft; set => colorsNumbersLeft = value; }
    public List<ColorNumbers> ColorsNumbersUp { get => colorsNumbersUp; set => colorsNumbersUp = value; }
    public List<Number> Numbers { get => numbers; set => numbers = value; }
    public List<Sprite> CellTextures { get => cellTextures; set => cellTextures = value; }
    #endregion

    #region LevelParameters

    /// <summary>
    /// Filled from LineCount and ColumnsCount in the level file. The panel and border builders
    /// divide both counts by five with integer division.
    /// </summary>
    [HeaderAttribute("Level Parameters")]
    [SerializeField] private int linesCount;
    [SerializeField] private int colomnsCount;
    /// <summary>
    /// True from the moment AddToPaintStack lays out a stroke until the stroke is drawn or
    /// cancelled. Update only watches the buttons for stroke ends while it is set.
    /// </summary>
    [SerializeField] private bool drawing;
    /// <summary>
    /// Holds two different sets in turn. LoadLevel fills it with every distinct colour in the file,
    /// background included, and CreateCell hands that list to each cell. CreateColorButttons then
    /// replaces it with only the non-background colours in grid order, which is the order the
    /// colour buttons and SwapColor use.
    /// </summary>
    [HideInInspector] private List<Color> currentColors = new List<Color>();

    [SerializeField] private Color normalColor;
    [SerializeField] private Color currentColor;
    /// <summary>
    /// Line and column (x, y) of the cell where the current stroke starts; AddToPaintStack builds
    /// the straight run from here to the given cell.
    /// </summary>
    [SerializeField] private Vector2 currentIndex;
    /// <summary>
    /// Line and column last passed to SelectLines, kept so DeselectLines clears exactly that row
    /// and column.
    /// </summary>
    [SerializeField] private Vector2 lastSelectIndex;
    [SerializeField] private DrawingType currentDrawingType;

    /// <summary>
    /// Changed through EnableCrossMode. While it is true, the CurrentDrawingType setter forces
    /// Cross and Update cancels a stroke only on the right button.
    /// </summary>
    [SerializeField] private bool crossMode;

    /// <summary>
    /// Cells of the stroke in progress, ordered from the anchor cell outward. DrawingStack works
    /// through it in this order, and RemoveFromPaintStack trims it from the end.
    /// </summary>
    [HideInInspector] private List<Cell> cellsMustPainted = new List<Cell>();
    /// <summary>
    /// True while DrawingStack runs, so Update does not start a second pass over the same stack
    /// when another button release arrives.
    /// </summary>
    [HideInInspector] private bool drawingCoroutineActive;

    public int LinesCount { get => linesCount; set => linesCount = value; }
    public int ColomnsCount { get => colomnsCount; set => colomnsCount = value; }
    public bool Drawing { get => drawing; set => drawing = value; }
    public List<Color> CurrentColors { get => currentColors; set => currentColors = value; }
    public Color NormalColor { get => normalColor; set => normalColor = value; }
    public Color CurrentColor { get => currentColor; set => currentColor = value; }
    public Vector2 CurrentIndex { get => currentIndex; set => currentIndex = value; }
    public Vector2 LastSelectIndex { get => lastSelectIndex; set => lastSelectIndex = value; }
    /// <summary>
    /// While CrossMode is on, every assignment becomes Cross, including the reset to None at the
    /// end of DrawingStack and CancelDrawing. In cross mode the type therefore stays Cross between
    /// strokes, and only EnableCrossMode(false) clears it, because it switches the mode off before
    /// assigning None.
    /// </summary>
    public DrawingType CurrentDrawingType {
        get => currentDrawingType;
        set {
            currentDrawingType = value;
            if (CrossMode)
            {
                currentDrawingType = DrawingType.Cross;
            }
        }
    }
    public bool CrossMode {
        get => crossMode;
        set {
            crossMode = value;
        }
    }
    public List<Cell> CellsMustPainted { get => cellsMustPainted; set => cellsMustPainted = value; }
    public bool DrawingCoroutineActive { get => drawingCoroutineActive; set => drawingCoroutineActive = value; }

    #endregion

    #region LevelGameplay

    /// <summary>
    /// Count of cells completed over the whole level; its parity and its multiples of 4 and 8 pick
    /// the reward in IncreaseCellsDone.
    /// </summary>
    [SerializeField] private int cellsDone;
    /// <summary>
    /// Cells completed since the last mistake or the last combo text; AddMistake and the combo text
    /// reset it to zero.
    /// </summary>
    [SerializeField] private int cellCombo;
    [SerializeField] private int coinsOnLevel;
    [SerializeField] private TextMeshProUGUI coinsOnLevelText;
    /// <summary>
    /// Coins added per coin reward and passed to every bonus object.
    /// </summary>
    [SerializeField] private int coinsAmount;

    public int CellsDone { get => cellsDone; set => cellsDone = value; }
    public int CellCombo { get => cellCombo; set => cellCombo = value; }
    /// <summary>
    /// Writing the value also refreshes the on-screen counter, so CoinsOnLevelText must be assigned
    /// before the first change, including the += in AddCoins.
    /// </summary>
    public int CoinsOnLevel {
        get => coinsOnLevel;
        set {
            coinsOnLevel = value;
            CoinsOnLevelText.text = coinsOnLevel.ToString();
        }
    }
    public TextMeshProUGUI CoinsOnLevelText { get => coinsOnLevelText; set => coinsOnLevelText = value; }
    public int CoinsAmount { get => coinsAmount; set => coinsAmount = value; }

    #endregion

    #region Hints

    /// <summary>
    /// While true, AddToPaintStack on an empty or one-cell stack applies the hint instead of
    /// starting a stroke, and Update cancels the hint on a click when the tutorial is not active.
    /// </summary>
    [SerializeField] private bool useHint;
    /// <summary>
    /// The hint that is active while UseHint is true; DisableHint calls its Disable and clears the
    /// reference.
    /// </summary>
    [HideInInspector] private Hint currentHint;
    [SerializeField] private List<Hint> hints;

    public bool UseHint { get => useHint; set => useHint = value; }
    public Hint CurrentHint { get => currentHint; set => currentHint = value; }
    public List<Hint> Hints { get => hints; set => hints = value; }

    #endregion

    #region Mistakes

    /// <summary>
    /// Number of mistake markers lit so far. AddMistake never raises it past Mistakes.Count, and
    /// FinishLevel turns it into the star count.
    /// </summary>
    [SerializeField] private int mistakesCount;
    [SerializeField] private List<Mistake> mistakes;

    public int MistakesCount { get => mistakesCount; set => mistakesCount = value; }
    public List<Mistake> Mistakes { get => mistakes; set => mistakes = value; }

    #endregion

    #region Background

    [SerializeField] private bool showBackground;

    public bool ShowBackground { get => showBackground; set => showBackground = value; }

    #endregion

    /// <summary>
    /// Set when FinishLevel starts; PassLevel checks it so the level cannot be completed a second
    /// time.
    /// </summary>
    [SerializeField] private bool isFinish;

    public bool IsFinish { get => isFinish; set => isFinish = value; }

    #region UnityMethods

    void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// NormalColor must be set before LoadLevel, because CreateCell paints every cell with it and
    /// the clue and button builders treat any cell whose colour equals it as background. Level
    /// colours are also built with alpha 255, so a file colour with R, G and B all 255 compares
    /// equal to it.
    /// </summary>
    void Start()
    {
        NormalColor = new Color(255f, 255f, 255f, 255f);
        LoadLevel();
    }

    /// <summary>
    /// Polls the mouse each frame in three independent stages: ending or cancelling a stroke,
    /// cancelling hint mode, and leaving the background view. A button release during a stroke
    /// returns early, so the hint and background checks wait until the next frame.
    /// </summary>
    void Update()
    {
        if (Drawing)
        {
            // Releasing either button commits the stroke. If a DrawingStack pass is already
            // running, the release is ignored and that pass keeps going.
            if (Input.GetMouseButtonUp(0) || Input.GetMouseButtonUp(1))
            {
                if (!DrawingCoroutineActive)
                {
                    StartCoroutine(DrawingStack());
                }
                return;
            }
            else
            {
                // Pressing the other button during a stroke discards it: right cancels a paint
                // stroke and left cancels a cross stroke. In cross mode only the right button
                // cancels, whatever the drawing type.
                if (!CrossMode)
                {
                    if (CurrentDrawingType == DrawingType.Paint)
                    {
                        if (Input.GetMouseButtonDown(1))
                        {
                            CancelDrawing();
                        }
                    }
                    else if (CurrentDrawingType == DrawingType.Cross)
                    {
                        if (Input.GetMouseButtonDown(0))
                        {
                            CancelDrawing();
                        }
                    }
                }
                else
                {
                    if (Input.GetMouseButtonDown(1))
                    {
                        CancelDrawing();
                    }
                }
            }
        }

        // Any press while a hint is armed cancels it, except while the tutorial is active, when
        // presses do not cancel the hint.
        if (UseHint && !TutorialController.Instance.TutorialIsActive())
        {
            if (Input.GetMouseButtonDown(0) || Input.GetMouseButtonDown(1))
            {
                CurrentHint.Cancel();
                return;
            }
        }

        if (ShowBackground)
        {
            // A left press or a right release returns from the background view to the game.
            if (Input.GetMouseButtonDown(0) || Input.GetMouseButtonUp(1))
            {
                EnableBackground(false);
            }
        }
    }

    #endregion

    #region Methods

    /// <summary>
    /// Загружает уровень
    /// </summary>
    public void LoadLevel()
    {

        // With no resolver, the loader does not fetch external resources such as DTDs referenced
        // by the file.
        XmlDocument doc = new XmlDocument();
        doc.XmlResolver = null;

        // Three sources are tried in order: a file under the data folder with the level number
        // prefixed by 0, the same file without the prefix, and then a TextAsset loaded through
        // Resources. For world 2 level 3 these are World 2/03.lvl, World 2/3.lvl and Levels/World
        // 2/Level 3. Any exception from the first two loads moves on to the next source.
        try
        {
            doc.Load(Application.dataPath + "/Resources/Levels/World " + Profile.CurrentWorld + "/0" + Profile.CurrentLevel + ".lvl");
        }
        catch
        {

            try
            {
                doc.Load(Application.dataPath + "/Resources/Levels/World " + Profile.CurrentWorld + "/" + Profile.CurrentLevel + ".lvl");
            }
            catch
            {
                TextAsset textAsset = (TextAsset)Resources.Load("Levels/World " + Profile.CurrentWorld + "/Level " + Profile.CurrentLevel);
                doc.LoadXml(textAsset.text);
            }

        }

        // The document's first child is taken as the level root. It carries LineCount and
        // ColumnsCount, and its own first child holds one element per cell with R, G and B
        // attributes.
        XmlElement ParametersNode = (XmlElement)doc.FirstChild;

        LinesCount = System.Convert.ToInt32(ParametersNode.GetAttribute("LineCount"));
        ColomnsCount = System.Convert.ToInt32(ParametersNode.GetAttribute("ColumnsCount"));

        XmlNodeList levelContent = doc.FirstChild.FirstChild.ChildNodes;

        List<List<Color>> colorss = new List<List<Color>>();
        int l = 0;
        for (int i = 0; i < LinesCount; i++)
        {
            List<Color> colors = new List<Color>();
            for (int k = 0; k < ColomnsCount; k++)
            {
                double r = System.Convert.ToDouble(((XmlElement)levelContent[l]).GetAttribute("R"));
                double g = System.Convert.ToDouble(((XmlElement)levelContent[l]).GetAttribute("G"));
                double b = System.Convert.ToDouble(((XmlElement)levelContent[l]).GetAttribute("B"));
                colors.Add(new Color((float)r, (float)g, (float)b, 255f));
                // Each distinct colour, background included, is added to CurrentColors once, in
                // first-seen order; cells receive this list in CreateCell.
                if (!CurrentColors.Contains(new Color((float)r, (float)g, (float)b, 255f)))
                {
                    CurrentColors.Add(new Color((float)r, (float)g, (float)b, 255f));
                }
                l++;
            }
            colorss.Add(colors);
        }

        BuildLevel(colorss);

    }

    /// <summary>
    /// Калькулирует размер поля в зависимости от датаКаунта
    /// </summary>
    public void CalculateSettings()
    {
        // These defaults apply when the grid size matches no case: scale 1 at the origin, with
        // FinishPosition and FinishSize left as they were.
        float sizeMod = 1;
        Vector3 offsetMod = new Vector3(0f, 0f, 0f);
        // Picks a scale, an offset and a finish pose for each supported size, keyed as lines x
        // columns; a level with 10 lines and 15 columns uses the key 10x15.
        switch (LinesCount.ToString() + "x" + ColomnsCount.ToString())
        {
            case "10x10":
                sizeMod = 0.95f;
                offsetMod = new Vector3(235f, -235f);
                FinishPosition = new Vector3(74.4f, 85);
                FinishSize = new Vector3(0.3f, 0.3f, 0.3f);
                break;
            case "10x15":
                sizeMod = 0.95f;
                offsetMod = new Vector3(85f, -235f);
                FinishPosition = new Vector3(37f, 85);
                FinishSize = new Vector3(0.3f, 0.3f, 0.3f);
                break;
            case "10x20":
                sizeMod = 0.8f;
                offsetMod = new Vector3(-75f, -195f);
                FinishPosition = new Vector3(0, 91);
                FinishSize = new Vector3(0.25f, 0.25f, 0.25f);
                break;
            case "15x10":
                sizeMod = 0.72f;
                offsetMod = new Vector3(95f, -85f);
                FinishPosition = new Vector3(49.5f, 122);
                FinishSize = new Vector3(0.2f, 0.2f, 0.2f);
                break;
            case "15x15":
                sizeMod = 0.72f;
                offsetMod = new Vector3(35f, -85f);
                FinishPosition = new Vector3(24, 122);
                FinishSize = new Vector3(0.2f, 0.2f, 0.2f);
                break;
            case "15x20":
                sizeMod = 0.72f;
                offsetMod = new Vector3(-65f, -85f);
                FinishPosition = new Vector3(0, 122);
                FinishSize = new Vector3(0.2f, 0.2f, 0.2f);
                break;
        }
        GridMainObject.transform.localScale = new Vector3(sizeMod, sizeMod, sizeMod);
        GridMainObject.transform.localPosition = offsetMod;
        BlackPanel.gameObject.SetActive(true);
        // The backing panel is sized as columns × 50 + (columns / 5 + 1) × CellsOffset wide, and
        // the same formula with lines gives its height, so 15 columns give 750 + 4 × CellsOffset.
        // Its anchored position is then shifted half its width right and half its height down.
        BlackPanel.sizeDelta = new Vector2(ColomnsCount * 5 * 10 + ((ColomnsCount / 5) + 1) * Constants.CellsOffset, LinesCount * 5 * 10 + ((LinesCount / 5) + 1) * Constants.CellsOffset);
        BlackPanel.anchoredPosition = new Vector3(BlackPanel.sizeDelta.x / 2, -1 * (BlackPanel.sizeDelta.y / 2));

        // startPosition becomes the local centre of the top-left cell: half the grid object's
        // width left of centre and half its height up, each less half a cell. A 500×500 grid with
        // 50×50 cells gives (-225, 225).
        startPosition = new Vector2(-1 * (GridMainObject.GetComponent<RectTransform>().sizeDelta.x / 2 - CellSize.x / 2), (GridMainObject.GetComponent<RectTransform>().sizeDelta.y / 2 - CellSize.y / 2));
    }


    /// <summary>
    /// Строит уровни
    /// </summary>
    /// <param name="colors">Входит звет каждой яцейки</param>
    public void BuildLevel(List<List<Color>> colors)
    {

        // Builds the cells top to bottom, then the clues, highlight panels, borders and colour
        // buttons. This order matters: the clues, borders and buttons all read Cells, and
        // everything reads the startPosition that CalculateSettings sets.
        CalculateSettings();

        Vector2 startPos = startPosition;
        int j = 0;
        int k = 0;
        for (int i = 0; i < LinesCount; i++)
        {
            List<Cell> cells = new List<Cell>();
            if (k % 5 == 0)
            {
                startPos = new Vector2(startPos.x, startPos.y - (Constants.CellsOffset / GridMainObject.transform.localScale.y));
            }
            int l = 0;
            int m = 0;
            for (int o = 0; o < ColomnsCount; o++)
            {
                if (m % 5 == 0)
                {
                    startPos = new Vector2(startPos.x + (Constants.CellsOffset / GridMainObject.transform.localScale.x), startPos.y);
                }
                // j and l always equal the loop counters i and o. Each cell is therefore placed a
                // multiple of cellSize from startPos, which already includes the gaps so far, then
                // shifted one unit left and down, and it takes colors[line][column].
                cells.Add(CreateCell(new Vector2(startPos.x + (cellSize.x * l) - 1, startPos.y - (cellSize.y * j) - 1), j, l, colors[j][l]));
                l++;
                m++;
            }
            // x returns to the left edge for the next line, while y keeps the gaps accumulated so
            // far.
            startPos = new Vector2(startPosition.x, startPos.y);
            Cells.Add(cells);
            j++;
            k++;
        }
        CreateNumbers();
        CreateNumbersPanels();
        CreateBorder();
        CreateColorButttons();
    }

    /// <summary>
    /// Создани ячейки
    /// </summary>
    /// <param name="value">Положение ячейки</param>
    /// <param name="i">Индекс строки ячейки</param>
    /// <param name="j">Индекс столбца ячейки</param>
    /// <param name="color">Цвет ыблока</param>
    /// <returns></returns>
    public Cell CreateCell(Vector2 value, int i, int j, Color color)
    {
        GameObject cellGameObject = Instantiate(cellPrefab);
        // The cell is parented before its local position and scale are set, so both values are
        // relative to cellParent.
        cellGameObject.transform.SetParent(cellParent.transform);
        cellGameObject.transform.localPosition = value;
        cellGameObject.transform.localScale = new Vector3(CellSize.x, CellSize.y, 1);
        Cell cell = cellGameObject.gameObject.GetComponent<Cell>();
        // Index is (line, column), matching Cells[line][column]; the neighbour lookups and the
        // stroke building depend on this.
        cell.Index = new Vector2(i, j);
        cell.ColorImage.color = NormalColor;
        // The sprite index comes from the selected texture option; SetCellTexture reapplies the
        // same choice to every cell.
        cell.ColorImage.sprite = CellTextures[Options.Instance.TextureSelect];
        cell.MyColor = color;
        // Receives the colour list built by LoadLevel, which still includes the background colour
        // at this point.
        cell.Initialize(CurrentColors);
        return cellGameObject.gameObject.GetComponent<Cell>();
    }

    /// <summary>
    /// Создание кнопки цвета
    /// </summary>
    public void CreateColorButttons()
    {
        // Rebuilds CurrentColors from the grid, skipping NormalColor, in row-major first-seen
        // order. From here on this order fixes which button holds which colour.
        CurrentColors = new List<Color>();
        for (int i = 0; i < LinesCount; i++)
        {
            for (int j = 0; j < ColomnsCount; j++)
            {
                if (Cells[i][j].MyColor != NormalColor && !CurrentColors.Contains(Cells[i][j].MyColor))
                {
                    CurrentColors.Add(Cells[i][j].MyColor);
                }
            }
        }
        // Buttons beyond the colour count are left untouched; button 0 is then enabled.
        for (int i = 0; i < CurrentColors.Count; i++)
        {
            ColorButtons[i].ActivateColor();
            ColorButtons[i].MyColor = CurrentColors[i];
        }
        ColorButtons[0].EnableColor();
    }

    /// <summary>
    /// Создания цифар
    /// </summary>
    public void CreateNumbers()
    {
        CreateColorNumbersUp();
        CreateColorNumbersLeft();
    }

    /// <summary>
    /// Создания цифр сверху
    /// </summary>
    public void CreateColorNumbersUp()
    {
        // For each non-background colour, scans every column top to bottom and turns each unbroken
        // run of that colour into one clue Number holding the run length and the run's cells.
        Color normalColor = NormalColor;
        // Colours are gathered column by column here, so their order can differ from CurrentColors
        // and from the left-side clues.
        List<Color> usedColors = new List<Color>();
        for (int i = 0; i < ColomnsCount; i++)
        {
            for (int j = 0; j < LinesCount; j++)
            {
                if (Cells[j][i].MyColor != normalColor && !usedColors.Contains(Cells[j][i].MyColor))
                {
                    usedColors.Add(Cells[j][i].MyColor);
                }
            }
        }
        ColorsNumbersUp = new List<ColorNumbers>();
        // Children from an earlier build are destroyed; Unity removes them at the end of the
        // frame, after the new children have been added.
        foreach (Transform child in numberParentUp.transform)
        {
            Destroy(child.gameObject);
        }
        for (int f = 0; f < usedColors.Count; f++)
        {
            // One empty parent per colour, named after the colour, groups that colour's clue
            // objects.
            GameObject colorNumberObject = new GameObject();
            colorNumberObject.transform.SetParent(numberParentUp.transform);
            colorNumberObject.transform.localScale = new Vector3(1, 1, 1);
            colorNumberObject.transform.localPosition = new Vector3(0, 0);
            colorNumberObject.name = usedColors[f].ToString();
            List<List<Number>> changerNumbers = new List<List<Number>>();
            for (int i = 0; i < ColomnsCount; i++)
            {
                List<Number> numbers = new List<Number>();
                List<Cell> colors = new List<Cell>();
                int j = 0;
                for (int n = 0; n < LinesCount; n++)
                {

                    // Example for one column whose cells read red, red, white, red. The run
                    // counter j reaches 2 and is flushed as a 2 clue at the white cell, and the
                    // last red is flushed after the loop as a 1 clue.
                    if (Cells[n][i].MyColor == usedColors[f])
                    {
                        j++;
                        colors.Add(cells[n][i]);
                    }
                    else
                    {
                        if (j > 0)
                        {
                            GameObject numberObject = Instantiate(numberPrefab);
                            numberObject.transform.SetParent(colorNumberObject.transform);
                            numberObject.transform.localScale = new Vector3(1, 1, 1);
                            numberObject.GetComponent<Number>().MyValue = j.ToString();
                            numberObject.GetComponent<Number>().MyColor = usedColors[f];
                            numberObject.GetComponent<Number>().Cells = colors;
                            numberObject.GetComponent<Number>().ResetNumber();
                            Numbers.Add(numberObject.GetComponent<Number>());
                            numbers.Add(numberObject.GetComponent<Number>());
                            j = 0;
                            colors = new List<Cell>();
                        }
                    }
                }
                // A run that reaches the bottom edge has no following cell to end it, so it is
                // flushed here.
                if (j > 0)
                {
                    GameObject numberObject = Instantiate(numberPrefab);
                    numberObject.transform.SetParent(colorNumberObject.transform);
                    numberObject.transform.localScale = new Vector3(1, 1, 1);
                    numberObject.GetComponent<Number>().MyValue = j.ToString();
                    numberObject.GetComponent<Number>().MyColor = usedColors[f];
                    numberObject.GetComponent<Number>().Cells = colors;
                    numberObject.GetComponent<Number>().ResetNumber();
                    Numbers.Add(numberObject.GetComponent<Number>());
                    numbers.Add(numberObject.GetComponent<Number>());
                    j = 0;
                    colors = new List<Cell>();
                }
                // Clues are stacked upward from the grid, with the first run highest and the last
                // nearest the cells. With two runs, numbers[0] sits at startPosition.y +
                // cellSize.y + 35 and numbers[1] at startPosition.y + cellSize.y. x copies the
                // column's top cell, so it already includes the block gaps.
                int k = numbers.Count - 1;
                int g = 0;
                while (k >= 0)
                {
                    numbers[g].gameObject.transform.localPosition = new Vector3(Cells[0][i].transform.localPosition.x + 1, startPosition.y + (cellSize.y + (35) * k));
                    k--;
                    g++;
                }
                // Every column gets an entry, empty if the colour does not appear there, so the
                // list index equals the column index.
                changerNumbers.Add(numbers);
            }
            ColorsNumbersUp.Add(new ColorNumbers(usedColors[f], changerNumbers));
        }
    }

    /// <summary>
    /// Создания цифр с левой стороны
    /// </summary>
    public void CreateColorNumbersLeft()
    {
        // Uses the same run-length scan as the top clues, but along each line left to right, with
        // colours gathered line by line.
        Color normalColor = NormalColor;
        List<Color> usedColors = new List<Color>();
        for (int i = 0; i < LinesCount; i++)
        {
            for (int j = 0; j < ColomnsCount; j++)
            {
                if (Cells[i][j].MyColor != normalColor && !usedColors.Contains(Cells[i][j].MyColor))
                {
                    usedColors.Add(Cells[i][j].MyColor);
                }
            }
        }
        ColorsNumbersLeft = new List<ColorNumbers>();
        foreach (Transform child in numberParentLeft.transform)
        {
            Destroy(child.gameObject);
        }
        for (int f = 0; f < usedColors.Count; f++)
        {
            GameObject colorNumberObject = new GameObject();
            colorNumberObject.transform.SetParent(numberParentLeft.transform);
            colorNumberObject.transform.localScale = new Vector3(1, 1, 1);
            colorNumberObject.transform.localPosition = new Vector3(0, 0);
            colorNumberObject.name = usedColors[f].ToString();
            List<List<Number>> changerNumbers = new List<List<Number>>();
            float offset = 0;
            for (int i = 0; i < LinesCount; i++)
            {
                if (i % 5 == 0)
                {
                    offset += Constants.CellsOffset;
                }
                List<Number> numbers = new List<Number>();
                List<Cell> colors = new List<Cell>();
                int j = 0;
                for (int n = 0; n < ColomnsCount; n++)
                {

                    if (Cells[i][n].MyColor == usedColors[f])
                    {
                        j++;
                        colors.Add(cells[i][n]);
                    }
                    else
                    {
                        if (j > 0)
                        {
                            GameObject numberObject = Instantiate(numberPrefab);
                            numberObject.transform.SetParent(colorNumberObject.transform);
                            numberObject.transform.localScale = new Vector3(1, 1, 1);
                            numberObject.GetComponent<Number>().MyValue = j.ToString();
                            numberObject.GetComponent<Number>().MyColor = usedColors[f];
                            numberObject.GetComponent<Number>().Cells = colors;
                            numberObject.GetComponent<Number>().ResetNumber();
                            Numbers.Add(numberObject.GetComponent<Number>());
                            numbers.Add(numberObject.GetComponent<Number>());
                            j = 0;
                            colors = new List<Cell>();
                        }
                    }
                }
                if (j > 0)
                {
                    GameObject numberObject = Instantiate(numberPrefab);
                    numberObject.transform.SetParent(colorNumberObject.transform);
                    numberObject.transform.localScale = new Vector3(1, 1, 1);
                    numberObject.GetComponent<Number>().MyValue = j.ToString();
                    numberObject.GetComponent<Number>().MyColor = usedColors[f];
                    numberObject.GetComponent<Number>().Cells = colors;
                    numberObject.GetComponent<Number>().ResetNumber();
                    Numbers.Add(numberObject.GetComponent<Number>());
                    numbers.Add(numberObject.GetComponent<Number>());
                    j = 0;
                    colors = new List<Cell>();
                }
                int k = numbers.Count - 1;
                int g = 0;
                while (k >= 0)
                {
                    // Clues run leftward from the grid, with the first run farthest left. With
                    // three runs, the x values are startPosition.x - (cellSize.x + 70),
                    // startPosition.x - (cellSize.x + 35) and startPosition.x - cellSize.x.
                    numbers[g].gameObject.transform.localPosition = new Vector3(startPosition.x - (cellSize.x + (35) * k), startPosition.y - (cellSize.y * i) - offset);
                    k--;
                    g++;
                }
                changerNumbers.Add(numbers);
            }
            ColorsNumbersLeft.Add(new ColorNumbers(usedColors[f], changerNumbers));
        }
    }

    /// <summary>
    /// Создает панели цифр
    /// </summary>
    public void CreateNumbersPanels()
    {
        CreateNumbersPanelsUp();
        CreateNumberPanelsLeft();
    }

    /// <summary>
    /// Создание панелей цифр сверху
    /// </summary>
    public void CreateNumbersPanelsUp()
    {
        // One panel per full block of five columns, using integer division, so 15 columns give 3.
        // Each panel's select panels are appended in order, and SelectLines indexes SelectUpPanels
        // by column. The panels must therefore supply one entry per column, in left-to-right
        // order.
        for (int i = 0; i < ColomnsCount / 5; i++)
        {
            GameObject selectLineObject = Instantiate(NumbersPanelUpPrefab);
            selectLineObject.transform.SetParent(NumbersPanelsParent.transform);
            selectLineObject.transform.localScale = new Vector3(1, 1, 1);
            selectLineObject.transform.localPosition = StartNumbersUpPanelPosition + (NumbersUpPanelStep * i);
            NumbersPanel numberPanel = selectLineObject.GetComponent<NumbersPanel>();
            for (int j = 0; j < numberPanel.SelectPanels.Count; j++)
            {
                SelectUpPanels.Add(numberPanel.SelectPanels[j]);
            }
        }
    }

    /// <summary>
    /// Создание панелей цифр сбоку
    /// </summary>
    public void CreateNumberPanelsLeft()
    {
        // Builds the line counterpart of the top panels. SelectLines indexes SelectLeftPanels by
        // line, so the entries must run top to bottom, one per line.
        for (int i = 0; i < LinesCount / 5; i++)
        {
            GameObject selectLineObject = Instantiate(NumbersPanelLeftPrefab);
            selectLineObject.transform.SetParent(NumbersPanelsParent.transform);
            selectLineObject.transform.localScale = new Vector3(1, 1, 1);
            selectLineObject.transform.localPosition = StartNumbersLeftPanelPosition + (NumbersLeftPanelStep * i);
            NumbersPanel numberPanel = selectLineObject.GetComponent<NumbersPanel>();
            for (int j = 0; j < numberPanel.SelectPanels.Count; j++)
            {
                SelectLeftPanels.Add(numberPanel.SelectPanels[j]);
            }
        }
    }

    /// <summary>
    /// Создание каемок
    /// </summary>
    private void CreateBorder()
    {
        // Corner pieces are positioned from the four corner cells with an offset of two cells less
        // half a border thickness on each axis. a uses the top-left cell, b the bottom-left, c the
        // top-right and d the bottom-right.
        Vector3 a = Cells[0][0].gameObject.transform.localPosition - (new Vector3(-1 * (CellSize.x * 2 - (BorderSize.y / 2)), ((CellSize.y * 2) - BorderSize.x / 2), 0f));
        Vector3 b = Cells[LinesCount - 1][0].gameObject.transform.localPosition - new Vector3(-1 * (CellSize.x * 2 - BorderSize.y / 2), -1 * (CellSize.y * 2 - BorderSize.x / 2), 0f);
        Vector3 c = Cells[0][ColomnsCount - 1].gameObject.transform.localPosition - (new Vector3(CellSize.x * 2 - BorderSize.y / 2, ((CellSize.y * 2) - BorderSize.x / 2), 0f));
        Vector3 d = Cells[LinesCount - 1][ColomnsCount - 1].gameObject.transform.localPosition - new Vector3(CellSize.x * 2 - BorderSize.y / 2, -1 * (CellSize.y * 2 - BorderSize.x / 2), 0f);

        GameObject leftUpAngle = Instantiate(LeftUpAngleBorderPrefab);
        leftUpAngle.transform.SetParent(BordersParent.transform);
        leftUpAngle.transform.localScale = new Vector3(1, 1, 1);
        leftUpAngle.transform.localPosition = a;

        GameObject leftDownAngle = Instantiate(LeftDownAngleBorderPrefab);
        leftDownAngle.transform.SetParent(BordersParent.transform);
        leftDownAngle.transform.localScale = new Vector3(1, 1, 1);
        leftDownAngle.transform.localPosition = b;

        GameObject rightUpAngle = Instantiate(RightUpAngleBorderPrefab);
        rightUpAngle.transform.SetParent(BordersParent.transform);
        rightUpAngle.transform.localScale = new Vector3(1, 1, 1);
        rightUpAngle.transform.localPosition = c;

        GameObject rightDownAngle = Instantiate(RightDownAngleBorderPrefab);
        rightDownAngle.transform.SetParent(BordersParent.transform);
        rightDownAngle.transform.localScale = new Vector3(1, 1, 1);
        rightDownAngle.transform.localPosition = d;

        if (LinesCount / 5 > 2)
        {
            for (int i = 1; i < LinesCount / 5 - 1; i++)
            {
                Vector3 c1 = Cells[i * 5][0].gameObject.transform.localPosition - (new Vector3(CellSize.x / 2 + BorderSize.x / 2 + 0.5f, ((CellSize.y * 2)), 0f));
                Vector3 d1 = Cells[i * 5][ColomnsCount - 1].gameObject.transform.localPosition - new Vector3(-1 * (CellSize.x / 2 + BorderSize.x / 2 + 0.5f), (CellSize.y * 2), 0f);

                GameObject leftBorderObject = Instantiate(LeftBorderPrefab);
                leftBorderObject.transform.SetParent(BordersParent.transform);
                leftBorderObject.transform.localScale = new Vector3(1, 1, 1);
                leftBorderObject.transform.localPosition = c1;

                GameObject rightBorderObject = Instantiate(RightBorderPrefab);
                rightBorderObject.transform.SetParent(BordersParent.transform);
                rightBorderObject.transform.localScale = new Vector3(1, 1, 1);
                rightBorderObject.transform.localPosition = d1;
            }
        }

        if (ColomnsCount / 5 > 2)
        {
            for (int i = 1; i < ColomnsCount / 5 - 1; i++)
            {
                Vector3 a1 = Cells[0][i * 5].gameObject.transform.localPosition - new Vector3(-1 * (CellSize.x * 2), -1 * (CellSize.x / 2 + BorderSize.x / 2 + 0.5f), 0f);
                Vector3 b1 = Cells[LinesCount - 1][i * 5].gameObject.transform.localPosition - (new Vector3(-1 * (CellSize.x * 2), (CellSize.x / 2 + BorderSize.x / 2 + 0.5f), 0f));

                GameObject topBorderObject = Instantiate(UpBorderPrefab);
                topBorderObject.transform.SetParent(BordersParent.transform);
                topBorderObject.transform.localScale = new Vector3(1, 1, 1);
                topBorderObject.transform.localPosition = a1;

                GameObject bottomBorderObject = Instantiate(DownBorderPrefab);
                bottomBorderObject.transform.SetParent(BordersParent.transform);
                bottomBorderObject.transform.localScale = new Vector3(1, 1, 1);
                bottomBorderObject.transform.localPosition = b1;
            }
        }
    }

    /// <summary>
    /// Использует селекшн шаблон на линиях
    /// </summary>
    /// <param name="x">Индекс линии по оси Х</param>
    /// <param name="y">Индекс линии по оси У</param>
    public void SelectLines(int x, int y)
    {
        // x is a line index and y a column index. The column's top panel and the line's left panel
        // are shown, and every cell in that line and column gets the selection shadow.
        // LastSelectIndex is overwritten, so DeselectLines must run before another pair is
        // selected, or the earlier pair stays lit.
        LastSelectIndex = new Vector2(x, y);
        SelectUpPanels[y].SetActive(true);
        SelectLeftPanels[x].SetActive(true);
        for (int i = 0; i < LinesCount; i++)
        {
            Cells[i][y].EnableSelectShadow();
        }
        for (int i = 0; i < ColomnsCount; i++)
        {
            Cells[x][i].EnableSelectShadow();
        }
    }

    /// <summary>
    /// Расселектит линии
    /// </summary>
    public void DeselectLines()
    {
        // Undoes what SelectLines did for the pair stored in LastSelectIndex instead of taking
        // arguments.
        SelectUpPanels[(int)LastSelectIndex.y].SetActive(false);
        SelectLeftPanels[(int)LastSelectIndex.x].SetActive(false);
        for (int i = 0; i < LinesCount; i++)
        {
            Cells[i][(int)LastSelectIndex.y].DisableSelectShadow();
        }
        for (int i = 0; i < ColomnsCount; i++)
        {
            Cells[(int)LastSelectIndex.x][i].DisableSelectShadow();
        }
    }

    /// <summary>
    /// Селектит активные ячейки хинта
    /// </summary>
    /// <param name="value">Ячейка</param>
    public void SelectActiveHintsCells(Cell value)
    {
        // Shades the four direct neighbours of the cell unless they are blocks. A neighbour off
        // the grid raises an index exception, which is swallowed, so edge cells shade fewer
        // neighbours and a corner cell shades at most two.
        try
        {
            if (!Cells[(int)value.Index.x + 1][(int)value.Index.y].IsBlock)
            {
                Cells[(int)value.Index.x + 1][(int)value.Index.y].EnableMouseEnterShadow();
            }
        }
        catch { }
        try
        {
            if (!Cells[(int)value.Index.x - 1][(int)value.Index.y].IsBlock)
            {
                Cells[(int)value.Index.x - 1][(int)value.Index.y].EnableMouseEnterShadow();
            }
        }
        catch { }
        try
        {
            if (!Cells[(int)value.Index.x][(int)value.Index.y + 1].IsBlock)
            {
                Cells[(int)value.Index.x][(int)value.Index.y + 1].EnableMouseEnterShadow();
            }
        }
        catch { }
        try
        {
            if (!Cells[(int)value.Index.x][(int)value.Index.y - 1].IsBlock)
            {
                Cells[(int)value.Index.x][(int)value.Index.y - 1].EnableMouseEnterShadow();
            }
        }
        catch { }

    }

    /// <summary>
    /// Расселектит активные ячейки хинта
    /// </summary>
    /// <param name="value">Ячейка</param>
    public void DeselectActiveHintsCells(Cell value)
    {
        // Clears the shade on all four neighbours without the block check; off-grid neighbours are
        // skipped by the same swallowed exceptions.
        try
        {
            Cells[(int)value.Index.x + 1][(int)value.Index.y].DisableMouseEnterShadow();
        }
        catch { }
        try
        {
            Cells[(int)value.Index.x - 1][(int)value.Index.y].DisableMouseEnterShadow();
        }
        catch { }
        try
        {
            Cells[(int)value.Index.x][(int)value.Index.y + 1].DisableMouseEnterShadow();
        }
        catch { }
        try
        {
            Cells[(int)value.Index.x][(int)value.Index.y - 1].DisableMouseEnterShadow();
        }
        catch { }
    }

    /// <summary>
    /// Доабвляет блок в стек закрашинавния
    /// </summary>
    /// <param name="value">Ячейка</param>
    public void AddToPaintStack(Cell value)
    {
        // A stack of two or more cells means a stroke is already laid out. CleanCell(true) is
        // called on each of those cells so the stroke can be rebuilt from the anchor to the new
        // cell, and this branch takes precedence over the hint branch below.
        if (CellsMustPainted.Count > 1)
        {
            for (int i = 0; i < CellsMustPainted.Count; i++)
            {
                CellsMustPainted[i].CleanCell(true);
            }
        }
        else if (UseHint)
        {
            // In hint mode, the cell and its four neighbours receive Hint, with off-grid
            // neighbours skipped by the swallowed exceptions. Hint mode then ends and the method
            // returns without starting a stroke.
            value.Hint();
            try
            {
                Cells[(int)value.Index.x + 1][(int)value.Index.y].Hint();
            }
            catch { }
            try
            {
                Cells[(int)value.Index.x - 1][(int)value.Index.y].Hint();
            }
            catch { }
            try
            {
                Cells[(int)value.Index.x][(int)value.Index.y + 1].Hint();
            }
            catch { }
            try
            {
                Cells[(int)value.Index.x][(int)value.Index.y - 1].Hint();
            }
            catch { }
            // Level 2 of world 1 runs a tutorial page that waits for a hint; other worlds have none.
            if (Profile.CurrentLevel == 2 && Profile.CurrentWorld == 1)
            {
                TutorialController.Instance.CurrentPage.NextStep();
            }
            AudioController.PlaySound(AudioKey.Hint2);
            DisableHint();
            ResetPaintStack();
            return;
        }
        // A stroke is under way from here until DrawingStack or CancelDrawing clears Drawing.
        Drawing = true;
        // Only a straight line is built: along the anchor's line when the columns differ, or along
        // its column when the lines differ, ordered from the anchor toward the cell with both ends
        // included. Anchor (3, 2) and cell (3, 5) give (3,2), (3,3), (3,4), (3,5), and the anchor
        // itself gives a one-cell stack. A cell in neither the anchor's line nor its column leaves
        // CellsMustPainted as it was.
        if (CurrentIndex.x == value.Index.x)
        {
            if (CurrentIndex.y > value.Index.y)
            {
                CellsMustPainted = new List<Cell>();
                for (int i = (int)CurrentIndex.y; i >= value.Index.y; i--)
                {
                    Cells[(int)CurrentIndex.x][i].IsDrawing = true;
                    CellsMustPainted.Add(Cells[(int)CurrentIndex.x][i]);
                }
            }
            else
            {
                CellsMustPainted = new List<Cell>();
                for (int i = (int)CurrentIndex.y; i <= value.Index.y; i++)
                {
                    Cells[(int)CurrentIndex.x][i].IsDrawing = true;
                    CellsMustPainted.Add(Cells[(int)CurrentIndex.x][i]);
                }
            }
        }
        else if (CurrentIndex.y == value.Index.y)
        {
            if (CurrentIndex.x > value.Index.x)
            {
                CellsMustPainted = new List<Cell>();
                for (int i = (int)CurrentIndex.x; i >= value.Index.x; i--)
                {
                    Cells[i][(int)CurrentIndex.y].IsDrawing = true;
                    CellsMustPainted.Add(Cells[i][(int)CurrentIndex.y]);
                }
            }
            else
            {
                CellsMustPainted = new List<Cell>();
                for (int i = (int)CurrentIndex.x; i <= value.Index.x; i++)
                {
                    Cells[i][(int)CurrentIndex.y].IsDrawing = true;
                    CellsMustPainted.Add(Cells[i][(int)CurrentIndex.y]);
                }
            }
        }
        // Cells of a stroke longer than one are labelled 1, 2, 3 and so on in stroke order, in the
        // current colour raised by 0.5 per channel; red (1, 0, 0) is shown as (1.5, 0.5, 0.5).
        if (CellsMustPainted.Count > 1)
        {
            for (int i = 0; i < CellsMustPainted.Count; i++)
            {
                CellsMustPainted[i].SetNumber(i + 1, new Color(CurrentColor.r + 0.5f, CurrentColor.g + 0.5f, CurrentColor.b + 0.5f));
            }
        }
    }

    /// <summary>
    /// Убирает из стека закрашивания ячейки
    /// </summary>
    /// <param name="value">Ячейка</param>
    public void RemoveFromPaintStack(Cell value)
    {
        // Shortens the stroke when the given cell is the second-to-last: with stack [A, B, C] and
        // value B, C is cleaned and removed, leaving [A, B]. Any other cell, or a stack of one,
        // leaves the stack unchanged.
        if (CellsMustPainted.Count > 1)
        {
            if (CellsMustPainted[CellsMustPainted.Count - 2] == value)
            {
                CellsMustPainted[CellsMustPainted.Count - 1].IsDrawing = false;
                CellsMustPainted[CellsMustPainted.Count - 1].CleanCell(true);
                CellsMustPainted.Remove(CellsMustPainted[CellsMustPainted.Count - 1]);
            }
        }
    }

    /// <summary>
    /// Засекундное закрашивание 
    /// </summary>
    public IEnumerator DrawingStack()
    {
        // The colour is captured at the start. If CurrentColor changes while the pass runs, the
        // remaining cells get CleanCell(false) instead of being drawn, with no wait between them.
        DrawingCoroutineActive = true;
        Color tempColor = CurrentColor;
        for (int i = 0; i < CellsMustPainted.Count; i++)
        {
            if (tempColor == CurrentColor)
            {
                // WaitForSecondsRealtime ignores time scale and lasts at least one frame, so cells
                // are drawn at most one per frame, in stack order.
                yield return new WaitForSecondsRealtime(0.005f);
                // The drawing type is read for each cell rather than captured, so a change during
                // the pass affects only the cells not yet drawn.
                if (CurrentDrawingType == DrawingType.Paint)
                {
                    CellsMustPainted[i].PaintCell();
                }
                else if (CurrentDrawingType == DrawingType.Cross)
                {
                    CellsMustPainted[i].CrossoutCell();
                }
            }
            else
            {
                CellsMustPainted[i].CleanCell(false);
            }
        }
        // Resets the stroke state once the whole stack is handled; in cross mode the setter turns
        // None back into Cross.
        DrawingCoroutineActive = false;
        Drawing = false;
        CurrentDrawingType = DrawingType.None;
        ResetPaintStack();
    }

    /// <summary>
    /// Останавливает закрашивания
    /// </summary>
    public void CancelDrawing()
    {
        // Unlike DrawingStack, this calls CleanCell(true) on every stacked cell and draws nothing.
        for (int i = 0; i < CellsMustPainted.Count; i++)
        {
            CellsMustPainted[i].CleanCell(true);
        }
        Drawing = false;
        CurrentDrawingType = DrawingType.None;
        ResetPaintStack();
    }

    /// <summary>
    /// Сбрасывает стек закрашивания
    /// </summary>
    public void ResetPaintStack()
    {
        // Assigns a fresh list rather than clearing the old one, so any other reference to the old
        // list keeps its contents.
        CellsMustPainted = new List<Cell>();
    }

    /// <summary>
    /// Проверяет сетку на все условия + проверяет свапается ли цвет
    /// </summary>
    public void CheckGrid()
    {
        // Numbers are refreshed first so that CheckCells sees their current Done state. When all
        // clues of the current colour are done, SwapColor either moves to the next unfinished
        // colour, which plays the colour-complete animation, or reports that none is left, which
        // starts FinishLevel.
        CheckNumbers();
        if (CheckCells())
        {
            if (!SwapColor())
            {
                StartCoroutine(FinishLevel());
            }
            else
            {
                GameplayAnimationController.Instance.ColorCompliteAnimation();
            }
        }
    }

    /// <summary>
    /// Проверяет цифры
    /// </summary>
    public void CheckNumbers()
    {
        for (int i = 0; i < ColorsNumbersLeft.Count; i++)
        {
            ColorsNumbersLeft[i].CheckNumbersLeft();
        }
        for (int i = 0; i < ColorsNumbersUp.Count; i++)
        {
            ColorsNumbersUp[i].CheckNumbersUp();
        }
    }

    /// <summary>
    /// Проверяет ячейки на правильно закрашенность согласно цифрам
    /// </summary>
    public bool CheckCells()
    {
        // Counts every clue number of CurrentColor in both directions and returns true only if all
        // of them report Done. A colour with no clues gives 0 == 0 and so counts as complete.
        int count = 0;
        int done = 0;
        for (int i = 0; i < ColorsNumbersLeft.Count; i++)
        {
            if (ColorsNumbersLeft[i].MyColor == CurrentColor)
            {
                for (int j = 0; j < ColorsNumbersLeft[i].Numbers.Count; j++)
                {
                    for (int k = 0; k < ColorsNumbersLeft[i].Numbers[j].Count; k++)
                    {
                        count++;
                        if (ColorsNumbersLeft[i].Numbers[j][k].Done())
                        {
                            done++;
                        }
                    }
                }
            }
        }
        for (int i = 0; i < ColorsNumbersUp.Count; i++)
        {
            if (ColorsNumbersUp[i].MyColor == CurrentColor)
            {
                for (int j = 0; j < ColorsNumbersUp[i].Numbers.Count; j++)
                {
                    for (int k = 0; k < ColorsNumbersUp[i].Numbers[j].Count; k++)
                    {
                        count++;
                        if (ColorsNumbersUp[i].Numbers[j][k].Done())
                        {
                            done++;
                        }
                    }
                }
            }
        }
        return count == done;
    }

    /// <summary>
    /// Увеличет количество закрашенных ячеек
    /// </summary>
    public void IncreaseCellsDone(Cell cell)
    {
        // Each completed cell raises both counters. On the 13th cell of a combo (combo above 12),
        // a praise text appears at the cell and the combo restarts at zero.
        CellsDone++;
        CellCombo++;
        if (CellCombo > 12)
        {
            // In world 1, levels 1 and 2, the combo text and rewards are suppressed while the
            // tutorial is active. The combo keeps counting, so the text can appear on the first
            // cell after the tutorial ends; all other levels and worlds use the same rules without
            // this check.
            if (Profile.CurrentLevel == 1 || Profile.CurrentLevel == 2)
            {
                if (Profile.CurrentWorld == 1)
                {
                    if (!TutorialController.Instance.TutorialIsActive())
                    {
                        CreateAnimationText(cell.transform.position);
                        CellCombo = 0;
                    }
                }
                else
                {
                    CreateAnimationText(cell.transform.position);
                    CellCombo = 0;
                }
            }
            else
            {
                CreateAnimationText(cell.transform.position);
                CellCombo = 0;
            }
        }
        if (Profile.CurrentLevel == 1 || Profile.CurrentLevel == 2)
        {
            if (Profile.CurrentWorld == 1)
            {
                if (!TutorialController.Instance.TutorialIsActive())
                {
                    // The reward depends on CellsDone. A count that is even but not a multiple of
                    // 4 (2, 6, 10), or a multiple of 4 but not of 8 (4, 12, 20), gives coins and a
                    // type 2 bonus. A multiple of 8 (8, 16) gives coins one time in three and
                    // otherwise shortens the hint cooldowns with a type 1 bonus. Odd counts give
                    // nothing.
                    if (CellsDone % 2 == 0 && CellsDone % 4 != 0 && CellsDone % 8 != 0)
                    {
                        AudioController.PlaySound(AudioKey.Coin);
                        AddCoins();
                        CreateBonus(2, cell.transform.position);
                    }
                    else if (CellsDone % 4 == 0 && CellsDone % 8 != 0)
                    {
                        AudioController.PlaySound(AudioKey.Coin);
                        AddCoins();
                        CreateBonus(2, cell.transform.position);
                    }
                    else if (CellsDone % 8 == 0)
                    {
                        int c = Random.RandomRange(0, 3);
                        if (c == 0)
                        {
                            AudioController.PlaySound(AudioKey.Coin);
                            AddCoins();
                            CreateBonus(2, cell.transform.position);
                        }
                        else
                        {
                            AudioController.PlaySound(AudioKey.Bonus);
                            ReduceHintsCooldownTime();
                            CreateBonus(1, cell.transform.position);
                        }
                    }
                }
            }
            else
            {
                // Applies the same reward table as above, without the tutorial check, for levels 1
                // and 2 outside world 1.
                if (CellsDone % 2 == 0 && CellsDone % 4 != 0 && CellsDone % 8 != 0)
                {
                    AudioController.PlaySound(AudioKey.Coin);
                    AddCoins();
                    CreateBonus(2, cell.transform.position);
                }
                else if (CellsDone % 4 == 0 && CellsDone % 8 != 0)
                {
                    AudioController.PlaySound(AudioKey.Coin);
                    AddCoins();
                    CreateBonus(2, cell.transform.position);
                }
                else if (CellsDone % 8 == 0)
                {
                    int c = Random.RandomRange(0, 3);
                    if (c == 0)
                    {
                        AudioController.PlaySound(AudioKey.Coin);
                        AddCoins();
                        CreateBonus(2, cell.transform.position);
                    }
                    else
                    {
                        AudioController.PlaySound(AudioKey.Bonus);
                        ReduceHintsCooldownTime();
                        CreateBonus(1, cell.transform.position);
                    }
                }
            }
        }
        else
        {
            // Applies the same reward table for all other levels.
            if (CellsDone % 2 == 0 && CellsDone % 4 != 0 && CellsDone % 8 != 0)
            {
                AudioController.PlaySound(AudioKey.Coin);
                AddCoins();
                CreateBonus(2, cell.transform.position);
            }
            else if (CellsDone % 4 == 0 && CellsDone % 8 != 0)
            {
                AudioController.PlaySound(AudioKey.Coin);
                AddCoins();
                CreateBonus(2, cell.transform.position);
            }
            else if (CellsDone % 8 == 0)
            {
                int c = Random.RandomRange(0, 3);
                if (c == 0)
                {
                    AudioController.PlaySound(AudioKey.Coin);
                    AddCoins();
                    CreateBonus(2, cell.transform.position);
                }
                else
                {
                    AudioController.PlaySound(AudioKey.Bonus);
                    ReduceHintsCooldownTime();
                    CreateBonus(1, cell.transform.position);
                }
            }
        }
    }

    /// <summary>
    /// Добавляет монеты
    /// </summary>
    public void AddCoins()
    {
        // Goes through the CoinsOnLevel setter, so the counter text updates; the level total
        // reaches Profile.Coins only in FinishLevel.
        CoinsOnLevel += CoinsAmount;
    }

    /// <summary>
    /// Уменьшает время кулдауна хинтов
    /// </summary>
    public void ReduceHintsCooldownTime()
    {
        // Shortens the cooldown of every hint in Hints, not only the current one.
        for (int i = 0; i < Hints.Count; i++)
        {
            Hints[i].ReduceCooldownTime();
        }
    }

    /// <summary>
    /// Добавляет ошибку 
    /// </summary>
    public void AddMistake()
    {
        // A mistake breaks the combo. With three markers, mistakes one to three light markers 0, 1
        // and 2 in turn; the fourth finds no free marker and calls Gameover, as does every mistake
        // after it.
        CellCombo = 0;
        AudioController.PlaySound(AudioKey.Mistake);
        if (MistakesCount < Mistakes.Count)
        {
            Mistakes[MistakesCount].Enable();
            MistakesCount++;
            if (MistakesCount > Mistakes.Count)
            {
                Gameover();
            }
        }
        else
        {
            Gameover();
        }
    }

    /// <summary>
    /// Создает бонус 
    /// </summary>
    /// <param name="type">Тип бонуса</param>
    /// <param name="position">Позиция</param>
    public void CreateBonus(int type, Vector3 position)
    {
        // In IncreaseCellsDone, type 2 follows a coin reward and type 1 a cooldown reward. The
        // world position is set after parenting, so the bonus appears at the cell whatever the
        // parent's transform is.
        GameObject bonusGameObject = Instantiate(BonusObjectPrefab);
        bonusGameObject.transform.SetParent(BonusObjectParent.transform);
        bonusGameObject.transform.localScale = new Vector3(1, 1, 1);
        bonusGameObject.transform.position = position;
        BonusObject bonus = bonusGameObject.GetComponent<BonusObject>();
        bonus.Initialize(type, CoinsAmount);
    }

    /// <summary>
    /// Создает анимативнный текст
    /// </summary>
    /// <param name="position">Позиция</param>
    public void CreateAnimationText(Vector3 position)
    {
        // The text is placed one world unit above the given position. It comes from the
        // localisation key game_animation_n_txt, where n is returned by
        // GameplayAnimationController.GetRandom, so every possible n needs a matching key.
        GameObject animativeTextGameObject = Instantiate(AnimationTextObjectPrefab);
        animativeTextGameObject.transform.SetParent(AnimationTextObjectParent.transform);
        animativeTextGameObject.transform.localScale = new Vector3(1, 1, 1);
        animativeTextGameObject.transform.position = position + new Vector3(0, 1f, 0);
        GameplayAnimationText animativText = animativeTextGameObject.GetComponent<GameplayAnimationText>();
        animativText.Initialize(Localizator.GetText("game_animation_" + GameplayAnimationController.Instance.GetRandom().ToString() + "_txt"));
    }

    /// <summary>
    /// Свапает цвет 
    /// </summary>
    public bool SwapColor()
    {
        // Marks every button that shows CurrentColor as done, then enables the first unfinished
        // button among the first CurrentColors.Count buttons and returns true. False means every
        // colour of the level is done. This relies on button i holding colour i, as set by
        // CreateColorButttons.
        for (int i = 0; i < ColorButtons.Count; i++)
        {
            if (ColorButtons[i].MyColor == CurrentColor)
            {
                ColorButtons[i].IsDone = true;
            }
        }
        for (int i = 0; i < CurrentColors.Count; i++)
        {
            if (!ColorButtons[i].IsDone)
            {
                AudioController.PlaySound(AudioKey.ColorComplete);
                ColorButtons[i].EnableColor();
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Выключает хинт
    /// </summary>
    public void DisableHint()
    {
        // Clears hint mode even when no hint object is set; the null check skips Disable in that
        // case.
        UseHint = false;
        if(CurrentHint != null)
        {
            CurrentHint.Disable();
            CurrentHint = null;
        }
    }

    /// <summary>
    /// Включает крест мод
    /// </summary>
    /// <param name="value">Вкл\выкл</param>
    public void EnableCrossMode(bool value)
    {
        // CrossMode is set before the type is reset, so turning the mode off lets None through the
        // setter, while turning it on leaves the type unchanged until the next assignment forces
        // Cross. The cursor texture is swapped only when the game cursor option is enabled, and it
        // is loaded from Resources by name.
        CrossMode = value;
        AudioController.PlaySound(AudioKey.Click);
        if (!value)
        {
            CurrentDrawingType = DrawingType.None;
            if (Options.Instance.EnableGameCursor)
            {
                Cursor.SetCursor((Texture2D)Resources.Load("Cursor"), Vector2.zero, CursorMode.ForceSoftware);
            }
        }
        else
        {
            if (Options.Instance.EnableGameCursor)
            {
                Cursor.SetCursor((Texture2D)Resources.Load("Cursor Cross Mode"), Vector2.zero, CursorMode.ForceSoftware);
            }
        }
    }

    /// <summary>
    /// Включает бэкграунд
    /// </summary>
    /// <param name="value">Вкл\выкл</param>
    public void EnableBackground(bool value)
    {
        // Showing the background hides the grid, the GUI and the windows and shows the text for
        // returning to the game; Update calls this with false on the next left press or right
        // release.
        GridMainObject.SetActive(!value);
        GuiPanelObject.SetActive(!value);
        WindowsObject.SetActive(!value);
        BackToGameplayTextObject.SetActive(value);
        ShowBackground = value;
    }

    /// <summary>
    /// Устанваливает текстуры на ячейки
    /// </summary>
    public void SetCellTexture()
    {
        // Uses the same texture index as CreateCell, so every cell matches the current texture
        // option.
        for (int i = 0; i < LinesCount; i++)
        {
            for (int j = 0; j < ColomnsCount; j++)
            {
                Cells[i][j].ColorImage.sprite = CellTextures[Options.Instance.TextureSelect];
            }
        }
    }

    /// <summary>
    /// Проигрыш
    /// </summary>
    public void Gameover()
    {
        AudioController.PlaySound(AudioKey.Gameover);
        GameoverWindowObject.SetActive(true);
    }

    /// <summary>
    /// Прохождение уровня
    /// </summary>
    public void PassLevel()
    {
        // Completes the level at once. Every cell gets Pass, then SwapColor runs once per button,
        // each call marking the buttons of the current colour done and enabling the first
        // unfinished one. CheckGrid then decides between the next colour and FinishLevel, and
        // isFinish blocks repeats once the finish has started.
        if (!isFinish)
        {
            for (int i = 0; i < LinesCount; i++)
            {
                for (int j = 0; j < ColomnsCount; j++)
                {
                    Cells[i][j].Pass();
                }
            }
            for (int i = 0; i < ColorButtons.Count; i++)
            {
                SwapColor();
            }
            CheckGrid();
        }
    }

    public void EnableCellColider()
    {
        // Re-enables every cell's collider, undoing either of the two methods below.
        for (int i = 0; i < LinesCount; i++)
        {
            for (int j = 0; j < ColomnsCount; j++)
            {
                Cells[i][j].Collider.enabled = true;
            }
        }
    }

    /// <summary>
    /// Leaves only the given line clickable by disabling the colliders of all other cells. The
    /// colliders in that line are not touched, so they keep whatever state they had.
    /// </summary>
    public void DisableCellColiderByRows(int rows)
    {
        for (int i = 0; i < LinesCount; i++)
        {
            if (i != rows)
            {
                for (int j = 0; j < ColomnsCount; j++)
                {
                    Cells[i][j].Collider.enabled = false;
                }
            }
        }
    }
    /// <summary>
    /// Column counterpart of DisableCellColiderByRows: every cell outside the given column loses
    /// its collider.
    /// </summary>
    public void DisableCellColiderByColomns(int colomn)
    {
        for (int i = 0; i < LinesCount; i++)
        {
            for (int j = 0; j < ColomnsCount; j++)
            {
                if (j != colomn)
                {
                    Cells[i][j].Collider.enabled = false;
                }
            }
        }
    }

    /// <summary>
    /// Финиш уровня
    /// </summary>
    public IEnumerator FinishLevel()
    {
        // Disabling the component stops Update, so no new stroke ends, hint cancels or background
        // toggles are handled. Coroutines already started on this component, including this one,
        // keep running.
        isFinish = true;
        this.enabled = false;
        GameplayAnimationController.Instance.LevelCompleteAnimation();
        for (int i = 0; i < LinesCount; i++)
        {
            for (int j = 0; j < ColomnsCount; j++)
            {
                Cells[i][j].Finish();
            }
        }
        // The clue numbers, GUI, panels, borders, mode switch and owl object are hidden, so the
        // cells stand alone on the dark backdrop.
        for (int i = 0; i < ColorsNumbersLeft.Count; i++)
        {
            ColorsNumbersLeft[i].DisableNumbers();
        }
        for (int i = 0; i < ColorsNumbersUp.Count; i++)
        {
            ColorsNumbersUp[i].DisableNumbers();
        }
        GuiPanelObject.SetActive(false);
        NumbersPanelsParent.SetActive(false);
        BlackPanel.gameObject.SetActive(false);
        BordersParent.SetActive(false);
        ModeChangerObject.SetActive(false);
        OwlGameplayObject.SetActive(false);
        DarkGridBack.SetActive(true);
        AudioController.PlaySound(AudioKey.LevelComplete);
        // WaitForSeconds uses scaled time, unlike the real-time wait in DrawingStack. After it,
        // the move, scale and window coroutines run side by side.
        yield return new WaitForSeconds(1);
        StartCoroutine(MoveToFinish());
        StartCoroutine(ScaleToFinish());
        StartCoroutine(ShowFinishWindow(Profile.CurrentWorld, Profile.CurrentLevel));
        // Coins and the level result are saved right after those coroutines start, without waiting
        // for the finish window. Stars come from MistakesCount: 0 gives 3, 1 gives 2, and anything
        // higher gives 1.
        Profile.Coins += CoinsOnLevel;
        Profile.Save("parameters");
        Profile.SaveLevel(Profile.CurrentWorld, Profile.CurrentLevel, true, (MistakesCount <= 0) ? 3 : (MistakesCount <= 1) ? 2 : (MistakesCount <= 2) ? 1 : 1);
        Profile.OpenNextLevel();
    }

    /// <summary>
    /// Двигает сетку
    /// </summary>
    IEnumerator MoveToFinish()
    {
        // The step per frame is one hundredth of the starting x-y distance, so the move takes 100
        // frames whatever the distance; a grid 200 units away moves 2 units a frame.
        // Vector3.MoveTowards lands exactly on the target, which ends the loop.
        float distance = (float)System.Math.Sqrt(System.Math.Pow(FinishPosition.x - GridMainObject.transform.localPosition.x, 2) + System.Math.Pow(FinishPosition.y - GridMainObject.transform.localPosition.y, 2));
        float speed = distance / 100f;
        while (GridMainObject.transform.localPosition != FinishPosition)
        {
            GridMainObject.transform.localPosition = Vector3.MoveTowards(GridMainObject.transform.localPosition, FinishPosition, speed);
            yield return null;
        }
    }

    /// <summary>
    /// Скейлит сетку
    /// </summary>
    IEnumerator ScaleToFinish()
    {
        // The step is the x-y scale distance divided by 82, computed once at the start.
        // MoveTowards works on all three axes and lands exactly on FinishSize, which ends the
        // loop.
        float distance = (float)System.Math.Sqrt(System.Math.Pow(FinishSize.x - GridMainObject.transform.localScale.x, 2) + System.Math.Pow(FinishSize.y - GridMainObject.transform.localScale.y, 2));
        float speed = distance / 82f;
        while (GridMainObject.transform.localScale != FinishSize)
        {
            GridMainObject.transform.localScale = Vector3.MoveTowards(GridMainObject.transform.localScale, FinishSize, speed);
            yield return null;
        }
    }

    /// <summary>
    /// Показывает финиш окно
    /// </summary>
    IEnumerator ShowFinishWindow(int world, int level)
    {
        // The wait ends only when both the position and the scale have reached their targets.
        while (GridMainObject.transform.localPosition != FinishPosition || GridMainObject.transform.localScale != FinishSize)
        {
            yield return null;
        }
        // Only then is the dark backdrop removed and the finish window shown with the mistake
        // count, the coins earned on the level, the world and the level.
        DarkGridBack.SetActive(false);
        Finish.Show(MistakesCount, CoinsOnLevel, world, level);
    }
    #endregion
}
