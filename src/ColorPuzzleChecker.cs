/*
 * When the parent ColorBallsListener raises FinishedPuzzle, checks whether its two balls hold the
 * pair of colors that mixes to each flagged color, in either order. Red and blue make purple, blue
 * and yellow make green, and red and yellow make orange. Each match adds one to
 * ColorBallsListener.finished.
 */
using UnityEngine;

public class ColorPuzzleChecker : MonoBehaviour 
{
	public bool purple;
	public bool green;
	public bool orange;
	public ColorBallBehaviour colorBallOne;
	public ColorBallBehaviour colorBallTwo;

	private Color red;
	private Color blue;
	private Color yellow;

	// Use this for initialization
	void Start () 
	{
		GetComponentInParent<ColorBallsListener>().FinishedPuzzle += Check;
		red = new Color(1,0,0,1);
		blue = new Color(0,0,1,1);
		yellow = new Color(1,1,0,1);
	}
	
	void Check() 
	{
		if(purple)
		{
			// paintedColor comes from the pressed switch's color, so the switches must carry these
			// values for a match.
			if(colorBallOne.paintedColor == red && colorBallTwo.paintedColor == blue ||
			   colorBallOne.paintedColor == blue && colorBallTwo.paintedColor == red)
			{
				ColorBallsListener.finished++;
			}
		}

		if(green)
		{
			if(colorBallOne.paintedColor == blue && colorBallTwo.paintedColor == yellow ||
			   colorBallOne.paintedColor == yellow && colorBallTwo.paintedColor == blue)
			{
				ColorBallsListener.finished++;
			}
		}

		if(orange)
		{
			if(colorBallOne.paintedColor == red && colorBallTwo.paintedColor == yellow ||
			   colorBallOne.paintedColor == yellow && colorBallTwo.paintedColor == red)
			{
				ColorBallsListener.finished++;
			}
		}
	}
}
