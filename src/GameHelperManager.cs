public class GameHelperManager
{
    /// <summary>
    /// The tutorial steps whose done flag PlayerDataManager keeps.
    /// </summary>
    public enum HelpState
    {
        Start
    }
}
