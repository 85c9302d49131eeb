/*
 * Keyword editor contract for a date: a nullable DateTime value, a list of DateKeywordValue
 * options with a flag saying whether there are any, and commands for date changes and picked
 * values.
 */
using System;
using System.Collections.Generic;
using System.Windows.Input;
using Welvidex.Opentree.Desktop.Common;

namespace Welvidex.Opentree.Desktop
{
	using ICommand = System.Windows.Input.ICommand;

	public interface IDateKeywordValueViewModel : IKeywordValueEditorViewModel
	{
		DateTime? Value { get; set; }

		IList<DateKeywordValue> AvailableValues { get; }

		bool HasAvailableValues { get; }

		ICommand DateChanged { get; }

		ICommand SelectedValueChanged { get; }
	}
}
