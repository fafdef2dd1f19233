// Stand-in for the Wind ad SDK (Wind.Advertisements): an error reported to an ad listener, an
// error code and its message. This stand-in never fails, so only the SDK's Bid* wrappers make one.
namespace Wind.Advertisements
{
    public sealed class Error
    {
        private readonly int errorCode;
        private readonly string message;

        public Error(int errorCode, string message)
        {
            this.errorCode = errorCode;
            this.message = message;
        }
    }
}
