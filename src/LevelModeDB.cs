/*
 * Level-mode progress records: each BigLevel holds six SmallLevel slots and is saved by XmlManager
 * as one XML file per big level.
 */
using UnityEngine;

public class BigLevel
{
	public int bigLevel;

	public SmallLevel firstLevel = new SmallLevel();

	public SmallLevel secondLevel = new SmallLevel();

	public SmallLevel thirdLevel = new SmallLevel();

	public SmallLevel fourthLevel = new SmallLevel();

	public SmallLevel fivethLevel = new SmallLevel();

	public SmallLevel sixthLevel = new SmallLevel();

    /// <summary>
    /// smallLevel 1 to 6 picks the slot that receives smallLevelObj; any other value stores nothing
    /// and leaves all six slots as fresh empty SmallLevel objects.
    /// </summary>
    public BigLevel(int bigLevel, int smallLevel, SmallLevel smallLevelObj)
    {

        this.bigLevel = bigLevel;

        switch (smallLevel)
        {

            case 1:
                this.firstLevel = smallLevelObj;
                break;

            case 2:
                this.secondLevel = smallLevelObj;
                break;

            case 3:
                this.thirdLevel = smallLevelObj;
                break;

            case 4:
                this.fourthLevel = smallLevelObj;
                break;

            case 5:
                this.fivethLevel = smallLevelObj;
                break;

            case 6:
                this.sixthLevel = smallLevelObj;
                break;

        }

    }


	/// <summary>
	/// Used by XmlSerializer when reading a saved file.
	/// </summary>
	public BigLevel() { }
}


public class SmallLevel
{

	public int smallLevel;

	public int starCount;

	public int score;

    public SmallLevel() { }


    public SmallLevel(int smallLevel, int starCount, int score)
	{

        this.smallLevel = smallLevel;

        // Fields start at 0, so these checks keep only positive values; e.g. starCount -1 stores 0
        // while 3 stores 3.
        if (starCount > this.starCount)
        {

            this.starCount = starCount;
        }

        if (score > this.score)
        {

            this.score = score;
        }


	}
}
