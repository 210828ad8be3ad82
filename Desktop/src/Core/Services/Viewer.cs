namespace Remotely.Desktop.Core.Services
{
    public class Viewer
    {
        public string ViewerID { get; set; }
        public string Name { get; set; }
        public bool HasControl { get; set; }
    }
}
