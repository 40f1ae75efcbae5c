/*
 * Navigation payload holding a list of news items and a current position value, implementing
 * INavigationArgs for SimpleNewsModel.
 */
using System.Collections.Generic;

namespace DravaLix.Mobile.ViewModels.Models.DTOs
{
    public class NewsModelNavigationDto : INavigationArgs<SimpleNewsModel>
    {
        public int CurrentPosition { get; set; }
        public IList<SimpleNewsModel> Result { get; set; }
    }
}
