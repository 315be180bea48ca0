/// <summary>
/// The player's own record; GameManager holds one and nothing reads it yet.
/// </summary>
public class Player {
}
