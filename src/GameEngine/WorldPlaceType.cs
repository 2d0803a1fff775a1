namespace Game.GameEngine
{
    /// <summary>
    /// World places; None at zero covers unassigned fields.
    /// </summary>
    public enum WorldPlaceType
    {
        None = 0,
        Fishing = 1,
        Cannon = 2,
        Farmer = 3,
        Seller = 4,
        Blacksmith = 5,
        Bear = 6
    }
}
