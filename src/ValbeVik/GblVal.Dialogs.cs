using System.Threading;

namespace ValbeVik
{
    public static partial class GblVal
    {
        /// <summary>The wait window shown while a project or the drawing list loads.</summary>
        public static frmSliderN sliderN;
        /// <summary>The thread whose message loop runs the wait window.</summary>
        public static Thread sliderThread;
    }
}
