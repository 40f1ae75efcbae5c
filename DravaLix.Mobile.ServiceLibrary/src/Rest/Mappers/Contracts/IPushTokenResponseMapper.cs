/*
 * Maps a PushTokenResponse REST model to the PushToken entity used by the domain.
 */
using System;
using DravaLix.Mobile.Domain.Entities;
using DravaLix.Mobile.ServiceLibrary.Rest.Models.Response;

namespace DravaLix.Mobile.ServiceLibrary.Rest.Mappers.Contracts
{
    public interface IPushTokenResponseMapper
    {
        PushToken Convert(PushTokenResponse source);
    }
}
