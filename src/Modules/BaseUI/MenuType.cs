namespace Modules.BaseUI
{
    /// <summary>
    /// None means no menu is open.
    /// </summary>
    public enum MenuType
    {
        None = 0,
        MainMenu = 1,
        Pause = 2,
        GameEnd = 3
    }
}
