/*
 * Two push types: Snapshot and Everything.
 */
namespace DravaLix.Mobile.ViewModels.Enums
{
    public enum TTPushType
    {
        Snapshot,
        Everything
    }
}
