namespace DravaLix.Mobile.Presentation.Resources.Enums
{
    /// <summary>
    /// Where an image is shown; spelled as the screens use it.
    /// </summary>
    public enum ImageType
    {
        Default,
        Menu,
        RadioButton,
        Icon,
        Gallery,
        Image,
        Tab,
        Tab_Icon,
        NavigationBar,
        BottonMenu,
        Close,
        StaticBanner,
        Svg,
        Resource,
        File,
        Toolbar,
        Filter,
        BrandInternal
    }
}
