/*
 * Named preset holding an Id, a Name and a list of asset strings.
 */
using System.Collections.Generic;

namespace DravaLix.Mobile.ViewModels.Models.DTOs
{
    public class PresetsFilterDto
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public IList<string> Assets { get; set; }
    }
}
