namespace Shared
{
    /// <summary>
    /// The three buttons of the message box, in the order of their indexes.
    /// </summary>
    public enum Buttons { Exit, Yes, No }

    /// <summary>
    /// What the message box is drawn for; only the pause panel is shown.
    /// </summary>
    public enum massageState { Pause }
}
