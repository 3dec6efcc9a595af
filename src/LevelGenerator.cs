/// <summary>
/// Base of the level map generators: a map of levelWidth by levelHeight cells, true where a block
/// stands.
/// </summary>
public abstract class LevelGenerator
{
	public abstract bool[,] GetLevelMap(int levelWidth, int levelHeight);
}
