/*
 * Selectable candle-period entry that carries an index and a display name besides the inherited Id
 * and selection flag. Both setters go through ChangePropertyValue.
 */
namespace DravaLix.Mobile.ViewModels.Models
{
    public class CandlePeriodFilteredModel : BaseSelectableItem
    {
        private int index;
        public int Index
        {
            get { return index; }
            set { this.ChangePropertyValue(ref index, value); }
        }

        public string name;
        public string Name
        {
            get { return name; }
            set { this.ChangePropertyValue(ref name, value); }
        }
    }
}
