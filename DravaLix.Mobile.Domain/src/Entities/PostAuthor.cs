/*
 * Post author reference: an id and a display name.
 */
using System;

namespace DravaLix.Mobile.Domain.Entities
{
    public class PostAuthor
    {
        public Guid Id { get; set; }
        public string Name { get; set; }
    }
}
