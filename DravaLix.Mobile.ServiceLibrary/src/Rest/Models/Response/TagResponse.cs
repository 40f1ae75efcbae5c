/*
 * A tag in a REST response; its Id may be null.
 */
using System;

namespace DravaLix.Mobile.ServiceLibrary.Rest.Models.Response
{
    public class TagResponse
    {
        public Guid? Id { get; set; }

        public string Name { get; set; }
    }
}
