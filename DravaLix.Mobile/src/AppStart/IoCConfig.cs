/*
 * Builds the list of IoC modules for the shared layers, appends any platform-specific ones, and
 * registers them all with the service locator in one call.
 */
using System.Collections.Generic;
using DravaLix.DependencyInjection.Abstractions.Standard;
using DravaLix.Mobile.Framework.IoC;
using DravaLix.Mobile.Presentation.IoC;
using DravaLix.Mobile.ViewModels.IoC;

namespace DravaLix.Mobile.AppStart
{
	public static class IoCConfig
	{
		#region Public methods

		public static void RegisterDependencies(List<IModule> specificModule)
		{
			var modules = new List<IModule>()
			{
				new Serialization.Standard.IoC.IoCModule(),
				new Rest.Standard.IoC.IoCModule(),
                new Mobile.Framework.IoC.IoCModule(),
                new Mobile.DataAccess.IoC.IoCModule(),
                new Mobile.ServiceLibrary.IoC.IoCModule(),
                new Mobile.IoC.IoCModule(),
                new Mobile.ViewModels.IoC.IoCModule(),
				new Mobile.Presentation.IoC.IoCModule()
			};

			// A null list leaves just the shared modules; extra modules always come after them in
			// the array.
			if (specificModule != null)
				modules.AddRange(specificModule);

			ServiceLocator.Register(modules.ToArray());
		}

		#endregion
	}
}
