/*
 * A footer view with a clear-all button and a confirm button, both declared in XAML, whose
 * commands, command parameters and automation IDs are set through bindable properties on the
 * footer. Each property's change callback copies the new value onto ClearAllButton or
 * ConfirmButton, so a binding on the footer reaches the inner buttons. Commands and parameters are
 * replaced on every change. An automation ID is applied only while the button has none, so later
 * values are ignored.
 */
using System;
using System.Windows.Input;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DravaLix.Mobile.Presentation.Controls
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class FilterFooter : ContentView
	{
        /// <summary>
        /// Read and written through ClearAllAutomationIdProperty; writing it runs
        /// OnClearAllAutomationIdChanged, which passes the value to ClearAllButton at most once.
        /// </summary>
        public string ClearAllAutomationId
		{
			get
			{
				return (string)GetValue(ClearAllAutomationIdProperty);
			}
			set
			{
				SetValue(ClearAllAutomationIdProperty, value);
			}
		}

		public string ConfirmAutomationId
		{
			get
			{
				return (string)GetValue(ConfirmAutomationIdProperty);
			}
			set
			{
				SetValue(ConfirmAutomationIdProperty, value);
			}
		}

		/// <summary>
		/// Assigning null through this property also sets ClearAllButton.Command to null, leaving
		/// the button with no command.
		/// </summary>
		public ICommand ClearAllTappedCommand
		{
			get
			{
				return (ICommand)GetValue(ClearAllTappedCommandProperty);
			}
			set
			{
				SetValue(ClearAllTappedCommandProperty, value);
			}
		}

		public object ClearAllTappedCommandParameter
		{
			get
			{
				return GetValue(ClearAllTappedCommandParameterProperty);
			}
			set
			{
				SetValue(ClearAllTappedCommandParameterProperty, value);
			}
		}

		/// <summary>
		/// Registered with a null default and OneWay binding. The static lambda casts the bindable
		/// to FilterFooter and forwards to that instance's handler.
		/// </summary>
		public static readonly BindableProperty ClearAllTappedCommandProperty = BindableProperty.Create("ClearAllTappedCommand", typeof(ICommand), typeof(FilterFooter), null, BindingMode.OneWay, propertyChanged: (bindable, oldValue, newValue) =>
		{
			((FilterFooter)bindable).OnClearAllTappedCommandChanged(oldValue, newValue);
		});

		public static readonly BindableProperty ClearAllTappedCommandParameterProperty = BindableProperty.Create("ClearAllTappedCommandParameter", typeof(object), typeof(FilterFooter), null, BindingMode.OneWay, propertyChanged: (bindable, oldValue, newValue) =>
		{
			((FilterFooter)bindable).OnClearAllTappedCommandParameterChanged(oldValue, newValue);
		});

		public ICommand ConfirmTappedCommand
		{
			get
			{
				return (ICommand)GetValue(ConfirmTappedCommandProperty);
			}
			set
			{
				SetValue(ConfirmTappedCommandProperty, value);
			}
		}

		public object ConfirmTappedCommandParameter
		{
			get
			{
				return GetValue(ConfirmTappedCommandParameterProperty);
			}
			set
			{
				SetValue(ConfirmTappedCommandParameterProperty, value);
			}
		}

		public static readonly BindableProperty ConfirmTappedCommandProperty = BindableProperty.Create("ConfirmTappedCommand", typeof(ICommand), typeof(FilterFooter), null, BindingMode.OneWay, propertyChanged: (bindable, oldValue, newValue) =>
		{
			((FilterFooter)bindable).OnConfirmTappedCommandChanged(oldValue, newValue);
		});

		public static readonly BindableProperty ConfirmTappedCommandParameterProperty = BindableProperty.Create("ConfirmTappedCommandParameter", typeof(object), typeof(FilterFooter), null, BindingMode.OneWay, propertyChanged: (bindable, oldValue, newValue) =>
		{
			((FilterFooter)bindable).OnConfirmTappedCommandParameterChanged(oldValue, newValue);
		});

        /// <summary>
        /// The ID reaches ClearAllButton only if the button has no AutomationId yet when the value
        /// changes.
        /// </summary>
        public static readonly BindableProperty ClearAllAutomationIdProperty = BindableProperty.Create("ClearAllAutomationId", typeof(string), typeof(FilterFooter), null, BindingMode.OneWay, propertyChanged: (bindable, oldValue, newValue) =>
		{
			((FilterFooter)bindable).OnClearAllAutomationIdChanged(oldValue, newValue);
		});

		public static readonly BindableProperty ConfirmAutomationIdProperty = BindableProperty.Create("ConfirmAutomationId", typeof(string), typeof(FilterFooter), null, BindingMode.OneWay, propertyChanged: (bindable, oldValue, newValue) =>
		{
			((FilterFooter)bindable).OnConfirmAutomationIdChanged(oldValue, newValue);
		});

        /// <summary>
        /// InitializeComponent creates ClearAllButton and ConfirmButton. The change handlers write
        /// to these fields, so they must exist before any property is set.
        /// </summary>
        public FilterFooter()
		{
			InitializeComponent();
		}

		private void OnClearAllTappedCommandChanged(object oldValue, object newValue)
		{
			// Skips the write when the value did not change, for example when a binding pushes the
			// same command instance again.
			if (object.Equals(oldValue, newValue))
				return;

			ClearAllButton.Command = (ICommand)newValue;
		}

		private void OnClearAllTappedCommandParameterChanged(object oldValue, object newValue)
		{
			if (object.Equals(oldValue, newValue))
				return;

			// The parameter is passed unchanged, so it may be null or of any type the command
			// accepts.
			ClearAllButton.CommandParameter = newValue;
		}

		private void OnConfirmTappedCommandChanged(object oldValue, object newValue)
		{
			if (object.Equals(oldValue, newValue))
				return;

			ConfirmButton.Command = (ICommand)newValue;
		}

		private void OnConfirmTappedCommandParameterChanged(object oldValue, object newValue)
		{
			if (object.Equals(oldValue, newValue))
				return;

			ConfirmButton.CommandParameter = newValue;
		}

        private void OnClearAllAutomationIdChanged(object oldValue, object newValue)
        {
            // Xamarin.Forms allows AutomationId to be set only once per element. The null check
            // stops a second assignment, so after "A" is applied, a later change to "B" leaves "A"
            // on the button.
            if (object.Equals(oldValue, newValue) || ClearAllButton.AutomationId != null)
                return;
            
            this.ClearAllButton.AutomationId = (string)newValue;
        }

		private void OnConfirmAutomationIdChanged(object oldValue, object newValue)
		{
			// Same rule as for ClearAllButton: the first non-null ID applied to ConfirmButton
			// stays for the life of the button.
			if (object.Equals(oldValue, newValue) || ConfirmButton.AutomationId != null)
				return;

			this.ConfirmButton.AutomationId = (string)newValue;
		}
	}
}
