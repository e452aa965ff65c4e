/// <summary>
/// Names four character kinds, valued 0 to 3 in declaration order.
/// </summary>
public enum CharacterType
{
    mermaid, octopus, shark, stingary
}
