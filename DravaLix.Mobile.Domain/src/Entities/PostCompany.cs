/*
 * Post company reference: an id and a name.
 */
using System;

namespace DravaLix.Mobile.Domain.Entities
{
    public class PostCompany
    {
        public Guid Id { get; set; }
        public string Name { get; set; }
    }
}
