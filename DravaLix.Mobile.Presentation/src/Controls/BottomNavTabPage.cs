/*
 * A TabbedPage subclass that adds no behaviour; its constructor is empty.
 */
using Xamarin.Forms;

namespace DravaLix.Mobile.Presentation.Controls
{
    public class BottomNavTabPage : TabbedPage
    {
        public BottomNavTabPage()
        {
        }
    }
}
