namespace RalvoDor.Properties
{
    /// <summary>
    /// Strongly typed access to the images of Resources.resx.
    /// </summary>
    internal class Resources
    {
        private static System.Resources.ResourceManager resourceMan;
        private static System.Globalization.CultureInfo resourceCulture;

        internal static System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                {
                    resourceMan = new System.Resources.ResourceManager("RalvoDor.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static System.Drawing.Bitmap Sky
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("Sky", resourceCulture); }
        }

        internal static System.Drawing.Bitmap logo
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("logo", resourceCulture); }
        }

        internal static System.Drawing.Bitmap red
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("red", resourceCulture); }
        }

        internal static System.Drawing.Bitmap green
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("green", resourceCulture); }
        }

        internal static System.Drawing.Bitmap directout
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("directout", resourceCulture); }
        }

        internal static System.Drawing.Bitmap reflection
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("reflection", resourceCulture); }
        }
    }
}
