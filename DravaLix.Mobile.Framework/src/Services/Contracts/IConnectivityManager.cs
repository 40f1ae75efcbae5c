/*
 * Network state plus change callbacks. The Action properties have no getter, so handlers cannot be
 * combined with += and can only be assigned.
 */
using System;
using System.Collections.Generic;
using DravaLix.Mobile.Framework.Enums;

namespace DravaLix.Mobile.Framework.Services.Contracts
{
    public interface IConnectivityManager
    {
        bool Enabled { get; }

        bool IsConnected { get; }

        List<ulong> Bandwidths { get; }

        List<ConnectionType> ConnectionTypes { get; }

        Action ConnectivityChanged { set; }

        Action ConnectivityTypeChanged { set; }
    }
}
