// Stand-in for Facebook.Unity.Constants.
namespace Facebook.Unity
{
    public static class Constants
    {
        /// <summary>True: the host stands in for a phone.</summary>
        public static bool IsMobile
        {
            get { return true; }
        }
    }
}
