/*
 * Keeps one grid cell's state (its target color and its painted, blocked, ready and per-color
 * blocked flags) and turns mouse input into requests on the shared GameplayController. Clicks and
 * drags only queue the cell with AddToPaintStack. PaintCell and CrossoutCell, called from outside,
 * compare the cell's color with the selected CurrentColor, count mistakes or progress, and call
 * CheckGrid. ColorButton calls DisableBlockCell, CheckColorBlock, CleanCell and EnableBlockCell
 * when the selected color changes, while Decide, Hint, Pass and Finish reveal or lock cells.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class Cell : MonoBehaviour
{	
	[SerializeField]
	private Collider2D collider;

	[SerializeField]
	private GameObject colorObject;

	[SerializeField]
	private SpriteRenderer colorImage;

	[SerializeField]
	private GameObject mistakeObject;

	[SerializeField]
	private GameObject selectShadow;

	[SerializeField]
	private GameObject mouseEnterShadow;

	[SerializeField]
	private GameObject blockObject;

	[SerializeField]
	private TextMeshPro myNumber;

	[SerializeField]
	private Vector2 index;

	[SerializeField]
	private bool isPainted;

	[SerializeField]
	private Color myColor = new Color(255f, 255f, 255f);

	[HideInInspector]
	private bool isDrawing;

	[HideInInspector]
	private bool isBlock;

	[HideInInspector]
	private bool isReady;	

	/// <summary>
	/// Records, for each palette color, whether the cell was blocked while that color was selected;
	/// Initialize fills the keys and CheckColorBlock reads them.
	/// </summary>
	[HideInInspector]
	private Dictionary<Color, bool> wasBlocked = new Dictionary<Color, bool>();

	public Collider2D Collider
	{
		get{ return collider; }
		set{ collider = value; }
	}

	public GameObject ColorObject
	{
		get{ return colorObject; }
		set{ colorObject = value; }
	}

	public SpriteRenderer ColorImage
	{
		get{ return colorImage; }
		set{ colorImage = value; }
	}

	public GameObject MistakeObject
	{
		get{ return mistakeObject; }
		set{ mistakeObject = value; }
	}

	public GameObject SelectShadow
	{
		get{ return selectShadow; }
		set{ selectShadow = value; }
	}

	public GameObject MouseEnterShadow
	{
		get{ return mouseEnterShadow; }
		set{ mouseEnterShadow = value; }
	}

	public GameObject BlockObject
	{
		get{ return blockObject; }
		set{ blockObject = value; }
	}

	public TextMeshPro MyNumber
	{
		get{ return myNumber; }
		set{ myNumber = value; }
	}

	public Vector2 Index
	{
		get{ return index; }
		set{ index = value; }
	}

	public bool IsPainted
	{
		get{ return isPainted; }
		set{ isPainted = value; }
	}

	public Color MyColor
	{
		get{ return myColor; }
		set{ myColor = value; }
	}

	public bool IsDrawing
	{
		get{ return isDrawing; }
		set{ isDrawing = value; }
	}

	/// <summary>
	/// A cell counts as done once its shown color equals its target color, whatever path set it.
	/// </summary>
	[HideInInspector]
	private bool isDone
	{
		get{ return ColorImage.color == MyColor; }
	}
	
    public bool IsDone
	{
		get{ return isDone; }
	}

	public bool IsBlock
	{
		get{ return isBlock; }
		set{ isBlock = value; }
	}

	public Dictionary<Color, bool> WasBlocked
	{
		get{ return wasBlocked;}
		set{ wasBlocked = value; }
	}

	public bool IsReady
	{
		get{ return isReady; }
		set{ isReady = value; }
	}

	/// <summary>
	/// Dictionary.Add throws on a repeated key, so the list must hold distinct colors and
	/// Initialize must run only once per cell.
	/// </summary>
	public void Initialize(List<Color> colors)
	{
		for(int i = 0; i < colors.Count; i++)
		{
			WasBlocked.Add(colors[i], false);
		}
	}

	void OnMouseDown()
	{
		
	}

	void OnMouseOver()
	{
		if(Game.AnyWindowActive)
		{
			return;
		}

		if(IsBlock)
		{
			return;
		}

		// GetMouseButtonDown is true only in the frame the button goes down, so holding a button
		// over the cell does nothing further here; dragging is handled in OnMouseEnter.
		if(!Input.GetMouseButtonDown(0) && !Input.GetMouseButtonDown(1))
		{
			return;
		}

        if (GameplayController.Instance.DrawingCoroutineActive)
        {
            return;
        }

		if(!GameplayController.Instance.CrossMode)
		{
			// While the stroke type is Paint a right press is ignored, and while it is Cross any
			// left press is ignored, because GetMouseButton is also true in the press frame.
			if(GameplayController.Instance.CurrentDrawingType == DrawingType.Paint)
			{
				if(Input.GetMouseButtonDown(1))
				{
					return;
				}
			}
			else if(GameplayController.Instance.CurrentDrawingType == DrawingType.Cross)
			{
				if(Input.GetMouseButton(0))
				{
					return;
				}
			}

			// Left starts a paint stroke and right starts a cross stroke; CurrentIndex anchors the
			// stroke to this cell's row and column.
			if(Input.GetMouseButtonDown(0))
			{
				GameplayController.Instance.CurrentDrawingType = DrawingType.Paint;
				GameplayController.Instance.CurrentIndex = Index;
				GameplayController.Instance.AddToPaintStack(this);
			}
			else if(Input.GetMouseButtonDown(1))
			{
				GameplayController.Instance.CurrentDrawingType = DrawingType.Cross;
				GameplayController.Instance.CurrentIndex = Index;
				GameplayController.Instance.AddToPaintStack(this);
			}
		}
		else
		{
			// In cross mode the left button crosses out instead of painting, and a held right
			// button during a Cross stroke blocks the press.
			if(GameplayController.Instance.CurrentDrawingType == DrawingType.Cross)
			{
				if(Input.GetMouseButton(1))
				{
					return;
				}
			}

			if(Input.GetMouseButtonDown(0))
			{
				GameplayController.Instance.CurrentDrawingType = DrawingType.Cross;
				GameplayController.Instance.CurrentIndex = Index;
				GameplayController.Instance.AddToPaintStack(this);
			}
		}
	}

	void OnMouseUp()
	{
		
	}

	void OnMouseEnter()
	{
		if(Game.AnyWindowActive)
		{
			return;
		}

		EnableMouseEnterShadow();

		if(GameplayController.Instance.UseHint)
		{
			GameplayController.Instance.SelectActiveHintsCells(this);
		}

		GameplayController.Instance.SelectLines((int)Index.x, (int)Index.y);

		if(GameplayController.Instance.Drawing && !GameplayController.Instance.DrawingCoroutineActive)
		{
			// Dragging only adds cells that share the anchor's row or column: anchored at (2,3),
			// entering (2,7) is queued and (4,5) is not.
			if(Index.x == GameplayController.Instance.CurrentIndex.x || Index.y == GameplayController.Instance.CurrentIndex.y)
			{
				GameplayController.Instance.AddToPaintStack(this);
			}
		}
	}

	void OnMouseExit()
	{
		if(Game.AnyWindowActive)
		{
			return;
		}

		DisableMouseEnterShadow();

		if(GameplayController.Instance.UseHint)
		{
			GameplayController.Instance.DeselectActiveHintsCells(this);
		}

		GameplayController.Instance.DeselectLines();
	}

	public void SetNumber(int value, Color color)
	{
		MyNumber.gameObject.SetActive(true);
		MyNumber.text = value.ToString();
		MyNumber.color = color;
	}

	/// <summary>
	/// A blocked cell, or a cell already showing its own non-NormalColor color, only loses its
	/// number. If the cell's color differs from CurrentColor, it is a mistake outside the tutorial:
	/// the cell is blocked and WasBlocked remembers the color, so reselecting that color blocks the
	/// cell again. Otherwise the first painted cell of a stroke becomes the anchor, and only cells
	/// on its row or column are colored and counted done.
	/// </summary>
	public void PaintCell()
	{
		if(IsBlock)
		{
			MyNumber.gameObject.SetActive(false);
		    MyNumber.text = string.Empty;
		}
		else
		{
			if(IsDone && MyColor != GameplayController.Instance.NormalColor)
		    {
		    	MyNumber.gameObject.SetActive(false);
		    	MyNumber.text = string.Empty;
		    	return;
		    }

			MyNumber.gameObject.SetActive(false);
			MyNumber.text = string.Empty;

			if(MyColor != GameplayController.Instance.CurrentColor)
			{
				// During the tutorial a wrong paint returns with no mistake counted and no block
				// set.
				if(TutorialController.Instance.TutorialIsActive())
				{
					return;
				}

				GameplayController.Instance.AddMistake();
				MistakeObject.SetActive(true);
				MyNumber.gameObject.SetActive(false);
			    MyNumber.text = string.Empty;
				IsPainted = false;
				IsBlock = true;
				// The indexer setter adds the key if it is missing, unlike the getter that
				// CheckColorBlock uses.
				WasBlocked[GameplayController.Instance.CurrentColor] = true;
				return;
			}

		    if(!GameplayController.Instance.Drawing)
		    {
		    	GameplayController.Instance.CurrentIndex = Index;
		    	GameplayController.Instance.Drawing = true;
		    }

		    if(Index.x == GameplayController.Instance.CurrentIndex.x || Index.y == GameplayController.Instance.CurrentIndex.y)
		    {
				BlockObject.SetActive(false);
				ColorImage.gameObject.SetActive(true);
				ColorImage.color = GameplayController.Instance.CurrentColor;
				IsReady = true;
				IsPainted = true;
				GameplayController.Instance.IncreaseCellsDone(this);
			}

			// CheckGrid runs even when the cell lies off the anchor's line and nothing changed.
			GameplayController.Instance.CheckGrid();
		}
	}

	/// <summary>
	/// Crossing out a cell whose color is CurrentColor counts a mistake outside the tutorial and
	/// shows the cell painted instead. Any other open cell is blocked with NormalColor, recorded in
	/// WasBlocked for CurrentColor, and counted done.
	/// </summary>
	public void CrossoutCell()
	{
		if(IsBlock)
		{
			MyNumber.gameObject.SetActive(false);
		    MyNumber.text = string.Empty;
		}
		else
		{
			if(IsDone && MyColor != GameplayController.Instance.NormalColor)
		    {
		    	MyNumber.gameObject.SetActive(false);
		    	MyNumber.text = string.Empty;
		    	return;
		    }
			
			MyNumber.gameObject.SetActive(false);
		    MyNumber.text = string.Empty;

		    if(MyColor == GameplayController.Instance.CurrentColor)
		    {
		    	if(TutorialController.Instance.TutorialIsActive())
				{
					return;
				}

		    	GameplayController.Instance.AddMistake();
			    BlockObject.SetActive(false);
			    ColorObject.SetActive(true);
				ColorImage.color = GameplayController.Instance.CurrentColor;
				IsReady = true;
				IsPainted = true;
				GameplayController.Instance.CheckGrid();
		    	return;
		    }

		    BlockObject.SetActive(true);
		    ColorObject.SetActive(false);
		    ColorImage.color = GameplayController.Instance.NormalColor;
		    IsPainted = false;
		    IsBlock = true;
		    WasBlocked[GameplayController.Instance.CurrentColor] = true;
		    GameplayController.Instance.IncreaseCellsDone(this);
			GameplayController.Instance.CheckGrid();
		}
	}

	/// <summary>
	/// With enableMistacke false, the mistake marker is hidden as well. A done cell with a
	/// non-NormalColor color keeps its color; other cells lose the shown color, and the block is
	/// lifted only for cells whose color is CurrentColor.
	/// </summary>
	public void CleanCell(bool enableMistacke)
	{
		if(IsDone && MyColor != GameplayController.Instance.NormalColor)
	    {
	    	MyNumber.gameObject.SetActive(false);
	    	MyNumber.text = string.Empty;
	    	if(!enableMistacke)
			{
				MistakeObject.SetActive(false);
			}
			IsDrawing = false;
	    	return;
	    }

	    MyNumber.gameObject.SetActive(false);
	    MyNumber.text = string.Empty;

	    if(!enableMistacke)
		{
			MistakeObject.SetActive(false);
		}
	    
		IsDrawing = false;

		ColorImage.gameObject.SetActive(false);

        if(MyColor == GameplayController.Instance.CurrentColor)
        {
            BlockObject.SetActive(false);
        }		
	}

	public void EnableSelectShadow()
	{
		SelectShadow.SetActive(true);
	}

	public void DisableSelectShadow()
	{
		SelectShadow.SetActive(false);
	}

	public void EnableMouseEnterShadow()
	{
		MouseEnterShadow.SetActive(true);
	}

	public void DisableMouseEnterShadow()
	{
		MouseEnterShadow.SetActive(false);
	}

	public void EnableBlockCell()
	{
		if(IsDone && MyColor != GameplayController.Instance.NormalColor)
	    {
	    	return;
	    }

	    MyNumber.gameObject.SetActive(false);
	    MyNumber.text = string.Empty;

		BlockObject.SetActive(true);
		IsPainted = false;
		IsBlock = true;
	}

	/// <summary>
	/// A ready cell keeps its block unless its color is the current one; any other cell is
	/// unblocked and its mistake marker hidden.
	/// </summary>
	public void DisableBlockCell()
	{
		if(IsReady)
		{
			if(MyColor != GameplayController.Instance.CurrentColor)
			{
				return;
			}
		}

		MyNumber.gameObject.SetActive(false);
		MyNumber.text = string.Empty;
		MistakeObject.SetActive(false);
		BlockObject.SetActive(false);
		IsPainted = false;		
		IsBlock = false;
	}

	/// <summary>
	/// If CurrentColor was not among the colors given to Initialize, the getter throws
	/// KeyNotFoundException, which the empty catch swallows, leaving the cell unchanged.
	/// </summary>
	public void CheckColorBlock()
	{
		try
		{
			if(WasBlocked[GameplayController.Instance.CurrentColor])
			{
				EnableBlockCell();
			}
		}
		catch{}		
	}

	/// <summary>
	/// Shows the solution for this cell: NormalColor cells get the block and others their own
	/// color; unlike Pass, it neither counts the cell done nor changes IsPainted or IsBlock.
	/// </summary>
	public void Decide()
	{
		if(MyColor == GameplayController.Instance.NormalColor)
		{
			blockObject.SetActive(true);
			colorImage.color = GameplayController.Instance.NormalColor;
			isReady = true;
		}
		else
		{
			blockObject.SetActive(false);
			colorImage.gameObject.SetActive(true);
			colorImage.color = MyColor;
			isReady = true;
		}

		GameplayController.Instance.CheckGrid();
	}

	/// <summary>
	/// Picks the action that cannot be a mistake: PaintCell when the cell's color is CurrentColor
	/// and CrossoutCell otherwise, so neither mistake branch is reached.
	/// </summary>
	public void Hint()
	{
		if(MyColor == GameplayController.Instance.CurrentColor)
		{
			PaintCell();
		}
		else
		{
			CrossoutCell();
		}
	}

	/// <summary>
	/// Sets the cell to its solved state and counts it done through IncreaseCellsDone, without
	/// calling CheckGrid.
	/// </summary>
	public void Pass()
	{
		if(MyColor != GameplayController.Instance.NormalColor)
		{
			BlockObject.SetActive(false);
			ColorImage.gameObject.SetActive(true);
			ColorImage.color = MyColor;
			IsReady = true;
			IsPainted = true;
			GameplayController.Instance.IncreaseCellsDone(this);
		}
		else
		{
			BlockObject.SetActive(true);
		    ColorObject.SetActive(false);
		    ColorImage.color = GameplayController.Instance.NormalColor;
		    IsPainted = false;
		    IsBlock = true;
		    GameplayController.Instance.IncreaseCellsDone(this);
		}
	}

	public void Finish()
	{
		// Disabling the collider stops all OnMouse callbacks, since Unity sends them only to
		// objects with a collider.
		Collider.enabled = false;
		blockObject.SetActive(false);		
		isPainted = false;		
		isBlock = true;

		// Cells of NormalColor are hidden entirely, leaving only colored cells visible.
		if(MyColor == GameplayController.Instance.NormalColor)
		{
			gameObject.SetActive(false);
		}
	}
}
