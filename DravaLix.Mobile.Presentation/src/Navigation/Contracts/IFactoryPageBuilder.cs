/*
 * Supplies page type mappings as a dictionary from one Type to another.
 */
using System;
namespace DravaLix.Mobile.Presentation.Navigation.Contracts
{
    using System.Collections.Generic;
    using DravaLix.Mobile.ViewModels.Base;
    using Xamarin.Forms;

    public interface IFactoryPageBuilder
    {
        Dictionary<Type, Type> GetPages();
    }
}
