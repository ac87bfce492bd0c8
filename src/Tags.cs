/// <summary>
/// Tag strings compared against GameObject tags in trigger and lookup code.
/// </summary>
public static class Tags 
{
    public const string Enemy = "Enemy";
    public const string Player = "Player";
    public const string Pickup = "Pickup";
}
