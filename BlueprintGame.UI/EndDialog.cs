using BlueprintGame.UI._base;

namespace BlueprintGame.UI
{
    /// <summary>
    /// Registered in GameController only; has no content of its own.
    /// </summary>
    public class EndDialog : BaseScreen
    {
    }
}
