using System;
using UnityEngine;

public class PerlinGenerator : LevelGenerator 
{
	public override bool[,] GetLevelMap(int levelWidth, int levelHeight)
	{
		bool[,] map = new bool[levelWidth, levelHeight];

		// we'll use a unique Perlin offset for each level, to ensure they don't all look
		// the same
		float yOffset = UnityEngine.Random.value;
		
		// go column-by-column, and calculate what height each column is at
		for (int x = 0; x < levelWidth; x++)
		{
			// calculate this column's normalised height (0-1)
			float columnHeight = Mathf.PerlinNoise((float)x / levelHeight, yOffset);
			
			// convert the normalised height to the row where this column's blocks start
			int blocksHeight = Math.Max((int)((columnHeight * levelHeight) - 2) + 1, 0);
			
			// place blocks in this column
			for (int y = blocksHeight; y < levelHeight; y++)
			{
				map[x, y] = true;
			}
		}
		
		return map;
	}
}
