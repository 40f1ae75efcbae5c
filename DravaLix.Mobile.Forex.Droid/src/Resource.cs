namespace DravaLix.Mobile.Forex.Droid
{
    /// <summary>
    /// The ids of the resources the code names.
    /// </summary>
    public partial class Resource
    {
        public partial class Layout
        {
            public const int Tabbar = 2131427356;
            public const int Toolbar = 2131427357;
        }

        public partial class Mipmap
        {
            public const int icon = 2131492866;
        }
    }
}
