/*
 * Tag with a name and an optional id that may be null.
 */
using System;

namespace DravaLix.Mobile.Domain.Entities
{
    public class Tag
    {
        public Guid? Id { get; set; }
        public string Name { get; set; }
    }
}
