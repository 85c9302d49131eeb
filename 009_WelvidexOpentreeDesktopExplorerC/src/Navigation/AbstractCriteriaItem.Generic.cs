/*
 * Generic criteria item that stores a typed Value and lets a lazily created picker dialog supply
 * it. Setting Value notifies the owning criteria view model when it monitors item changes and,
 * after the first assignment, reveals the container. The resulting PropertyChanged refreshes
 * DisplayValue unless the dialog is open.
 */
using System;
using Welvidex.Opentree.Desktop.Common;

namespace Welvidex.Opentree.Desktop.ExplorerControl.Navigation
{
	public abstract class AbstractCriteriaItem<TObjectType> : AbstractCriteriaItem, ICriteriaItemViewModel<TObjectType>
	{
		private TObjectType _value;
		private ICriteriaPicker<TObjectType> _dialog;

		public ICriteriaPicker<TObjectType> Dialog
		{
			get { return _dialog; }
			set { _dialog = value; OnPropertyChanged(); }
		}

		public virtual TObjectType Value
		{
			get => _value;
			set
			{
				// A null current value never short-circuits, so setting null over null still goes
				// through.
				if (_value?.Equals(value) ?? false)
				{
					return;
				}

				_value = value;
				if (CriteriaContainer.Conjunction.Criteria.MonitorCriteriaItemChange)
				{
					CriteriaContainer.Conjunction.Criteria.ValueChanged(this);
					if (!_valueNotSetYet)
					{
						CriteriaContainer.VisibleByDefault = true;
					}
				}
				_valueNotSetYet = false;
				OnPropertyChanged();
			}
		}

		private bool _valueNotSetYet = true;

		public AbstractCriteriaItem(ICriteriaContainerViewModel container) : base(container)
		{
			PropertyChanged += CriteriaItemPropertyChanged;
		}

		protected void ShowDialog()
		{
			// Created and subscribed only once, so repeated opens reuse one picker.
			if (Dialog == null)
			{
				Dialog = CreatePicker();
				Dialog.PropertyChanged += DialogPropertyChanged;
			}

			Dialog.ShowDialog();
			Dialog.IsOpen = true;

			CriteriaContainer.VisibleByDefault = true;
		}

		protected virtual ICriteriaPicker<TObjectType> CreatePicker()
		{
			throw new NotImplementedException();
		}

		protected void DialogPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
		{
			if (e.PropertyName == "Value" && Dialog != null && Dialog.IsOpen)
			{
				// The dialog is still open here, so the Value change does not replace the dialog's
				// SelectedView with GetDisplayValue.
				Value = Dialog.Value;
				DisplayValue = Dialog.SelectedView;

				ValueHasChanged();

				Dialog.IsOpen = false;
			}
		}

		protected virtual void ValueHasChanged()
		{
		}

		protected virtual void CriteriaItemPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
		{
			if (e.PropertyName == "Value")
			{
				if (Dialog == null || !Dialog.IsOpen)
				{
					DisplayValue = GetDisplayValue();
				}
			}
		}
	}
}
