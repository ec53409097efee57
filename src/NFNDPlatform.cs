/// <summary>
/// One row of the level data: the platform kind (SPACE, CANDY, GOLD, MOVE, FENCE, PROPS) and the
/// skill code it carries. DataLoad fills it and GameManager builds the platform from it.
/// </summary>
public class NFNDPlatform
{
    public string platformType;
    public string skillType;
}
