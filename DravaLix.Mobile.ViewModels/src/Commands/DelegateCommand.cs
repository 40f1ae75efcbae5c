using DravaLix.Logging.Abstractions.Standard;
using DravaLix.Mobile.Framework.IoC;
using DravaLix.Practices.Common.Standard.Utility;
using System;
using System.Windows.Input;

namespace DravaLix.Mobile.ViewModels.Commands
{
	/// <summary>
	/// Represents a command that can be executed with a parameter.
	/// </summary>
	public class DelegateCommand<T> : ICommand
	{
		/// <summary>
		/// Every exception thrown by the command is sent here and is not rethrown.
		/// </summary>
		private readonly ILogger iLogger;
		private readonly Action<T> command;
		private readonly Func<T, bool> canExecute;

		/// <summary>
		/// Creates the delegate command using the specified command and a default <see cref="ILogger"/>.
		/// </summary>
		/// <param name="command">The command to execute.</param>
		public DelegateCommand(Action<T> command) : 
            this(command, null) { }

        /// <summary>
        /// Creates the delegate command using the specified command and a default <see cref="ILogger"/>.
        /// </summary>
        /// <param name="command">The command to execute.</param>
        public DelegateCommand(Action command) : 
            this(command, null) { }

        /// <summary>
        /// Create a new delegate command using the specified command and a default <see cref="ILogger"/>
        /// </summary>
        /// <param name="command"></param>
        /// <param name="canExecute"></param>
        public DelegateCommand(Action command, Func<bool> canExecute) : 
            this(ServiceLocator.Resolve<ILogger>(), command, canExecute) { }

        /// <summary>
        /// Creates the delegate command using the specified command and a default <see cref="ILogger"/>.
        /// </summary>
        /// <param name="command">The command to execute.</param>
        /// <param name="canExecute">Determines whether the command can execute.</param>
        public DelegateCommand(Action<T> command, Func<T, bool> canExecute) : 
            this(ServiceLocator.Resolve<ILogger>(), command, canExecute) { }

        /// <summary>
        /// Wraps a parameterless action and condition so they ignore the typed parameter. When
        /// canExecute is null the field stays null, which means the command can always run.
        /// </summary>
        private DelegateCommand(ILogger iLogger, Action command, Func<bool> canExecute)
		{
			this.iLogger = Guard.ArgumentNotNullAndReturn(iLogger, nameof(iLogger));
			Guard.ArgumentNotNull(command, nameof(command));

			// The parameter is dropped, so any value passed to Execute is ignored.
			this.command = t => command();
			if (canExecute != null)
			{
				this.canExecute = t => canExecute();
			}
		}

		private DelegateCommand(ILogger iLogger, Action<T> command, Func<T, bool> canExecute)
		{
			this.iLogger = Guard.ArgumentNotNullAndReturn(iLogger, nameof(iLogger));
			this.command = Guard.ArgumentNotNullAndReturn(command, nameof(command));
			this.canExecute = canExecute;
		}

		/// <summary>
		/// Occurs when any properties are changed that effect conditions
		/// that somehow change whether or not the command can execute.
		/// </summary>
		public event EventHandler CanExecuteChanged = delegate { };

		/// <summary>
		/// Raises the <see cref="CanExecuteChanged"/> event.
		/// </summary>
		public void RaiseCanExecuteChanged()
		{
			// Starting the event with an empty delegate means it is never null, so it can be
			// raised without a null check.
			CanExecuteChanged(this, EventArgs.Empty);
		}

		/// <summary>
		/// Determined if the command can execute.
		/// It's called by the Xamarin framework when sometimes changes.
		/// </summary>
		/// <param name="parameter">
		/// If command is asociate with a button it can't be null. In some other cases it is null.
		/// </param>
		/// <returns></returns>
		public bool CanExecute(object parameter)
		{
			// A null parameter, or one of another type, reaches canExecute as default(T), for
			// example 0 for int.
			T param = default(T);

			if (parameter is T)
			{
				param = (T)parameter;
			}

			// A missing canExecute means the command can always run.
			return canExecute == null || canExecute(param);
		}

		/// <summary>
		/// Executes the command with a typed parameter.
		/// </summary>
		/// <param name="parameter">
		/// The parameter to pass to the specified command delegate.
		/// Must be a type that is assignment-compatible with type
		/// <typeparamref name="T" />.
		/// </param>
		public void Execute(object parameter)
		{
			try
			{
				// Exceptions are logged and swallowed so a failing action does not crash the UI;
				// callers never learn of the failure.
				command((T)parameter);
			}
            catch (Exception ex)
			{
				iLogger.LogError(ex);
			}
		}
	}


    /// <summary>
	/// Represents a command without parameter.
	/// </summary>
	public class DelegateCommand : ICommand
    {
        private readonly ILogger iLogger;
        private readonly Action command;
        private readonly Func<bool> canExecute;

        /// <summary>
        /// Creates the delegate command using the specified command and a default <see cref="ILogger"/>.
        /// </summary>
        /// <param name="command">The command to execute.</param>
        public DelegateCommand(Action command) : 
            this(ServiceLocator.Resolve<ILogger>(), command, null) { }

        /// <summary>
        /// Create a new delegate command using the specified command and a default <see cref="ILogger"/>
        /// </summary>
        /// <param name="command"></param>
        /// <param name="canExecute"></param>
        public DelegateCommand(Action command, Func<bool> canExecute) : 
            this(ServiceLocator.Resolve<ILogger>(), command, canExecute) { }

        /// <summary>
        /// Occurs when any properties are changed that effect conditions
        /// that somehow change whether or not the command can execute.
        /// </summary>
        public event EventHandler CanExecuteChanged = delegate { };

        /// <summary>
        /// The logger is resolved through the service locator, so one must be registered before any
        /// command is created.
        /// </summary>
        private DelegateCommand(ILogger iLogger, Action command, Func<bool> canExecute)
        {
            this.iLogger = Guard.ArgumentNotNullAndReturn(iLogger, nameof(iLogger));
            this.command = Guard.ArgumentNotNullAndReturn(command, nameof(command));
            this.canExecute = canExecute;
        }


        /// <summary>
        /// Determined if the command can execute.
        /// It's called by the Xamarin framework when sometimes changes.
        /// </summary>
        /// <param name="parameter">
        /// If command is asociate with a button it can't be null. In some other cases it is null.
        /// </param>
        /// <returns></returns>
        public bool CanExecute(object parameter)
        {
            return canExecute == null || canExecute();
        }

        /// <summary>
        /// Executes the command.
        /// </summary>
        public void Execute(object parameter)
        {
            try
            {
                // As with the generic form, the exception is logged and not rethrown.
                command();
            }
            catch (Exception ex)
            {
                iLogger.LogError(ex);
            }
        }

        /// <summary>
        /// Raises the CanExecuteChanged event.
        /// </summary>
        public void RaiseCanExecuteChanged()
        {
            CanExecuteChanged(this, new EventArgs());
        }
    }
}
