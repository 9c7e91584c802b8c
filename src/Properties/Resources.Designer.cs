namespace Eastern_Front_Launcher.Properties
{
    /// <summary>
    /// A strongly-typed resource class, for looking up the launcher's button and logo images.
    /// </summary>
    internal class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;
        private static global::System.Globalization.CultureInfo resourceCulture;

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    resourceMan = new global::System.Resources.ResourceManager("Eastern_Front_Launcher.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static global::System.Globalization.CultureInfo Culture
        {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }

        private static global::System.Drawing.Bitmap GetBitmap(string name)
        {
            return (global::System.Drawing.Bitmap)ResourceManager.GetObject(name, resourceCulture);
        }

        internal static global::System.Drawing.Bitmap eflogo2 { get { return GetBitmap("eflogo2"); } }
        internal static global::System.Drawing.Bitmap Feedback_Button { get { return GetBitmap("Feedback_Button"); } }
        internal static global::System.Drawing.Bitmap Feedback_Button_Down { get { return GetBitmap("Feedback_Button_Down"); } }
        internal static global::System.Drawing.Bitmap Feedback_Button_Over { get { return GetBitmap("Feedback_Button_Over"); } }
        internal static global::System.Drawing.Bitmap Lan_Button { get { return GetBitmap("Lan_Button"); } }
        internal static global::System.Drawing.Bitmap Lan_Button_Down { get { return GetBitmap("Lan_Button_Down"); } }
        internal static global::System.Drawing.Bitmap Lan_Button_Over { get { return GetBitmap("Lan_Button_Over"); } }
        internal static global::System.Drawing.Bitmap News_Button { get { return GetBitmap("News_Button"); } }
        internal static global::System.Drawing.Bitmap News_Button_Down { get { return GetBitmap("News_Button_Down"); } }
        internal static global::System.Drawing.Bitmap News_Button_Over { get { return GetBitmap("News_Button_Over"); } }
    }
}
