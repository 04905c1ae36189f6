// Stand-in for the vendor's licence server, which cannot be reached here. It refuses every check
// and every activation, so the program always stays in its trial state.
namespace Licensing
{
    public static class LicenseServer
    {
        public const string Refusal = "The licence server refused the request: no licence is active for this copy.";

        /// <summary>Asks whether the given key is an active licence: always no.</summary>
        public static bool Check(string key)
        {
            return false;
        }

        /// <summary>Sends a key for activation: always refused, with the server's message.</summary>
        public static bool Activate(string key, out string message)
        {
            message = Refusal;
            return false;
        }
    }
}
