/*
 * A palette button that selects its color and re-blocks the grid to match. EnableColor writes
 * CurrentColor on GameplayController, shows only the number groups of that color, restores each
 * cell's blocks for the new color, blocks every whole row or column that lacks it, then calls
 * CheckNumbers; Update keeps the active marker in step every frame.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ColorButton : MonoBehaviour
{
	[SerializeField]
	private Button currentButton;

	[SerializeField]
	private Image colorImage;

	[SerializeField]
	private GameObject activeImage;

	[SerializeField]
	private GameObject doneImage;

	[SerializeField]
	private GameObject lockImage;

	[SerializeField]
	private bool isDone;

	public Button CurrentButton
	{
		get{ return currentButton; }
		set{ currentButton = value; }
	}

	public Image ColorImage
	{
		get { return colorImage; }
		set { colorImage = value; }
	}

	private GameObject ActiveImage
	{
		get { return activeImage; }
		set { activeImage = value; }
	}

	public GameObject DoneImage
	{
		get{ return doneImage; }
		set{ doneImage = value; }
	}

	public GameObject LockImage
	{
		get { return lockImage; }
		set { lockImage = value; }
	}

	/// <summary>
	/// Setting IsDone also shows or hides the done marker; writing the field alone leaves the
	/// marker stale.
	/// </summary>
	public bool IsDone
	{
		get{ return isDone; }
		set
		{
			isDone = value;
			doneImage.SetActive(isDone);
		}
	}

	/// <summary>
	/// The button's color is whatever its image is tinted, and that value is compared directly with
	/// CurrentColor and with cell colors.
	/// </summary>
	public Color MyColor
	{
		get{ return colorImage.color; }
		set{ colorImage.color = value; }
	}

	void Update()
	{
		activeImage.SetActive(GameplayController.Instance.CurrentColor == MyColor && !IsDone);
	}

	public void ActivateColor()
	{
		CurrentButton.enabled = true;
		LockImage.SetActive(false);
	}

	public void EnableColor()
	{
		// A finished color cannot be selected again.
		if(isDone)
		{
			return;
		}

		GameplayController.Instance.CurrentColor = MyColor;

		for(int i = 0; i < GameplayController.Instance.ColorsNumbersLeft.Count; i++)
		{
			if(GameplayController.Instance.ColorsNumbersLeft[i].MyColor != MyColor)
			{
				GameplayController.Instance.ColorsNumbersLeft[i].DisableNumbers();
			}
			else
			{
				GameplayController.Instance.ColorsNumbersLeft[i].EnableNumbers();
			}
		}

		for(int i = 0; i < GameplayController.Instance.ColorsNumbersUp.Count; i++)
		{
			if(GameplayController.Instance.ColorsNumbersUp[i].MyColor != MyColor)
			{
				GameplayController.Instance.ColorsNumbersUp[i].DisableNumbers();
			}
			else
			{
				GameplayController.Instance.ColorsNumbersUp[i].EnableNumbers();
			}
		}

		// Order matters: DisableBlockCell first lifts blocks left by the previous color, then
		// CheckColorBlock re-blocks cells recorded in WasBlocked for this color.
		for(int i = 0; i < GameplayController.Instance.LinesCount; i++)
		{
			for(int j = 0; j < GameplayController.Instance.ColomnsCount; j++)
			{
				GameplayController.Instance.Cells[i][j].DisableBlockCell();
				GameplayController.Instance.Cells[i][j].CheckColorBlock();
			}
		}

		// A row with no cell of this color has nothing to paint, so all its cells are cleaned and
		// blocked; on a grid 5 cells wide with no red in row 2, choosing red blocks all 5 of that
		// row's cells.
		for(int i = 0; i < GameplayController.Instance.LinesCount; i++)
		{
			int counter = 0;
			for(int j = 0; j < GameplayController.Instance.ColomnsCount; j++)
			{
				if(GameplayController.Instance.Cells[i][j].MyColor == MyColor)
				{
					counter++;
				}
			}

			if(counter == 0)
			{
				for(int j = 0; j < GameplayController.Instance.ColomnsCount; j++)
				{
					GameplayController.Instance.Cells[i][j].CleanCell(false);
					GameplayController.Instance.Cells[i][j].EnableBlockCell();
				}
			}
		}

		// The same rule applies to columns; the indices swap to Cells[j][i] because the outer loop
		// now runs over columns.
		for(int i = 0; i < GameplayController.Instance.ColomnsCount; i++)
		{
			int counter = 0;
			for(int j = 0; j < GameplayController.Instance.LinesCount; j++)
			{
				if(GameplayController.Instance.Cells[j][i].MyColor == MyColor)
				{
					counter++;
				}
			}

			if(counter == 0)
			{
				for(int j = 0; j < GameplayController.Instance.LinesCount; j++)
				{
					GameplayController.Instance.Cells[j][i].CleanCell(false);
					GameplayController.Instance.Cells[j][i].EnableBlockCell();
				}
			}
		}

		GameplayController.Instance.CheckNumbers();
	}

	public void PlaySound()
	{
		AudioController.PlaySound(AudioKey.Hit);
	}
}
