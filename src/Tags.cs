public static class Tags 
{
    public const string Eenemy = "Enemy";
    public const string Player = "Player";
    public const string Pickup = "Pickup";
}
