/*
 * Plain data holder with two settable string properties, both initially null.
 */
namespace Remotely.Shared.Models
{
    public class RunningProcess
    {
        public string ID { get; set; }
        public string Name { get; set; }
    }
}
