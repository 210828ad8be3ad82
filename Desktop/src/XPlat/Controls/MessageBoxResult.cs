namespace Remotely.Desktop.XPlat.Controls
{
    /// <summary>
    /// None when the box is closed with no button pressed.
    /// </summary>
    public enum MessageBoxResult
    {
        None,
        OK,
        Yes,
        No
    }
}
