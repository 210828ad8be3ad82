namespace Remotely.Desktop.XPlat.Controls
{
    public enum MessageBoxType
    {
        OK,
        YesNo
    }
}
