/*
 * Returns the tags for a list of Guid ids as a List, not an IEnumerable.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using DravaLix.Mobile.Domain.Entities;

namespace DravaLix.Mobile.ServiceLibrary.Services.Contracts
{
    public interface ITagService
    {
        Task<List<Tag>> GetAllAsync(List<Guid> tagIds);
    }
}
