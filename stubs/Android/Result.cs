// Stand-in for SA.Common.Models.Result of the Android native plug-in (not served by any registry):
// the outcome of a native call, success flag and message.
namespace SA.Common.Models
{
    public class Result
    {
        public Result(bool succeeded, string message)
        {
            IsSucceeded = succeeded;
            Message = message;
        }

        public bool IsSucceeded { get; private set; }

        public string Message { get; private set; }
    }
}
