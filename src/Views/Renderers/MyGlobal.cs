using Xamarin.Forms;

namespace drarolix.Views.Renderers
{
    public enum PlatformType
    {
        Android,
        iOS
    }

    public enum PlatformRetType
    {
        Img_Left_Margin,
        Img_Top_Margin,
        Img_Right_Margin,
        Img_Bottom_Margin
    }

    /// <summary>
    /// Design values the pages place their own images with.
    /// </summary>
    public static class MyGlobal
    {
        /// <summary>
        /// The margin, in design pixels, that an image needs on the given platform: on iOS it keeps
        /// clear of the status bar (20 above) and the screen edge (10 left). On any other device
        /// than the one named the margin is 0.
        /// </summary>
        public static double GetPlatformValue(string unit, PlatformType platform, PlatformRetType retType)
        {
            if (platform.ToString() != Device.RuntimePlatform)
            {
                return 0;
            }
            return retType == PlatformRetType.Img_Top_Margin ? 20 : retType == PlatformRetType.Img_Left_Margin ? 10 : 0;
        }
    }
}
