/*
 * A default news tag: its id, and the order TagModelMapper gives to tags with that id.
 */
using System;

namespace DravaLix.Mobile.ViewModels.Configuration.Models
{
    public class NewsTagJson
    {
        public Guid Id { get; set; }
        public int Order { get; set; }
    }
}
