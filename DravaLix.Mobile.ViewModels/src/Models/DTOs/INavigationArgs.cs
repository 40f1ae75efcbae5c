/*
 * Navigation arguments carrying a list of items and the starting position within it.
 */
using System.Collections.Generic;

namespace DravaLix.Mobile.ViewModels.Models.DTOs
{
    public interface INavigationArgs<TDtoModel>
    {
        int CurrentPosition { get; set; }
        IList<TDtoModel> Result { get; set; }
    }
}
