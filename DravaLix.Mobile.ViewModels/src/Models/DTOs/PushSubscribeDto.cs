/*
 * Pairs a list of domain Asset entities with a TTPushType value for a push subscription.
 */
using DravaLix.Mobile.Domain.Entities;
using DravaLix.Mobile.ViewModels.Enums;
using System.Collections.Generic;

namespace DravaLix.Mobile.ViewModels.Models.DTOs
{
    public class PushSubscribeDto
    {
        public IList<Asset> Assets { get; set; }
        public TTPushType PushType { get; set; }
    }
}
