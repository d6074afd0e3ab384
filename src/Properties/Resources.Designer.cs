namespace RalbeFen.Properties
{
    /// <summary>
    /// Strongly typed access to Resources.resx.
    /// </summary>
    internal class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                {
                    resourceMan = new global::System.Resources.ResourceManager("RalbeFen.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static global::System.Drawing.Bitmap Dialog_Status_Done_32
        {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("Dialog_Status_Done_32"))); }
        }
    }
}
