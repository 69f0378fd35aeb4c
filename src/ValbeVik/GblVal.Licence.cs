/*
 * The start-up and licence members of GblVal that VVSUIClass uses: the splash window (its thread
 * is GblVal.sliderThread) and the subscription refresh that follows a changed licence term.
 */
namespace ValbeVik
{
    public static partial class GblVal
    {
        /// <summary>The splash window RunUI shows while the licence is checked.</summary>
        public static frmSlider slider;

        /// <summary>
        /// Asks the licence service for the serial key's subscriptions and their version and
        /// writes both to Log.txt. Nothing is stored: an error only gives empty answers.
        /// </summary>
        public static void updateSubscriptions(string serialkey)
        {
            GetLicenseBL service = new GetLicenseBL();
            AppendLog("subscriptions " + service.getSubscriptions(serialkey) + " version " + service.getSubscriptionsVersion(serialkey));
        }
    }
}
