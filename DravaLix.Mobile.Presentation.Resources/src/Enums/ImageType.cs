namespace DravaLix.Mobile.Presentation.Resources.Enums
{
    /// <summary>
    /// Where an image is shown; spelled as the screens use it (App.xaml writes Close, the
    /// language popup close).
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
        close,
        StaticBanner,
        Svg,
        Resource,
        File,
        Toolbar,
        Filter,
        BrandInternal
    }
}
