/*
 * Converts from EventDate to EventDateModel, and from EventDateModel back to a domain Event.
 */
using System;
using DravaLix.Mobile.Domain.Entities.Calendar;
using DravaLix.Mobile.ViewModels.Models;

namespace DravaLix.Mobile.ViewModels.Mappers.Contracts
{
    public interface IEventDateModelMapper
    {
        EventDateModel Convert(EventDate source);

        Event Convert(EventDateModel source);
    }
}
