/*
 * A plain data holder for one level. It stores the level number, the grid rows and columns, five
 * colour values, three prop counts and five character counts. It has no behaviour beyond its
 * constructors.
 */
using UnityEngine;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;

public class LevelData
{
    public int level;
    public int rows;
    public int cols;
    public int color1;
    public int color2;
    public int color3;
    public int color4;
    public int color5;
    public int ninePropCount;
    public int rowPropCount;
    public int colPropCount;
    public int squirrelCount;
    public int boyCount;
    public int dragonCount;
    public int pandaCount;
    public int girlCount;

    /// <summary>
    /// Leaves every field at zero, so fields can be set one at a time afterwards.
    /// </summary>
    public LevelData()
	{
	}
	
    /// <summary>
    /// Copies each argument into the field of the same name. Callers must pass the arguments in
    /// this exact order, because all sixteen are int and a swapped pair would still compile.
    /// </summary>
    public LevelData (int level, int rows, int cols,
        int color1, int color2, int color3, int color4, int color5,
		int ninePropCount, int rowPropCount, int colPropCount,
			int squirrelCount, int boyCount, int dragonCount, int pandaCount, int girlCount)
    {
        this.level = level;
        this.rows = rows;
        this.cols = cols;
        this.color1 = color1;
        this.color2 = color2;
        this.color3 = color3;
        this.color4 = color4;
        this.color5 = color5;
		this.ninePropCount = ninePropCount;
		this.rowPropCount = rowPropCount;
		this.colPropCount = colPropCount;
		this.squirrelCount = squirrelCount;
		this.boyCount = boyCount;
		this.dragonCount = dragonCount;
		this.pandaCount = pandaCount;
		this.girlCount = girlCount;
    }
}
