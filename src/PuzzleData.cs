/// <summary>
/// A level's data, saved with FileIO.
/// </summary>
public class PuzzleData
{
    public IntVector2 gridSize;
}
